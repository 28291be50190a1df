using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Oblania.MockUp.Converters {
  public class ThicknessLeftConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      // The int case unboxes as int before widening, since unboxing a boxed int straight to double
      // would throw; for example, 20 becomes a Thickness of (20,0,0,0).
      if (value is int) return new Thickness { Left = (int)value };
      else if (value is double) return new Thickness { Left = (double)value };
      // Any other type, including null, gives a Thickness of all zeros.
      return default(Thickness);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
