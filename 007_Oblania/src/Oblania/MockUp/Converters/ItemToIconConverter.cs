/*
 * Picks a device-list icon for a tree item in a WPF binding. Lamps and distributed controllers are
 * matched on the leading two characters of their serial number. Keypads are matched on IsX2, and
 * satellites on whether they report linear devices or provisioned lamps. Non-device items, unknown
 * device kinds and unmatched or missing serials give DependencyProperty.UnsetValue, so the binding
 * falls back to its FallbackValue or default. Every call builds a new BitmapImage, and ConvertBack
 * throws, so the converter only works one way.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

namespace Oblania.MockUp.Converters {
  public class ItemToIconConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      // A value of another type throws InvalidCastException here; null passes the cast and ends as
      // UnsetValue.
      var item = (FilterableTreeItem) value;
      if (item is DeviceTreeItem) {
        var device = (item as DeviceTreeItem).Device;
        // A null Device throws NullReferenceException here for every device kind, although only
        // the lamp and distributed controller branches use the serial.
        var serial = device.SerialNumber; 
        if (device is Lamp) {
          if (serial == null) return DependencyProperty.UnsetValue;
          // The prefix groups are tried top to bottom and the first match wins; a serial starting
          // "KJ" misses the first four groups and gets the n2 icon.
          if (serial.StartsWith("KK") || serial.StartsWith("KL") || serial.StartsWith("CK") || serial.StartsWith("AA")) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/a20_device_list.png"));
          if (serial.StartsWith("KU") || serial.StartsWith("KV") || serial.StartsWith("EK") || serial.StartsWith("AD") || serial.StartsWith("AE")) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/d3_device_list.png"));
          if (serial.StartsWith("KA") || serial.StartsWith("KF") || serial.StartsWith("KQ") || serial.StartsWith("AC")) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/s38_device_list.png"));
          if (serial.StartsWith("KR") || serial.StartsWith("KW") || serial.StartsWith("AB")) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/s30_device_list.png"));
          if (serial.StartsWith("KJ") || serial.StartsWith("BK")) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/n2_device_list.png"));
          return DependencyProperty.UnsetValue;
        } else if (device is DistributedController) {
          if (serial == null) return DependencyProperty.UnsetValue;
          if (serial.StartsWith("AK") || serial.StartsWith("BK") || serial.StartsWith("KJ")) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/n2_device_list.png"));
          return DependencyProperty.UnsetValue;
        } else if (device is Keypad) {
          if ((device as Keypad).IsX2) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/x2_device_list.png"));
          return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/x1_device_list.png"));
        } else if (device is Satellite) {
          var satellite = device as Satellite;
          // Either a positive NumLinearOnNetwork or any provisioned lamp selects the n3+ icon;
          // Count() enumerates the whole sequence to decide.
          if (satellite.NumLinearOnNetwork > 0 || satellite.ProvisionedLamps.Count() > 0) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/n3+_device_list.png"));
          return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/n3_device_list.png"));
        } else if (device is SatelliteCloud) return new BitmapImage(new Uri("pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/n4_device_list.png"));
        return DependencyProperty.UnsetValue;
      }
      return DependencyProperty.UnsetValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
