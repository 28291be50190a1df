/*
 * Returns the positive configured result when the bound value's runtime type is exactly the Type
 * passed as the converter parameter, and the negative result otherwise. A null value is handled by
 * NullBehavior instead, which can return either configured result or make the binding keep its
 * current target value.
 */
using System;
using System.Windows.Data;

namespace Oblania.MockUp.UI
{
    public class IzzaSelectorConverter : IValueConverter
    {
        public enum NullValueBehavior
        {
            DoNothing,
            PositiveResult,
            NegativeResult
        }

        object positiveMatchResult;
        object negativeMatchResult;
        NullValueBehavior nullBehavior;

        public object PositiveMatchResult
        {
            get { return positiveMatchResult; }
            set { positiveMatchResult = value; }
        }

        public object NegativeMatchResult
        {
            get { return negativeMatchResult; }
            set { negativeMatchResult = value; }
        }

        public NullValueBehavior NullBehavior
        {
            get { return nullBehavior; }
            set { nullBehavior = value; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = NegativeMatchResult;

            // A parameter that is not a Type gives null here. Since a non-null value's GetType()
            // never equals null, such a binding gets NegativeMatchResult for every non-null value.
            Type testKind = parameter as Type;

            if (value == null)
            {
                // NullBehavior defaults to DoNothing, the first enum member. Without
                // configuration, a null value therefore yields Binding.DoNothing, and WPF leaves
                // the target property unchanged.
                switch (NullBehavior)
                {
                    case NullValueBehavior.DoNothing:
                        //do nothing
                        result = Binding.DoNothing;
                        break;
                    case NullValueBehavior.NegativeResult:
                        result = NegativeMatchResult;
                        break;
                    case NullValueBehavior.PositiveResult:
                        result = PositiveMatchResult;
                        break;
                    default:
                        break;
                }
            }
            else if (value.GetType() == testKind)
            {
                result = PositiveMatchResult;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
