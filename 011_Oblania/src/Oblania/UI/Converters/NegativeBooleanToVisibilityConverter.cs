/*
 * Maps a boolean binding value to visibility in reverse, hiding the element for true and showing
 * it for false; converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Oblania.UI.Converters
{
    public class NegativeBooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Collapsed, unlike Hidden, also frees the element's layout space.
            return (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
