/*
 * Maps an integer channel to a category label for WPF bindings. Channels 15, 20 and 25 give
 * "Recommended Channels ", any other value gives "Additional Channels ", and converting back is
 * not supported.
 */
using System;
using System.Windows.Data;


public class ChannelCategoryConverter : IValueConverter
{
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
    {
        string SelectedChannel = "";

        // The unboxing cast throws if the bound value is null or is not a boxed int.
        int channel = (int) value;
        switch(channel)
        {
            case 15:
            case 20:
            case 25:
                SelectedChannel = "Recommended Channels ";
                break;
            default:
                SelectedChannel = "Additional Channels ";
                break;
        }

        return SelectedChannel;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    #endregion
}
