using System.Linq;
using Oblania.Controller.Helpers;
using static EnumCodec;

namespace Oblania.MockUp.UI
{
    /// <summary>The display name of a DMX channel kind (SceneStateWrapper's size conflict list).</summary>
    public static class DMXChannelTypeConverter
    {
        /// <summary>A channel kind's display name (its Description).</summary>
        public static string GetDMXChannelTypeLabel(DMXChannelType channelType)
        {
            var field = typeof(DMXChannelType).GetField(channelType.ToString());
            var description = field == null ? null : (System.ComponentModel.DescriptionAttribute)System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            return description != null ? description.Description : channelType.ToString();
        }
    }

    /// <summary>
    /// The DMX profile texts and checks the scene state editor and the DMX input mapping read, handed on to 008's
    /// DmxProfileText (names and channels) and 005's DmxFixtureTypesExtensions (bit size, fixture type, fade-time
    /// channel).
    /// </summary>
    public static class DmxProfileChecks
    {
        /// <summary>The profile has a fade-time channel (the scene state's own DMX "F" value).</summary>
        public static bool IsCCT(this DmxFixtureTypes profile)
        {
            return profile.IsFadeTime();
        }

        /// <summary>Each channel takes two DMX slots (a 16-bit profile).</summary>
        public static bool HasFourBytesOfData(this DmxFixtureTypes profile)
        {
            DmxBitSize bitSize; DmxFixtureType fixtureType; DmxOptions options;
            profile.Deconstruct(out bitSize, out fixtureType, out options);
            return bitSize == DmxBitSize.kDMX_16bit;
        }

        public static bool SupportsChannelType(this DmxFixtureTypes profile, DMXChannelType channelType)
        {
            if (channelType == DMXChannelType.F)
            {
                return profile.IsFadeTime();
            }

            string label = DMXChannelTypeConverter.GetDMXChannelTypeLabel(channelType);
            return Enumerable.Range(0, profile.GetNonFadeChannelCount()).Any(i => profile.GetChannelName(i) == label);
        }

        public static string GetLabel(this DmxFixtureTypes profile)
        {
            return profile.GetDisplayName();
        }

        /// <summary>The name of the profile's channel at index, the fade-time channel last; "" past its channels.</summary>
        public static string GetLabelForChannel(this DmxFixtureTypes profile, int index)
        {
            int count = profile.GetNonFadeChannelCount();
            if (index < count)
            {
                return profile.GetChannelName(index);
            }

            return index == count && profile.IsFadeTime() ? DMXChannelTypeConverter.GetDMXChannelTypeLabel(DMXChannelType.F) : "";
        }

        /// <summary>The profile sets brightness (as 004's DmxFixtureHelper.SupportsDimming): not cct, cctV, v or relay.</summary>
        public static bool SupportsDimming(this DmxFixtureTypes profile)
        {
            switch (profile.GetFixtureType())
            {
                case DmxFixtureType.kDMX_rgb:
                case DmxFixtureType.kDMX_rgbi:
                case DmxFixtureType.kDMX_rgbw:
                case DmxFixtureType.kDMX_rgbwi:
                case DmxFixtureType.kDMX_cctDuvI:
                case DmxFixtureType.kDMX_I:
                case DmxFixtureType.kDMX_cctI:
                case DmxFixtureType.kDMX_scaledI:
                case DmxFixtureType.kDMX_masterI:
                case DmxFixtureType.kDMX_rgba:
                case DmxFixtureType.kDMX_rgbai:
                case DmxFixtureType.kDMX_XYIVibrancy:
                case DmxFixtureType.kDMX_cctDuvIVibrancy:
                case DmxFixtureType.kDMX_cctIVibrancy:
                case DmxFixtureType.kDMX_IVibrancy:
                    return true;
                default:
                    return false;
            }
        }
    }
}
