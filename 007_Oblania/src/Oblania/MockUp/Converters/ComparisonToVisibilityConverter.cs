/*
 * Two one-way converters compare a bound value with the converter parameter. One maps the result
 * to a Visibility, the other to a bool, and both can invert it with IsReversed.
 */
namespace Oblania.MockUp.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    public sealed class ComparisonToVisibilityConverter
        :
        IValueConverter
    {
        public bool IsReversed { get; set; }

        public bool UseHidden { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isSame = false;

            // value.Equals needs matching types: an int 3 compared with the XAML string parameter
            // "3" is not equal, so the element is not shown.
            if (value != null)
            {
                isSame = value.Equals(parameter);
            }
            else
            {
                // A null value matches only a null parameter.
                isSame = (parameter == null);
            }

            if (IsReversed)
                isSame = !isSame;

            // A non-match gives Hidden when UseHidden is set, which keeps the layout space;
            // otherwise it gives Collapsed.
            if (isSame)
                return Visibility.Visible;
            else
                return this.UseHidden ? Visibility.Hidden : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

#region ComparisonToBooleanConverter

public sealed class ComparisonToBooleanConverter
    :
    System.Windows.Data.IValueConverter
{
    public bool IsReversed { get; set; }

    #region IValueConverter Members

    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // object.Equals treats two nulls as equal and calls value.Equals otherwise; the result is
        // returned as a boxed bool.
        bool isSame = object.Equals(value, parameter);
        var result = IsReversed ? !isSame : isSame;
        return result;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new System.NotImplementedException();
    }

    #endregion
}

#endregion // ComparisonToBooleanConverter
