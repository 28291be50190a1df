/*
 * Maps a publish status to a WPF visibility: an element shows only when the binding's converter
 * parameter names the current status, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using PublishState = PublishStatus;

public class PublishStateToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        try
        {
            var controlState = (PublishState)value;
            // Dirty never shows, even with the parameter "Dirty"; a value that is not a status, or
            // a non-string parameter, makes a cast throw.
            if((controlState != PublishState.Dirty) && ((string)parameter == controlState.ToString()))
            {
                return Visibility.Visible;
            }

            // Hidden keeps the element's layout space.
            return Visibility.Hidden;

        }
        catch(Exception)
        {
            throw;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
