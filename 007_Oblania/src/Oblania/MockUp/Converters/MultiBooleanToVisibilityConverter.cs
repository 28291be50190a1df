/*
 * Combines several bound values into one Visibility. The "all true" outcome applies only when
 * every value is set, is a Boolean and is true. IsReversed swaps which outcome is Visible.
 */
namespace Oblania.MockUp.Converters
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    public class MultiBooleanToVisibilityConverter
        :
        IMultiValueConverter
    {
        public Boolean IsReversed { get; set; }

        public Boolean UseHidden { get; set; }

        #region IMultiValueConverter Members

        public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            // Starts from the "not all true" outcome. UseHidden picks Hidden over Collapsed for
            // whichever outcome is not Visible.
            Visibility hidden = IsReversed ? Visibility.Visible : UseHidden ? Visibility.Hidden : Visibility.Collapsed;

            // Any unset or non-Boolean value keeps the default. For example, [true, false] gives
            // Collapsed unless reversed. An empty array passes all three checks and counts as all
            // true.
            if (!values.Any(value => value == DependencyProperty.UnsetValue))
            {
                if (values.All(value => value is Boolean))
                {
                    if (values.All(value => (Boolean)value))
                    {
                        hidden = IsReversed ? (UseHidden ? Visibility.Hidden : Visibility.Collapsed) : Visibility.Visible;
                    }
                }
            }

            return hidden;
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
