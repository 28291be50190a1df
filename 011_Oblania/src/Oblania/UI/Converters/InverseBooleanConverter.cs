/*
 * Returns the negation of a boolean binding value, but only when the target type is bool;
 * converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Oblania.UI.Converters
{
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            // A null or non-bool value makes this cast throw, so true becomes false and false
            // becomes true.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
