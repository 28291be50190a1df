/*
 * Chooses between two configurable results for a bound DMX output fixture. It returns the positive
 * result when the decoded profile reports the fixture type ControlIw and the negative result
 * otherwise. DmxProfileReader.ReadProfile decodes the profile into bit size, fixture type and
 * option flags through ref parameters, but only the fixture type affects the result.
 */
using System;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;

namespace Oblania.MockUp.UI
{
    public class DMXMasterITextVisibilityConverter : System.Windows.Data.IValueConverter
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
            // Negative is the fallback for a null value and for any value whose runtime type is
            // not exactly DmxOutFixture, including subclasses.
            object result = NegativeMatchResult;

            if (value != null)
            {
                if (value.GetType() == typeof(DmxOutFixture))
                {
                    DmxOutFixture fixture = (DmxOutFixture)value;

                    // These are initialised to enum defaults because ref arguments must be
                    // definitely assigned before ReadProfile fills them.
                    DmxDefinitions.DmxBitSize dmxBitSize = default(DmxDefinitions.DmxBitSize);
                    DmxDefinitions.DmxFixtureType fixtureType = default(DmxDefinitions.DmxFixtureType);
                    DmxDefinitions.DmxOptions fixtureOptions = default(DmxDefinitions.DmxOptions);

                    DmxProfileReader.ReadProfile(
                        fixture.Profile,
                        ref dmxBitSize,
                        ref fixtureType,
                        ref fixtureOptions);

                    // This is an exact equality test, so any other fixture type yields
                    // NegativeMatchResult whatever its bit size or options.
                    if (fixtureType == DmxDefinitions.DmxFixtureType.ControlIw)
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
