/*
 * Chooses between two configurable results for a bound DMX output fixture. It returns the positive
 * result when the fixture's profile is 8-bit and has more channels than the channel number passed
 * as the converter parameter, and the negative result otherwise.
 */
using System;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;

namespace Oblania.MockUp.UI
{
    public class DMX8BitVisibilityConverter : System.Windows.Data.IValueConverter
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

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Negative is the fallback, so a null value or any value whose runtime type is not
            // exactly DmxOutFixture (a subclass fails the check below) yields NegativeMatchResult.
            object result = NegativeMatchResult;

            if (value != null)
            {
                if (value.GetType() == typeof(DmxOutFixture))
                {
                    DmxOutFixture fixture = (DmxOutFixture)value;

                    // The parameter must be integer text: a null parameter throws on ToString, and
                    // non-numeric text makes int.Parse throw FormatException.
                    int v = int.Parse(parameter.ToString());

                    // Example: with parameter "3", an 8-bit profile of 4 channels passes because 4
                    // > 3, while one of 3 channels fails.
                    if (DmxFixtureHelper.MatchesBitSizeAndChannels(fixture.Profile, v, DmxDefinitions.DmxBitSize.Bit8))
                    {
                        result = PositiveMatchResult;
                    }
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
