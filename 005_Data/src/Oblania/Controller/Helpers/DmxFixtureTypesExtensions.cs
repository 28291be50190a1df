using System;
using System.Collections.Generic;
using static EnumCodec;

namespace Oblania.Controller.Helpers
{
    /// <summary>
    /// The traits of a DMX fixture profile that the data model reads: bit size, fixture type, fade
    /// option and channel counts. A profile's name is its channel set, an optional "f" for the
    /// fade-time channel, then "8bit" or "16bit".
    /// </summary>
    public static class DmxFixtureTypesExtensions
    {
        private static readonly Dictionary<string, Tuple<DmxFixtureType, int>> ChannelSets =
            new Dictionary<string, Tuple<DmxFixtureType, int>>
            {
                { "rgb", Tuple.Create(DmxFixtureType.kDMX_rgb, 3) },
                { "rgbi", Tuple.Create(DmxFixtureType.kDMX_rgbi, 4) },
                { "rgbw", Tuple.Create(DmxFixtureType.kDMX_rgbw, 4) },
                { "rgbwi", Tuple.Create(DmxFixtureType.kDMX_rgbwi, 5) },
                { "cctDuvI", Tuple.Create(DmxFixtureType.kDMX_cctDuvI, 3) },
                { "cct", Tuple.Create(DmxFixtureType.kDMX_cct, 1) },
                { "cctI", Tuple.Create(DmxFixtureType.kDMX_cctI, 2) },
                { "I", Tuple.Create(DmxFixtureType.kDMX_I, 1) },
                { "xyiv", Tuple.Create(DmxFixtureType.kDMX_XYIVibrancy, 4) },
                { "cctduviv", Tuple.Create(DmxFixtureType.kDMX_cctDuvIVibrancy, 4) },
                { "cctiv", Tuple.Create(DmxFixtureType.kDMX_cctIVibrancy, 3) },
                { "cctv", Tuple.Create(DmxFixtureType.kDMX_cctVibrancy, 2) },
                { "iv", Tuple.Create(DmxFixtureType.kDMX_IVibrancy, 2) },
                { "v", Tuple.Create(DmxFixtureType.kDMX_vibrancy, 1) },
                { "masterI", Tuple.Create(DmxFixtureType.kDMX_masterI, 1) },
                { "rgba", Tuple.Create(DmxFixtureType.kDMX_rgba, 4) },
                { "rgbai", Tuple.Create(DmxFixtureType.kDMX_rgbai, 5) },
                { "scaledI", Tuple.Create(DmxFixtureType.kDMX_scaledI, 1) },
            };

        private static bool TryParse(DmxFixtureTypes profile, out string channelSet, out bool hasFade, out bool is16Bit)
        {
            string name = profile.ToString();
            is16Bit = name.EndsWith("16bit");
            if (is16Bit) name = name.Substring(0, name.Length - 5);
            else if (name.EndsWith("8bit")) name = name.Substring(0, name.Length - 4);
            hasFade = !ChannelSets.ContainsKey(name) && name.EndsWith("f");
            channelSet = hasFade ? name.Substring(0, name.Length - 1) : name;
            return ChannelSets.ContainsKey(channelSet);
        }

        /// <summary>Bit size, fixture type and options; the single-channel default is 8-bit intensity.</summary>
        public static void Deconstruct(this DmxFixtureTypes profile, out DmxBitSize bitSize, out DmxFixtureType fixtureType, out DmxOptions options)
        {
            string channelSet; bool hasFade, is16Bit;
            bool known = TryParse(profile, out channelSet, out hasFade, out is16Bit);
            bitSize = is16Bit ? DmxBitSize.kDMX_16bit : DmxBitSize.kDMX_8bit;
            fixtureType = known ? ChannelSets[channelSet].Item1 : DmxFixtureType.kDMX_I;
            options = hasFade ? DmxOptions.kDMX_hasFade : DmxOptions.kDMX_none;
        }

        public static DmxFixtureType GetFixtureType(this DmxFixtureTypes profile)
        {
            DmxBitSize bitSize; DmxFixtureType fixtureType; DmxOptions options;
            profile.Deconstruct(out bitSize, out fixtureType, out options);
            return fixtureType;
        }

        /// <summary>True when the profile's last channel is the fade time.</summary>
        public static bool IsFadeTime(this DmxFixtureTypes profile)
        {
            string channelSet; bool hasFade, is16Bit;
            TryParse(profile, out channelSet, out hasFade, out is16Bit);
            return hasFade;
        }

        /// <summary>Logical channels of the profile, the fade-time channel included.</summary>
        public static int GetNumChannels(this DmxFixtureTypes profile)
        {
            string channelSet; bool hasFade, is16Bit;
            if (profile == DmxFixtureTypes.SingleChannelDefault) return 1;
            if (!TryParse(profile, out channelSet, out hasFade, out is16Bit)) return 0;
            return ChannelSets[channelSet].Item2 + (hasFade ? 1 : 0);
        }

        /// <summary>DMX slots the profile takes: two a channel at 16 bits.</summary>
        public static int GetNumberChannelsConsumed(this DmxFixtureTypes profile)
        {
            string channelSet; bool hasFade, is16Bit;
            TryParse(profile, out channelSet, out hasFade, out is16Bit);
            return profile.GetNumChannels() * (is16Bit ? 2 : 1);
        }

        /// <summary>A profile with no channel layout of its own (it plays content on its parent's channels).</summary>
        public static bool IsChildProfile(this DmxFixtureTypes profile)
        {
            return profile == DmxFixtureTypes.playcontent;
        }
    }

    /// <summary>
    /// A profile's traits as 007's DMX visibility converters read them: DmxFixtureTypesExtensions' Deconstruct and
    /// GetNumChannels.
    /// </summary>
    public static class DmxProfileReader
    {
        public static void ReadProfile(DmxFixtureTypes profile, ref DmxBitSize bitSize, ref DmxFixtureType fixtureType, ref DmxOptions options)
        {
            profile.Deconstruct(out bitSize, out fixtureType, out options);
        }

        public static int GetChannelCount(DmxFixtureTypes profile)
        {
            return profile.GetNumChannels();
        }
    }
}
