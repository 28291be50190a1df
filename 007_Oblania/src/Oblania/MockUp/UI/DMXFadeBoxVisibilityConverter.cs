/*
 * Chooses between two configurable results for a bound DMX output fixture by reading its profile's
 * option flags. It returns the positive result when the HasFadeBox flag is clear and the negative
 * result in every other case. DmxProfileReader.ReadProfile decodes the profile into three values
 * through ref parameters, and only the options value is examined here.
 */
using System;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;

namespace Oblania.MockUp.UI
{
    public class DMXFadeBoxVisibilityConverter : System.Windows.Data.IValueConverter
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
            // A null value, or one whose runtime type is not exactly DmxOutFixture, falls through
            // to this negative result.
            object result = NegativeMatchResult;

            if (value != null)
            {
                if (value.GetType() == typeof(DmxOutFixture))
                {
                    DmxOutFixture fixture = (DmxOutFixture)value;

                    // The locals start at their enum defaults because ref arguments must be
                    // definitely assigned before the call fills them.
                    DmxDefinitions.DmxBitSize dmxBitSize = default(DmxDefinitions.DmxBitSize);
                    DmxDefinitions.DmxFixtureType fixtureType = default(DmxDefinitions.DmxFixtureType);
                    DmxDefinitions.DmxOptions fixtureOptions = default(DmxDefinitions.DmxOptions);

                    DmxProfileReader.ReadProfile(
                        fixture.Profile,
                        ref dmxBitSize,
                        ref fixtureType,
                        ref fixtureOptions);

                    // This tests a single flag bit, so any other option bits set alongside it do
                    // not matter: options containing HasFadeBox always leave the result negative.
                    if ((fixtureOptions & DmxDefinitions.DmxOptions.HasFadeBox) == 0)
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
