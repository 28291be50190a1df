/*
 * Turns an enum value into its description text for display, through
 * EnumDescriptionConverter.GetDescription; the conversion only runs one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    public class AnalogIoParametersToDisplayValueConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, or one whose ToString is empty, returns an empty string.
            if (value != null && !String.IsNullOrEmpty(value.ToString()))
            {
                // The cast throws InvalidCastException if a non-null value is not an enum.
                return EnumDescriptionConverter.GetDescription((Enum)value);
            }
            return String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null means a two-way binding writes null back to its source.
            return null;
        }
    }
}
