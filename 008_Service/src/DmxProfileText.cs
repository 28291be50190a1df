using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Helpers;

/// <summary>
/// The report texts of a DMX fixture profile that ReportTable and DmxReport read: its name, its
/// channels and whether it has an intensity channel. A profile's enum name is its channel set, an
/// optional "f" for the fade-time channel, then "8bit" or "16bit".
/// </summary>
public static class DmxProfileText
{
    private static readonly Dictionary<string, DMXChannelType[]> ChannelSets = new Dictionary<string, DMXChannelType[]>
    {
        { "rgb", new[] { DMXChannelType.R, DMXChannelType.G, DMXChannelType.B } },
        { "rgbi", new[] { DMXChannelType.R, DMXChannelType.G, DMXChannelType.B, DMXChannelType.I } },
        { "rgbw", new[] { DMXChannelType.R, DMXChannelType.G, DMXChannelType.B, DMXChannelType.W } },
        { "rgbwi", new[] { DMXChannelType.R, DMXChannelType.G, DMXChannelType.B, DMXChannelType.W, DMXChannelType.I } },
        { "rgba", new[] { DMXChannelType.R, DMXChannelType.G, DMXChannelType.B, DMXChannelType.A } },
        { "rgbai", new[] { DMXChannelType.R, DMXChannelType.G, DMXChannelType.B, DMXChannelType.A, DMXChannelType.I } },
        { "cctDuvI", new[] { DMXChannelType.CCT, DMXChannelType.Duv, DMXChannelType.I } },
        { "cct", new[] { DMXChannelType.CCT } },
        { "cctI", new[] { DMXChannelType.CCT, DMXChannelType.I } },
        { "I", new[] { DMXChannelType.I } },
        { "scaledI", new[] { DMXChannelType.I } },
        { "masterI", new[] { DMXChannelType.MasterI } },
        { "xyiv", new[] { DMXChannelType.X, DMXChannelType.Y, DMXChannelType.I, DMXChannelType.V } },
        { "cctduviv", new[] { DMXChannelType.CCT, DMXChannelType.Duv, DMXChannelType.I, DMXChannelType.V } },
        { "cctiv", new[] { DMXChannelType.CCT, DMXChannelType.I, DMXChannelType.V } },
        { "cctv", new[] { DMXChannelType.CCT, DMXChannelType.V } },
        { "iv", new[] { DMXChannelType.I, DMXChannelType.V } },
        { "v", new[] { DMXChannelType.V } },
    };

    private static string ChannelSet(DmxFixtureTypes profile, out string bits)
    {
        string name = profile.ToString();
        bits = name.EndsWith("16bit") ? "16bit" : name.EndsWith("8bit") ? "8bit" : "";
        name = name.Substring(0, name.Length - bits.Length);
        return !ChannelSets.ContainsKey(name) && name.EndsWith("f") ? name.Substring(0, name.Length - 1) : name;
    }

    /// <summary>Channels without the fade-time channel.</summary>
    private static DMXChannelType[] Channels(DmxFixtureTypes profile)
    {
        string bits;
        DMXChannelType[] channels;
        return ChannelSets.TryGetValue(ChannelSet(profile, out bits), out channels) ? channels : new DMXChannelType[0];
    }

    private static string Describe(DMXChannelType channel)
    {
        var field = typeof(DMXChannelType).GetField(channel.ToString());
        var description = (System.ComponentModel.DescriptionAttribute)System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
        return description != null ? description.Description : channel.ToString();
    }

    /// <summary>The channel set in capitals, with " Fade" when the profile has a fade-time channel, then its bit depth.</summary>
    public static string GetDisplayName(this DmxFixtureTypes profile)
    {
        string bits;
        string set = ChannelSet(profile, out bits);
        string fade = profile.IsFadeTime() ? " Fade" : "";
        return (set.ToUpperInvariant() + fade + " " + bits).Trim();
    }

    public static string GetDMXOutFixtureName(this DmxFixtureTypes profile)
    {
        return profile.GetDisplayName();
    }

    public static int GetNonFadeChannelCount(this DmxFixtureTypes profile)
    {
        return Channels(profile).Length;
    }

    public static string GetChannelName(this DmxFixtureTypes profile, int index)
    {
        return Describe(Channels(profile)[index]);
    }

    public static bool CanAdjustIntensity(this DmxFixtureTypes profile)
    {
        return Channels(profile).Any(channel => channel == DMXChannelType.I || channel == DMXChannelType.MasterI);
    }
}
