/*
 * Holds the 16-bit converter among the DMX bit-size visibility converters, together with the
 * helper that those converters call. The converter turns a bound DmxOutFixture and an integer
 * channel parameter into the positive result when the helper reports a 16-bit profile with more
 * channels than that number, and into the negative result otherwise. The helper decodes the
 * profile with DmxProfileReader and requires both the channel count and the bit size to match.
 */
using System;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;

namespace Oblania.MockUp.UI
{
    public class DMX16BitVisibilityConverter : System.Windows.Data.IValueConverter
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
            // Null values and values of any type other than exactly DmxOutFixture keep this
            // negative result.
            object result = NegativeMatchResult;

            if (value != null)
            {
                if (value.GetType() == typeof(DmxOutFixture))
                {
                    DmxOutFixture fixture = (DmxOutFixture)value;

                    // int.Parse throws for a null or non-numeric parameter, so every binding that
                    // uses this converter must supply a channel number.
                    int v = int.Parse(parameter.ToString());

                    if (DmxFixtureHelper.MatchesBitSizeAndChannels(fixture.Profile, v, DmxDefinitions.DmxBitSize.Bit16))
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

    /// <summary>
    /// Shared by the DMX visibility converters (in the converters' namespace, beside 004's global DmxFixtureHelper).
    /// </summary>
    internal class DmxFixtureHelper
    {
        /// <summary>
        /// Checks whether the profile has the given bit size and more channels than the given channel
        /// </summary>
        public static bool MatchesBitSizeAndChannels(DmxFixtureTypes profile, int channel, DmxDefinitions.DmxBitSize bitSize)
        {
            // Only profileBitSize is used after decoding; fixtureType and fixtureOptions exist
            // because ReadProfile takes all three as ref arguments.
            DmxDefinitions.DmxBitSize profileBitSize = default(DmxDefinitions.DmxBitSize);
            DmxDefinitions.DmxFixtureType fixtureType = default(DmxDefinitions.DmxFixtureType);
            DmxDefinitions.DmxOptions fixtureOptions = default(DmxDefinitions.DmxOptions);

            DmxProfileReader.ReadProfile(
                profile,
                ref profileBitSize,
                ref fixtureType,
                ref fixtureOptions);

            // The comparison is strictly greater than: with channel 4, a profile of 4 channels
            // fails and one of 5 passes. The bit size must also be equal, not merely at least as
            // large.
            if (DmxProfileReader.GetChannelCount(profile) > channel && bitSize == profileBitSize)
            {
                return true;
            }

            return false;
        }
    }
}
