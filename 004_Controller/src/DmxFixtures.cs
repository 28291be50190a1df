/*
 * Translates the packed DmxFixtureTypes enum into its three parts (bit size, channel layout and
 * frame option) and uses that decoded triple to drive everything else: channel counts, channel
 * offsets, packing and unpacking ChannelValues, display names and index lists. Nearly every public
 * method starts by calling DecodeFixtureType, so that switch is where a new fixture variant has to
 * be added first. The switches in BuildFixtureCommand, CountChannels, GetChannelValues and
 * ReadChannelValues each encode the same per-layout value order and count independently, so they
 * must stay in step. Command builders wrap offsets or values into protocol requests, and
 * SendFixtureAsync optionally fetches a lamp's color configuration before
 * CreateDMXInstructionPacket turns raw channel values into a LampState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Oblania.Controller.Helpers;

/// <summary>
/// Holds no fields and no shared state; every member except IsNotWide is static, so results depend
/// only on the arguments passed in.
/// </summary>
public class DmxFixtures
{
    /// <summary>
    /// Resolves the enum member's public static field by name and reads its DescriptionAttribute.
    /// These strings are the labels that the slot-name helpers and MatchesName compare against.
    /// </summary>
    public static string GetDescription(DMXChannelType en)
    {
        FieldInfo fi = en.GetType().GetField(en.ToString());
        var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
        // Only the first DescriptionAttribute is used; a member without one falls back to its enum
        // name, so the label and ToString agree for undecorated members.
        if (attributes != null && attributes.Length > 0)
            return attributes[0].Description;
        return en.ToString();
    }

    // Translates a fixture type to its DMX data type structure string
    public static string GetFixtureTypeName(ProtocolEnums.DmxFixtureType type)
    {
        string result = "";
        // Maps only the channel layout to a label; bit size and frame option are appended by
        // GetFullName and GetFullNameFromParts, so every size and frame variant of one layout
        // shares this base string.
        switch (type)
        {
            case ProtocolEnums.DmxFixtureType.Rgb:
                result = "RGB";
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
                result = "RGBI";
                break;
            case ProtocolEnums.DmxFixtureType.Rgbw:
                result = "RGBW";
                break;
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                result = "RGBWI";
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
                result = "CCTDUVI";
                break;
            case ProtocolEnums.DmxFixtureType.I:
                result = "I";
                break;
            case ProtocolEnums.DmxFixtureType.Master_I:
                result = "Master I";
                break;
            // Dimmer is labelled "Scaled I", the same literal that
            // DMXChannelFirstGroupValueForFixture returns as Dimmer's first slot name.
            case ProtocolEnums.DmxFixtureType.Dimmer:
                result = "Scaled I";
                break;
            case ProtocolEnums.DmxFixtureType.Cct:
                result = "CCT";
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
                result = "CCTI";
                break;
            case ProtocolEnums.DmxFixtureType.Rgba:
                result = "RGBA";
                break;
            case ProtocolEnums.DmxFixtureType.Rgbai:
                result = "RGBAI";
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                result = "XYIV";
                break;
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                result = "CCTDUVIV";
                break;
            case ProtocolEnums.DmxFixtureType.Cctiv:
                result = "CCTIV";
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
                result = "CCTV";
                break;
            case ProtocolEnums.DmxFixtureType.Iv:
                result = "IV";
                break;
            case ProtocolEnums.DmxFixtureType.V:
                result = "V";
                break;
            // Layouts with no case return null rather than the empty result, so callers that
            // concatenate onto this value treat it as empty text.
            default:
                return null;
        }
        return result;
    }

    /// <summary>
    /// Assigns consecutive channel offsets, starting at the given offset, to every value of the fixture
    /// and wraps them into a set-lamp-state command.
    /// </summary>
    /// <param name="fixtureType">Fixture type</param>
    /// <param name="bit">Bit size of every channel value</param>
    /// <param name="options">Fixture options</param>
    /// <param name="offset">Start offset, advanced past the fixture's channels</param>
    /// <param name="lampStateOptions">Parts of the lamp state the command applies to</param>
    /// <returns>The command, or null for an unknown fixture type</returns>
    public static FilterSpec BuildFixtureCommand(ProtocolEnums.DmxFixtureType fixtureType, ProtocolEnums.DmxBitSize bit, ProtocolEnums.DmxOptions options, ref ushort offset, ProtocolEnums.SetLampStateOptions lampStateOptions = ProtocolEnums.SetLampStateOptions.Color | ProtocolEnums.SetLampStateOptions.Intensity | ProtocolEnums.SetLampStateOptions.Vibrancy | ProtocolEnums.SetLampStateOptions.Fade)
    {
        // Fields that the chosen layout does not assign keep whatever the new ChannelValues holds
        // after construction; only the fields listed for that layout receive offsets.
        var channels = new ChannelValues();
        // The order of TakeOffset calls in each case fixes the channel layout, and it must match
        // the value order in GetChannelValues and ReadChannelValues. Each call takes the current
        // offset, then advances it by one slot for 8 bit or two for 16 bit, so the total advance
        // equals CountChannels for the same arguments.
        switch (fixtureType)
        {
            // Worked example: 16 bit Rgb starting at offset 10 gives Red 10, Green 12, Blue 14 and
            // leaves offset at 16; with the frame option Frame then takes 16 and offset ends at
            // 18.
            case ProtocolEnums.DmxFixtureType.Rgb:
                channels.Red = TakeOffset(ref offset, bit);
                channels.Green = TakeOffset(ref offset, bit);
                channels.Blue = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
                channels.Red = TakeOffset(ref offset, bit);
                channels.Green = TakeOffset(ref offset, bit);
                channels.Blue = TakeOffset(ref offset, bit);
                channels.Intensity = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbw:
                channels.Red = TakeOffset(ref offset, bit);
                channels.Green = TakeOffset(ref offset, bit);
                channels.Blue = TakeOffset(ref offset, bit);
                channels.White = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                channels.Red = TakeOffset(ref offset, bit);
                channels.Green = TakeOffset(ref offset, bit);
                channels.Blue = TakeOffset(ref offset, bit);
                channels.White = TakeOffset(ref offset, bit);
                channels.Intensity = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
                channels.Temperature = TakeOffset(ref offset, bit);
                channels.Duv = TakeOffset(ref offset, bit);
                channels.Intensity = TakeOffset(ref offset, bit);
                break;
            // Three single-intensity layouts share one channel; they differ in how other methods
            // label and convert them, not in the offsets assigned here.
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Master_I:
            case ProtocolEnums.DmxFixtureType.Dimmer:
                channels.Intensity = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Cct:
                channels.Temperature = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
                channels.Temperature = TakeOffset(ref offset, bit);
                channels.Intensity = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Rgba:
                channels.Red = TakeOffset(ref offset, bit);
                channels.Green = TakeOffset(ref offset, bit);
                channels.Blue = TakeOffset(ref offset, bit);
                channels.Amber = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbai:
                channels.Red = TakeOffset(ref offset, bit);
                channels.Green = TakeOffset(ref offset, bit);
                channels.Blue = TakeOffset(ref offset, bit);
                channels.Amber = TakeOffset(ref offset, bit);
                channels.Intensity = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                channels.X = TakeOffset(ref offset, bit);
                channels.Y = TakeOffset(ref offset, bit);
                channels.Intensity = TakeOffset(ref offset, bit);
                channels.Vibrancy = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                channels.Temperature = TakeOffset(ref offset, bit);
                channels.Duv = TakeOffset(ref offset, bit);
                channels.Intensity = TakeOffset(ref offset, bit);
                channels.Vibrancy = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Cctiv:
                channels.Temperature = TakeOffset(ref offset, bit);
                channels.Intensity = TakeOffset(ref offset, bit);
                channels.Vibrancy = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
                channels.Temperature = TakeOffset(ref offset, bit);
                channels.Vibrancy = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.Iv:
                channels.Intensity = TakeOffset(ref offset, bit);
                channels.Vibrancy = TakeOffset(ref offset, bit);
                break;
            case ProtocolEnums.DmxFixtureType.V:
                channels.Vibrancy = TakeOffset(ref offset, bit);
                break;
            // Returning here happens before any TakeOffset call, so an unrecognised layout leaves
            // the caller's offset unchanged.
            default:
                return null;
        }
        // The frame channel follows the fixture's values
        if (((int)options & 1) != 0)
        {
            // Bit 0 of the options value is the frame flag, the same test CountChannels and
            // HasExtendedOptions use, so the frame slot is always counted when it is assigned
            // here.
            channels.Frame = TakeOffset(ref offset, bit);
        }
        // Bit 0 of the flags byte is always set; the remaining seven bits come from the inverted
        // lamp-state options on the next line.
        byte flags = 1;
        // The options are cast to byte, bitwise inverted (promoted to int), shifted left one and
        // truncated back to a byte, so bits 1 to 7 hold the inverse of option bits 0 to 6 and
        // option bit 7 is dropped. For options with low byte 0x05: inverted low byte 0xFA, shifted
        // 0xF4, OR 1 gives 0xF5.
        flags |= (byte)(~(byte)lampStateOptions << 1);
        // The settings passed along are rebuilt from the same three inputs, so the command carries
        // both the decoded layout and the offsets computed for it.
        return new FilterSpec(new DeviceSettings(fixtureType, bit, options), channels, 0u, flags);
    }

    // Returns a DeviceSettings for a given DmxFixtureTypes type
    public static DeviceSettings ToFixtureInfo(DmxFixtureTypes type)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixtureType;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(type, out bit, out fixtureType, out options);
        // Produces the same DeviceSettings as ParseFixtureInfo and GetFixtureInfo for any input,
        // since all three decode and construct identically.
        return new DeviceSettings(fixtureType, bit, options);
    }

    // Returns a FixtureDescriptor value for a DmxFixtureTypes type
    public static FixtureDescriptor ToFixtureDescriptor(DmxFixtureTypes type)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixtureType;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(type, out bit, out fixtureType, out options);
        // FixtureDescriptor takes its arguments as bit, options, fixture type, a different order
        // from DeviceSettings, which takes fixture type first.
        return new FixtureDescriptor(bit, options, fixtureType);
    }

    // Returns a DeviceSettings for a given DmxFixtureTypes type
    public static DeviceSettings ParseFixtureInfo(DmxFixtureTypes type)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixtureType;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(type, out bit, out fixtureType, out options);
        return new DeviceSettings(fixtureType, bit, options);
    }

    // Returns a FixtureDescriptor value for a given DeviceSettings
    public static FixtureDescriptor ToDescriptor(DeviceSettings dataType)
    {
        // Copies the three decoded parts straight across from the settings without consulting the
        // packed enum.
        return new FixtureDescriptor(dataType.BitSize, dataType.Options, dataType.FixtureType);
    }

    // Breaks apart a DmxFixtureTypes into its bit size, fixture type and options
    public static void DecodeFixtureType(DmxFixtureTypes type, out ProtocolEnums.DmxBitSize bit, out ProtocolEnums.DmxFixtureType fixtureType, out ProtocolEnums.DmxOptions options)
    {
        // These defaults are what callers receive for any enum value without a case below: 8 bit
        // Rgb with no options.
        bit = ProtocolEnums.DmxBitSize.Bit8;
        options = ProtocolEnums.DmxOptions.None;
        fixtureType = ProtocolEnums.DmxFixtureType.Rgb;
        // Each case sets the bit size, the layout and, for the variants whose name carries an f
        // before the bit size, the Frame option; variants without it keep the None default set
        // above.
        switch (type)
        {
            case DmxFixtureTypes.rgb8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgb;
                break;
            case DmxFixtureTypes.rgbi8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbi;
                break;
            case DmxFixtureTypes.rgbw8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbw;
                break;
            case DmxFixtureTypes.rgbwi8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbwi;
                break;
            case DmxFixtureTypes.cctDuvI8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.CctDuvI;
                break;
            case DmxFixtureTypes.cct8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Cct;
                break;
            case DmxFixtureTypes.cctI8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Cct_I;
                break;
            case DmxFixtureTypes.I8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.I;
                break;
            // First of the frame variants: identical to rgb8bit except that options becomes Frame,
            // which adds one trailing channel wherever channels are counted or laid out.
            case DmxFixtureTypes.rgbf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgb;
                break;
            case DmxFixtureTypes.rgbif8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbi;
                break;
            case DmxFixtureTypes.rgbwf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbw;
                break;
            case DmxFixtureTypes.rgbwif8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbwi;
                break;
            case DmxFixtureTypes.cctDuvIf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.CctDuvI;
                break;
            case DmxFixtureTypes.cctf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cct;
                break;
            case DmxFixtureTypes.cctIf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cct_I;
                break;
            case DmxFixtureTypes.If8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.I;
                break;
            // The 16 bit block mirrors the 8 bit block case for case, changing only the bit size,
            // which doubles the raw slot count in CountChannels.
            case DmxFixtureTypes.rgb16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgb;
                break;
            case DmxFixtureTypes.rgbi16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbi;
                break;
            case DmxFixtureTypes.rgbw16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbw;
                break;
            case DmxFixtureTypes.rgbwi16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbwi;
                break;
            case DmxFixtureTypes.cctDuvI16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.CctDuvI;
                break;
            case DmxFixtureTypes.cct16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Cct;
                break;
            case DmxFixtureTypes.cctI16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Cct_I;
                break;
            case DmxFixtureTypes.I16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.I;
                break;
            case DmxFixtureTypes.rgbf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgb;
                break;
            case DmxFixtureTypes.rgbif16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbi;
                break;
            case DmxFixtureTypes.rgbwf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbw;
                break;
            case DmxFixtureTypes.rgbwif16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbwi;
                break;
            case DmxFixtureTypes.cctDuvIf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.CctDuvI;
                break;
            case DmxFixtureTypes.cctf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cct;
                break;
            case DmxFixtureTypes.cctIf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cct_I;
                break;
            case DmxFixtureTypes.If16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.I;
                break;
            // The xy, cct-duv, cct-intensity, cct, intensity and vibrancy-only variants follow in
            // groups of four: 8 bit, 8 bit frame, 16 bit, 16 bit frame.
            case DmxFixtureTypes.xyiv8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Xyiv;
                break;
            case DmxFixtureTypes.xyivf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Xyiv;
                break;
            case DmxFixtureTypes.xyiv16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Xyiv;
                break;
            case DmxFixtureTypes.xyivf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Xyiv;
                break;
            case DmxFixtureTypes.cctduviv8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctduviv;
                break;
            case DmxFixtureTypes.cctduvivf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctduviv;
                break;
            case DmxFixtureTypes.cctduviv16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctduviv;
                break;
            case DmxFixtureTypes.cctduvivf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctduviv;
                break;
            case DmxFixtureTypes.cctiv8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctiv;
                break;
            case DmxFixtureTypes.cctivf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctiv;
                break;
            case DmxFixtureTypes.cctiv16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctiv;
                break;
            case DmxFixtureTypes.cctivf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctiv;
                break;
            case DmxFixtureTypes.cctv8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctv;
                break;
            case DmxFixtureTypes.cctvf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctv;
                break;
            case DmxFixtureTypes.cctv16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctv;
                break;
            case DmxFixtureTypes.cctvf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Cctv;
                break;
            case DmxFixtureTypes.iv8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Iv;
                break;
            case DmxFixtureTypes.ivf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Iv;
                break;
            case DmxFixtureTypes.iv16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Iv;
                break;
            case DmxFixtureTypes.ivf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Iv;
                break;
            case DmxFixtureTypes.v8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.V;
                break;
            case DmxFixtureTypes.vf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.V;
                break;
            case DmxFixtureTypes.v16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.V;
                break;
            case DmxFixtureTypes.vf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.V;
                break;
            case DmxFixtureTypes.masterI8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Master_I;
                break;
            case DmxFixtureTypes.masterIf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Master_I;
                break;
            case DmxFixtureTypes.masterI16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Master_I;
                break;
            case DmxFixtureTypes.masterIf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Master_I;
                break;
            case DmxFixtureTypes.rgba8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgba;
                break;
            case DmxFixtureTypes.rgbaf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgba;
                break;
            case DmxFixtureTypes.rgba16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgba;
                break;
            case DmxFixtureTypes.rgbaf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgba;
                break;
            case DmxFixtureTypes.rgbai8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbai;
                break;
            case DmxFixtureTypes.rgbaif8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbai;
                break;
            case DmxFixtureTypes.rgbai16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbai;
                break;
            case DmxFixtureTypes.rgbaif16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Rgbai;
                break;
            // The scaled intensity variants decode to Scaled_I, the layout
            // CreateDMXInstructionPacket multiplies by its ramping argument for 8 bit input.
            case DmxFixtureTypes.scaledI8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                fixtureType = ProtocolEnums.DmxFixtureType.Scaled_I;
                break;
            case DmxFixtureTypes.scaledIf8bit:
                bit = ProtocolEnums.DmxBitSize.Bit8;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Scaled_I;
                break;
            case DmxFixtureTypes.scaledI16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                fixtureType = ProtocolEnums.DmxFixtureType.Scaled_I;
                break;
            case DmxFixtureTypes.scaledIf16bit:
                bit = ProtocolEnums.DmxBitSize.Bit16;
                options = ProtocolEnums.DmxOptions.Frame;
                fixtureType = ProtocolEnums.DmxFixtureType.Scaled_I;
                break;
            default:
                // Only the numeric value is logged; the outputs keep their defaults, so an
                // unlisted value such as playcontent decodes as 8 bit Rgb and every caller then
                // treats it as that layout.
                Logger.Instance.Write("Unknown DmxFixtureType" + (int)type);
                break;
        }
    }

    // Calculates the size of a full DMX channel, given a fixture type, its options and bit size
    public static int CountChannels(ProtocolEnums.DmxFixtureType type, ProtocolEnums.DmxOptions options, ProtocolEnums.DmxBitSize bit)
    {
        int size = 0;
        // Sizes here are value counts per layout and match the number of TakeOffset calls in
        // BuildFixtureCommand and entries added in GetChannelValues for the same layout.
        switch (type)
        {
            case ProtocolEnums.DmxFixtureType.Rgbwi:
            case ProtocolEnums.DmxFixtureType.Rgbai:
                size = 5;
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
            case ProtocolEnums.DmxFixtureType.Rgbw:
            case ProtocolEnums.DmxFixtureType.Rgba:
            case ProtocolEnums.DmxFixtureType.Xyiv:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                size = 4;
                break;
            case ProtocolEnums.DmxFixtureType.Rgb:
            case ProtocolEnums.DmxFixtureType.CctDuvI:
            case ProtocolEnums.DmxFixtureType.Cctiv:
                size = 3;
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
            case ProtocolEnums.DmxFixtureType.Cctv:
            case ProtocolEnums.DmxFixtureType.Iv:
                size = 2;
                break;
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Cct:
            case ProtocolEnums.DmxFixtureType.Scaled_I:
            case ProtocolEnums.DmxFixtureType.Master_I:
            case ProtocolEnums.DmxFixtureType.Dimmer:
            case ProtocolEnums.DmxFixtureType.V:
                size = 1;
                break;
            // Unknown layouts return 0 directly, skipping the frame and bit-size adjustments
            // below.
            default:
                return 0;
        }
        // Each Type has a single byte for options, if the f bit is set (rgbf16bit, for example)
        if (((int)options & 1) != 0) size++;
        // The result counts raw 8 bit slots, not values. Example: 16 bit Rgbwi with frame is 5
        // values, plus 1 for frame is 6, doubled to 12 slots.
        if (bit == ProtocolEnums.DmxBitSize.Bit16) size *= 2;
        return size;
    }


    /// <summary>
    /// Any bit size other than Bit8 advances by two slots. Compound assignment converts back to
    /// ushort, so an offset near 65535 wraps unless checked arithmetic is enabled.
    /// </summary>
    private static void IncrementOffSet(ref ushort offset, ProtocolEnums.DmxBitSize bit)
    {
        if (bit == ProtocolEnums.DmxBitSize.Bit8)
        {
            offset += 1;
        }
        else
        {
            offset += 2;
        }
    }

    /// <summary>
    /// Post-increment helper: hands back the offset as it was on entry and moves the shared ref
    /// offset past this value, so consecutive calls yield consecutive channel positions.
    /// </summary>
    private static ushort TakeOffset(ref ushort offset, ProtocolEnums.DmxBitSize bit)
    {
        ushort current = offset;
        IncrementOffSet(ref offset, bit);
        return current;
    }

    /// <summary>
    /// Returns an array of channel values from a given dmx fixture type 
    /// 
    /// The array returned is derived from a ChannelValues
    /// </summary>
    /// <param name="type">Type of dmx fixture </param>
    /// <param name="channels">Given channel data of fixture </param>
    /// <returns>An array of channel values derived from the given fixture and its channeled data</returns>
    public static ushort[] GetChannelValues(DmxFixtureTypes type, ChannelValues channels)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixtureType;
        ProtocolEnums.DmxOptions options;

        // Only the decoded layout and options matter here; bit size is ignored because values stay
        // full ushorts in the returned array.
        DecodeFixtureType(type, out bit, out fixtureType, out options);

        // Values are appended in the same order BuildFixtureCommand assigns offsets, so index n of
        // the result corresponds to the n-th channel of the fixture.
        var channelData = new List<ushort>();

        switch (fixtureType)
        {
            case ProtocolEnums.DmxFixtureType.Rgb:
                channelData.Add(channels.Red);
                channelData.Add(channels.Green);
                channelData.Add(channels.Blue);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
                channelData.Add(channels.Red);
                channelData.Add(channels.Green);
                channelData.Add(channels.Blue);
                channelData.Add(channels.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbw:
                channelData.Add(channels.Red);
                channelData.Add(channels.Green);
                channelData.Add(channels.Blue);
                channelData.Add(channels.White);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                channelData.Add(channels.Red);
                channelData.Add(channels.Green);
                channelData.Add(channels.Blue);
                channelData.Add(channels.White);
                channelData.Add(channels.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
                channelData.Add(channels.Temperature);
                channelData.Add(channels.Duv);
                channelData.Add(channels.Intensity);
                break;
            // All four intensity-only layouts yield a single-element array holding Intensity.
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Scaled_I:
            case ProtocolEnums.DmxFixtureType.Master_I:
            case ProtocolEnums.DmxFixtureType.Dimmer:
                channelData.Add(channels.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.Cct:
                channelData.Add(channels.Temperature);
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
                channelData.Add(channels.Temperature);
                channelData.Add(channels.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.Rgba:
                channelData.Add(channels.Red);
                channelData.Add(channels.Green);
                channelData.Add(channels.Blue);
                channelData.Add(channels.Amber);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbai:
                channelData.Add(channels.Red);
                channelData.Add(channels.Green);
                channelData.Add(channels.Blue);
                channelData.Add(channels.Amber);
                channelData.Add(channels.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                channelData.Add(channels.X);
                channelData.Add(channels.Y);
                channelData.Add(channels.Intensity);
                channelData.Add(channels.Vibrancy);
                break;
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                channelData.Add(channels.Temperature);
                channelData.Add(channels.Duv);
                channelData.Add(channels.Intensity);
                channelData.Add(channels.Vibrancy);
                break;
            case ProtocolEnums.DmxFixtureType.Cctiv:
                channelData.Add(channels.Temperature);
                channelData.Add(channels.Intensity);
                channelData.Add(channels.Vibrancy);
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
                channelData.Add(channels.Temperature);
                channelData.Add(channels.Vibrancy);
                break;
            case ProtocolEnums.DmxFixtureType.Iv:
                channelData.Add(channels.Intensity);
                channelData.Add(channels.Vibrancy);
                break;
            case ProtocolEnums.DmxFixtureType.V:
                channelData.Add(channels.Vibrancy);
                break;
            // Returns null rather than an empty array; callers must check before reading the
            // length.
            default:
                return null;
        }
        // Only used for f-types
        if (options == ProtocolEnums.DmxOptions.Frame)
        {
            // The test is equality with Frame, not the bit test used elsewhere, and the frame
            // value is appended last, after every layout value.
            channelData.Add(channels.Frame);
        }
        return channelData.ToArray();
    }

    /// <summary>
    /// Converts a selected array of channel values and a fixture type into a structure (ChannelValues).
    /// </summary>
    /// <param name="type1">Type of dmx fixture</param>
    /// <param name="channel">Channel Values of selected DMX Fixture</param>
    /// <param name="freerun">Frame value used when the fixture type has no frame channel</param>
    /// <returns>An arranged version of channel data from the selected fixture</returns>
    public static ChannelValues ReadChannelValues(DmxFixtureTypes type1, ushort[] channel, ushort freerun)
    {
        // The channel array must hold at least as many values as the layout needs, plus the frame
        // value for frame variants; shorter arrays throw when indexed.
        var data = new ChannelValues();
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixture;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(type1, out bit, out fixture, out options);

        int index;
        // Reads the array positions in the same order GetChannelValues writes them, so a round
        // trip through both methods restores the assigned fields.
        switch (fixture)
        {
            case ProtocolEnums.DmxFixtureType.Rgb:
                data.Red = channel[0];
                data.Green = channel[1];
                data.Blue = channel[2];
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
                data.Red = channel[0];
                data.Green = channel[1];
                data.Blue = channel[2];
                data.Intensity = channel[3];
                break;
            case ProtocolEnums.DmxFixtureType.Rgbw:
                data.Red = channel[0];
                data.Green = channel[1];
                data.Blue = channel[2];
                data.White = channel[3];
                break;
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                data.Red = channel[0];
                data.Green = channel[1];
                data.Blue = channel[2];
                data.White = channel[3];
                data.Intensity = channel[4];
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
                data.Temperature = channel[0];
                data.Duv = channel[1];
                data.Intensity = channel[2];
                break;
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Scaled_I:
            case ProtocolEnums.DmxFixtureType.Master_I:
            case ProtocolEnums.DmxFixtureType.Dimmer:
                data.Intensity = channel[0];
                break;
            case ProtocolEnums.DmxFixtureType.Cct:
                data.Temperature = channel[0];
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
                data.Temperature = channel[0];
                data.Intensity = channel[1];
                break;
            case ProtocolEnums.DmxFixtureType.Rgba:
                data.Red = channel[0];
                data.Green = channel[1];
                data.Blue = channel[2];
                data.Amber = channel[3];
                break;
            case ProtocolEnums.DmxFixtureType.Rgbai:
                data.Red = channel[0];
                data.Green = channel[1];
                data.Blue = channel[2];
                data.Amber = channel[3];
                data.Intensity = channel[4];
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                data.X = channel[0];
                data.Y = channel[1];
                data.Intensity = channel[2];
                data.Vibrancy = channel[3];
                break;
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                data.Temperature = channel[0];
                data.Duv = channel[1];
                data.Intensity = channel[2];
                data.Vibrancy = channel[3];
                break;
            case ProtocolEnums.DmxFixtureType.Cctiv:
                data.Temperature = channel[0];
                data.Intensity = channel[1];
                data.Vibrancy = channel[2];
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
                data.Temperature = channel[0];
                data.Vibrancy = channel[1];
                break;
            case ProtocolEnums.DmxFixtureType.Iv:
                data.Intensity = channel[0];
                data.Vibrancy = channel[1];
                break;
            case ProtocolEnums.DmxFixtureType.V:
                data.Vibrancy = channel[0];
                break;
            default:
                return null;
        }
        // Only used for f-types
        if (options == ProtocolEnums.DmxOptions.Frame)
        {
            // The frame value is the last value of the fixture. Example: rgbif16bit counts 4
            // values plus frame, 10 raw slots, halved to 5 by GetChannelCount, so the frame is
            // read from channel[4].
            index = GetChannelCount(type1) - 1;
            freerun = channel[index];
        }
        // For variants without the frame option the caller-supplied freerun value becomes Frame
        // unchanged.
        data.Frame = freerun;
        return data;
    }

    // Returns true if the given dmx fixture preferences contain a Channel of given type
    public static bool IsFixtureNamed(DmxFixtureTypes type, DMXChannelType channel)
    {
        // Converts the channel enum to its description first, so the match is by label text, not
        // by enum value.
        return MatchesName(type, GetDescription(channel));
    }

    // Returns true if the given dmx fixture preferences contain a Channel of given type
    public static bool MatchesName(DmxFixtureTypes type, string channel)
    {
        // Uses the same five slot-name helpers as GetNameAt, so a channel matches exactly when one
        // of the fixture's rows would display that label.
        ProtocolEnums.DmxFixtureType fixType = ToFixtureInfo(type).FixtureType;
        string substr1 = DMXChannelFirstGroupValueForFixture(fixType);
        string substr2 = DMXChannelSecondDataValueForFixture(fixType);
        string substr3 = DMXChannelThirdLowHueValueForFixture(fixType);
        string substr4 = DMXChannelFourthHighHueValueForFixture(fixType);
        string substr5 = DMXChannelFifthLuxValueForFixture(fixType);

        // Slots a layout does not use come back as empty strings, so an empty channel name would
        // match any layout with an unused slot.
        return substr1 == channel || substr2 == channel || substr3 == channel || substr4 == channel || substr5 == channel;
    }

    /// <summary>
    /// Name of the first value slot for a layout. Dimmer gets the literal "Scaled I" instead of a
    /// channel description, and V reports the LowHue description; layouts without a case get an
    /// empty string.
    /// </summary>
    private static string DMXChannelFirstGroupValueForFixture(ProtocolEnums.DmxFixtureType yy)
    {
        string substr = "";
        switch (yy)
        {
            case ProtocolEnums.DmxFixtureType.Rgb:
            case ProtocolEnums.DmxFixtureType.Rgbi:
            case ProtocolEnums.DmxFixtureType.Rgbw:
            case ProtocolEnums.DmxFixtureType.Rgbwi:
            case ProtocolEnums.DmxFixtureType.Rgba:
            case ProtocolEnums.DmxFixtureType.Rgbai:
                substr = GetDescription(DMXChannelType.Red);
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
            case ProtocolEnums.DmxFixtureType.Cct:
            case ProtocolEnums.DmxFixtureType.Cct_I:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
            case ProtocolEnums.DmxFixtureType.Cctiv:
            case ProtocolEnums.DmxFixtureType.Cctv:
                substr = GetDescription(DMXChannelType.Temperature);
                break;
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Iv:
                substr = GetDescription(DMXChannelType.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.Master_I:
                substr = GetDescription(DMXChannelType.Master);
                break;
            case ProtocolEnums.DmxFixtureType.Dimmer:
                substr = "Scaled I";
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                substr = GetDescription(DMXChannelType.X);
                break;
            case ProtocolEnums.DmxFixtureType.V:
                substr = GetDescription(DMXChannelType.LowHue);
                break;
        }
        return substr;
    }

    /// <summary>
    /// Name of the second value slot. Layouts whose second value is vibrancy report the LowHue
    /// description; single-value layouts get an empty string.
    /// </summary>
    private static string DMXChannelSecondDataValueForFixture(ProtocolEnums.DmxFixtureType os)
    {
        string substr = "";
        switch (os)
        {
            case ProtocolEnums.DmxFixtureType.Rgb:
            case ProtocolEnums.DmxFixtureType.Rgbi:
            case ProtocolEnums.DmxFixtureType.Rgbw:
            case ProtocolEnums.DmxFixtureType.Rgbwi:
            case ProtocolEnums.DmxFixtureType.Rgba:
            case ProtocolEnums.DmxFixtureType.Rgbai:
                substr = GetDescription(DMXChannelType.Green);
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                substr = GetDescription(DMXChannelType.Duv);
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
            case ProtocolEnums.DmxFixtureType.Cctiv:
                substr = GetDescription(DMXChannelType.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
            case ProtocolEnums.DmxFixtureType.Iv:
                substr = GetDescription(DMXChannelType.LowHue);
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                substr = GetDescription(DMXChannelType.Y);
                break;
        }
        return substr;
    }

    /// <summary>
    /// Name of the third value slot; only the RGB family, the layouts with intensity in third
    /// position and Cctiv have one.
    /// </summary>
    private static string DMXChannelThirdLowHueValueForFixture(ProtocolEnums.DmxFixtureType ot)
    {
        string substr = "";
        switch (ot)
        {
            case ProtocolEnums.DmxFixtureType.Rgb:
            case ProtocolEnums.DmxFixtureType.Rgbi:
            case ProtocolEnums.DmxFixtureType.Rgbw:
            case ProtocolEnums.DmxFixtureType.Rgbwi:
            case ProtocolEnums.DmxFixtureType.Rgba:
            case ProtocolEnums.DmxFixtureType.Rgbai:
                substr = GetDescription(DMXChannelType.Blue);
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
            case ProtocolEnums.DmxFixtureType.Xyiv:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                substr = GetDescription(DMXChannelType.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.Cctiv:
                substr = GetDescription(DMXChannelType.LowHue);
                break;
        }
        return substr;
    }

    /// <summary>
    /// Name of the fourth value slot; Rgb, intensity-only, cct and two-value layouts return an
    /// empty string.
    /// </summary>
    private static string DMXChannelFourthHighHueValueForFixture(ProtocolEnums.DmxFixtureType ou)
    {
        string substr = "";
        switch (ou)
        {
            case ProtocolEnums.DmxFixtureType.Rgbi:
                substr = GetDescription(DMXChannelType.Intensity);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbw:
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                substr = GetDescription(DMXChannelType.White);
                break;
            case ProtocolEnums.DmxFixtureType.Rgba:
            case ProtocolEnums.DmxFixtureType.Rgbai:
                substr = GetDescription(DMXChannelType.Amber);
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                substr = GetDescription(DMXChannelType.LowHue);
                break;
        }
        return substr;
    }

    /// <summary>
    /// Only the two five-value layouts, Rgbwi and Rgbai, have a fifth slot, and it is intensity in
    /// both.
    /// </summary>
    private static string DMXChannelFifthLuxValueForFixture(ProtocolEnums.DmxFixtureType ov)
    {
        string substr = "";
        if (ov == ProtocolEnums.DmxFixtureType.Rgbwi || ov == ProtocolEnums.DmxFixtureType.Rgbai)
        {
            substr = GetDescription(DMXChannelType.Intensity);
        }
        return substr;
    }

    /// <summary>
    /// Exclusion list for GetNonScaledTypes: the four scaled intensity variants and playcontent.
    /// </summary>
    private static List<DmxFixtureTypes> NonUsableHueTypes()
    {
        var types = new List<DmxFixtureTypes>();
        types.Add(DmxFixtureTypes.playcontent);
        types.Add(DmxFixtureTypes.scaledI8bit);
        types.Add(DmxFixtureTypes.scaledI16bit);
        types.Add(DmxFixtureTypes.scaledIf8bit);
        types.Add(DmxFixtureTypes.scaledIf16bit);
        return types;
    }

    /// <summary>
    /// Exclusion list for GetNonRgbaTypes: all eight amber variants plus the same entries as
    /// NonUsableHueTypes.
    /// </summary>
    private static List<DmxFixtureTypes> NonUsableRgbaTypes()
    {
        var types = new List<DmxFixtureTypes>();
        types.Add(DmxFixtureTypes.rgba8bit);
        types.Add(DmxFixtureTypes.rgbaf8bit);
        types.Add(DmxFixtureTypes.rgba16bit);
        types.Add(DmxFixtureTypes.rgbaf16bit);
        types.Add(DmxFixtureTypes.rgbai8bit);
        types.Add(DmxFixtureTypes.rgbaif8bit);
        types.Add(DmxFixtureTypes.rgbai16bit);
        types.Add(DmxFixtureTypes.rgbaif16bit);
        types.Add(DmxFixtureTypes.scaledI8bit);
        types.Add(DmxFixtureTypes.scaledI16bit);
        types.Add(DmxFixtureTypes.scaledIf8bit);
        types.Add(DmxFixtureTypes.scaledIf16bit);
        types.Add(DmxFixtureTypes.playcontent);
        return types;
    }

    // Returns true if the given dmx fixture type is supported
    public static bool IsSupported(DmxFixtureTypes type)
    {
        // Works on the decoded layout only, so every bit-size and frame variant of a layout shares
        // one answer. Cct, Cctv, V and Dimmer return false, while unlisted enum values decode to
        // Rgb and return true.
        var t = GetFixtureType(type);
        switch (t)
        {
            case ProtocolEnums.DmxFixtureType.Rgb:
            case ProtocolEnums.DmxFixtureType.Rgbi:
            case ProtocolEnums.DmxFixtureType.Rgbw:
            case ProtocolEnums.DmxFixtureType.Rgbwi:
            case ProtocolEnums.DmxFixtureType.CctDuvI:
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Cct_I:
            case ProtocolEnums.DmxFixtureType.Scaled_I:
            case ProtocolEnums.DmxFixtureType.Master_I:
            case ProtocolEnums.DmxFixtureType.Rgba:
            case ProtocolEnums.DmxFixtureType.Rgbai:
            case ProtocolEnums.DmxFixtureType.Xyiv:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
            case ProtocolEnums.DmxFixtureType.Cctiv:
            case ProtocolEnums.DmxFixtureType.Iv:
                return true;
            default:
                return false;
        }
    }

    // Returns a List of all dmx fixture types except the scaled intensity types and play content
    public static List<DmxFixtureTypes> GetNonScaledTypes()
    {
        // Except yields distinct elements in enum declaration order, minus those in the exclusion
        // list.
        return Enum.GetValues(typeof(DmxFixtureTypes)).Cast<DmxFixtureTypes>().ToList().Except(NonUsableHueTypes()).ToList();
    }

    // Returns a List of all dmx fixture types except the RGBA, scaled intensity and play content types
    public static List<DmxFixtureTypes> GetNonRgbaTypes()
    {
        // Same construction as GetNonScaledTypes but with the larger exclusion list, so its result
        // is a subset of that one.
        return Enum.GetValues(typeof(DmxFixtureTypes)).Cast<DmxFixtureTypes>().ToList().Except(NonUsableRgbaTypes()).ToList();
    }

    // Returns a List of the intensity-only dmx fixture types
    public static List<DmxFixtureTypes> GetIntensityTypes()
    {
        // Fixed list of the four plain intensity variants; the master and scaled intensity
        // variants are not included.
        var types = new List<DmxFixtureTypes>();
        types.Add(DmxFixtureTypes.I16bit);
        types.Add(DmxFixtureTypes.I8bit);
        types.Add(DmxFixtureTypes.If16bit);
        types.Add(DmxFixtureTypes.If8bit);
        return types;
    }

    // Wraps a fixture command into a set-lamp-state request addressed to a virtual interface
    public static AddressCommand BuildAddressCommand(ushort interface1, ushort interface2, FilterSpec channelInfo)
    {
        // The channel info is carried inside a single SetLampState instruction; the address count
        // of 1 below matches the one-element instruction array.
        var shouldSetLampState = new ShowInstruction(ProtocolEnums.ShowInstructionType.SetLampState, channelInfo);
        // The two interface numbers fill the second and fourth positions of the address, with the
        // interface kind fixed to virtual.
        var destinationAddress = new ClientContext(0, interface1, ProtocolEnums.InterfaceType.VIRTUAL_INTERFACE, interface2, 0);
        var hdr = new AddressPair(ProtocolEnums.MessageType.REQUEST, destinationAddress);
        return new AddressCommand(hdr, 1, new[] { shouldSetLampState });
    }

    // Builds a fade request from the old to the new fixture values, addressed to a virtual interface
    public static LampStateCommand BuildLampStateCommand(ushort interface1, ushort interface2, FilterSpec oldData, FilterSpec data, ushort fadeTime, ProtocolEnums.SetLampStateOptions lampStateOptions)
    {
        // Only oldData's Settings are used; data contributes only its Values, paired with the old
        // values as the fade start.
        var instr = new LampStateData(oldData.Settings, oldData.Values, data.Values);
        var destinationAddress = new ClientContext(0, interface1, ProtocolEnums.InterfaceType.VIRTUAL_INTERFACE, interface2, 0);
        byte sor = 0b00000001;
        // Same flag encoding as BuildFixtureCommand: bit 0 set, bits 1 to 7 from the inverted
        // options.
        sor |= (byte)(~(byte)lampStateOptions << 1);
        // fadeTime is widened to uint before scaling by 1000, so a value of 3 becomes 3000 and the
        // full ushort range cannot overflow.
        return new LampStateCommand(new AddressPair(ProtocolEnums.MessageType.REQUEST, destinationAddress), sor, fadeTime * 1000u, ProtocolEnums.ShowInstructionType.StartFade, instr);
    }

    // Returns the fixture type of a given dmx fixture type
    public static ProtocolEnums.DmxFixtureType GetFixtureType(DmxFixtureTypes dmxFixtureTypes)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(dmxFixtureTypes, out bit, out fixTypes, out options);
        // Bit size and options are decoded but discarded; callers needing them use GetFixtureInfo
        // or DecodeFixtureType.
        return fixTypes;
    }

    // Returns whether a given dmx fixture type has the "frame" option
    public static bool HasExtendedOptions(DmxFixtureTypes dmxFixtureTypes)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(dmxFixtureTypes, out bit, out fixTypes, out options);
        // Bit 0 of the options is the frame flag, so this is true exactly for the variants
        // DecodeFixtureType gives the Frame option.
        return ((int)options & 1) != 0;
    }

    /// <summary>
    /// Returns a DeviceSettings data structure if given a fixture type. 
    ///</summary> 
    public static DeviceSettings GetFixtureInfo(DmxFixtureTypes type)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxOptions options;

        DecodeFixtureType(type, out bit, out fixTypes, out options);
        // Same result as ToFixtureInfo and ParseFixtureInfo.
        return new DeviceSettings(fixTypes, bit, options);
    }

    /// <summary>
    /// Returns the number of channel values of a given dmx fixture type
    /// </summary> 
    /// <param name="dmxFixtureTypes">Dmx Fixture Type </param>
    /// <returns>The number of channel values of the dmx fixture</returns>
    public static int GetChannelCount(DmxFixtureTypes dmxFixtureTypes)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(dmxFixtureTypes, out bit, out fixTypes, out options);
        // CountChannels returns raw slots, doubled for 16 bit, so halving recovers the value
        // count. Example: rgbi16bit gives 4 values, 8 slots, returned as 4.
        var size = CountChannels(fixTypes, options, bit);
        if (bit == ProtocolEnums.DmxBitSize.Bit8) return size;
        return size / 2;
    }


    /// <summary>
    /// Returns the size of a given dmx fixture if given a dmx fixture type
    /// </summary> 
    /// <param name="dmxFixtureType">Dmx Fixture Type </param>
    /// <returns>The Size of a given dmx fixture</returns>
    public static int GetRawChannelCount(DmxFixtureTypes dmxFixtureType)
    {
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(dmxFixtureType, out bit, out fixTypes, out options);
        // Unlike GetChannelCount, this keeps the doubled slot count for 16 bit variants, which
        // matches how far BuildFixtureCommand advances the offset.
        return CountChannels(fixTypes, options, bit);
    }

    /// <summary>
    /// Returns the size of a given data diagram structure of a dmx fixture channel 
    /// </summary> 
    /// <param name="dataType">DataType diagram of dmx fixture type.</param>
    /// <returns>Size of dmx fixture</returns>
    public static int GetInfoChannelCount(DeviceSettings dataType)
    {
        // Same slot count as GetRawChannelCount, taken from already decoded settings.
        return CountChannels(dataType.FixtureType, dataType.Options, dataType.BitSize);
    }


    /// <summary>
    /// Relies on another method to split a given dmx fixture type
    /// Then assigns channel offsets to every value of the fixture
    /// </summary> 
    /// <param name="dmxFixtureType">Dmx Fixture Type </param>
    /// <param name="offset">Start offset, advanced past the fixture's channels</param>
    /// <param name="lampStateOptions">Parts of the lamp state the command applies to</param>
    /// <returns>A FilterSpec describing the dmx fixture type in terms of dmx channel offsets</returns>
    public static FilterSpec BuildFixtureCommandFromType(DmxFixtureTypes dmxFixtureType, ref ushort offset, ProtocolEnums.SetLampStateOptions lampStateOptions = ProtocolEnums.SetLampStateOptions.Color | ProtocolEnums.SetLampStateOptions.Intensity | ProtocolEnums.SetLampStateOptions.Vibrancy | ProtocolEnums.SetLampStateOptions.Fade)
    {
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(dmxFixtureType, out bit, out fixTypes, out options);
        // Decodes the packed type and delegates; the caller's offset is advanced exactly as in
        // BuildFixtureCommand.
        return BuildFixtureCommand(fixTypes, bit, options, ref offset, lampStateOptions);
    }


    /// <summary>
    /// Builds a display name from the layout label, an optional frame marker and the bit size.
    /// Examples: rgb8bit gives "RGB (8 Bit)", rgbf16bit gives "RGB Freerun  (16 Bit)" with a double
    /// space.
    /// </summary>
    public static string GetFullName(DmxFixtureTypes dmxFixtureType)
    {
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(dmxFixtureType, out bit, out fixTypes, out options);
        var type = GetFixtureTypeName(fixTypes);
        // Same bit-0 frame test as HasExtendedOptions.
        if (((int)options & 1) != 0)
        {
            type += " Freerun ";
        }
        // Any size other than Bit8 is labelled 16 bit.
        if (bit == ProtocolEnums.DmxBitSize.Bit8)
        {
            type += " (8 Bit)";
        }
        else
        {
            type += " (16 Bit)";
        }
        return type;
    }

    /// <summary>
    /// Same composition as GetFullName, taking the three parts directly instead of decoding a
    /// packed type.
    /// </summary>
    public static string GetFullNameFromParts(ProtocolEnums.DmxBitSize bit, ProtocolEnums.DmxFixtureType fixtureType, ProtocolEnums.DmxOptions options)
    {
        string type = GetFixtureTypeName(fixtureType);
        if (((int)options & 1) != 0)
        {
            type += " Freerun ";
        }
        if (bit == ProtocolEnums.DmxBitSize.Bit8)
        {
            type += " (8 Bit)";
        }
        else
        {
            type += " (16 Bit)";
        }
        return type;
    }

    /// <summary>
    /// Passes twelve values positionally to the ChannelValues constructor; omitted arguments
    /// default to 0.
    /// </summary>
    public static ChannelValues CreateChannelValues(ushort value1 = 0, ushort value2 = 0, ushort value3 = 0, ushort value4 = 0, ushort value5 = 0, ushort value6 = 0, ushort value7 = 0, ushort value8 = 0, ushort value9 = 0, ushort value10 = 0, ushort value11 = 0, ushort value12 = 0)
    {
        return new ChannelValues(value1, value2, value3, value4, value5, value6, value7, value8, value9, value10, value11, value12);
    }

    /// <summary>
    /// Bundles the settings built from the three parts with a ChannelValues built by
    /// CreateChannelValues.
    /// </summary>
    public static FixtureValues CreateFixtureValues(ProtocolEnums.DmxFixtureType fixtureType, ProtocolEnums.DmxBitSize bit, ProtocolEnums.DmxOptions options, ushort value1 = 0, ushort value2 = 0, ushort value3 = 0, ushort value4 = 0, ushort value5 = 0, ushort value6 = 0, ushort value7 = 0, ushort value8 = 0, ushort value9 = 0, ushort value10 = 0, ushort value11 = 0, ushort value12 = 0)
    {
        return new FixtureValues(new DeviceSettings(fixtureType, bit, options), CreateChannelValues(value1, value2, value3, value4, value5, value6, value7, value8, value9, value10, value11, value12));
    }

    /// <summary>
    /// Instance method that simply negates Is16Bit.
    /// </summary>
    public bool IsNotWide(DmxFixtureTypes rampedDmxFixtureType)
    {
        return !Is16Bit(rampedDmxFixtureType);
    }

    public static bool Is16Bit(DmxFixtureTypes rampedDmxFixtureType)
    {
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxOptions options;
        // Unlisted enum values decode to Bit8, so they report false.
        DecodeFixtureType(rampedDmxFixtureType, out bit, out fixTypes, out options);
        if (bit == ProtocolEnums.DmxBitSize.Bit16)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Row selects a value slot, 0 to 4. Rows outside that range leave the result empty, and empty
    /// results from slot helpers also become "Unused".
    /// </summary>
    public static string GetNameAt(DmxFixtureTypes selectedDmxType, int row)
    {
        ProtocolEnums.DmxFixtureType fixTypes;
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxOptions options;
        DecodeFixtureType(selectedDmxType, out bit, out fixTypes, out options);
        var result = "";
        switch (row)
        {
            case 0:
                result = DMXChannelFirstGroupValueForFixture(fixTypes);
                break;
            case 1:
                result = DMXChannelSecondDataValueForFixture(fixTypes);
                break;
            case 2:
                result = DMXChannelThirdLowHueValueForFixture(fixTypes);
                break;
            case 3:
                result = DMXChannelFourthHighHueValueForFixture(fixTypes);
                break;
            case 4:
                result = DMXChannelFifthLuxValueForFixture(fixTypes);
                break;

        }
        // Both out-of-range rows and slots the layout does not use end up here.
        if (result == "")
        {
            result = "Unused";
        }
        return result;
    }


    // ---------------------- Send DMX ----------------------//

    /// <summary>
    /// Converts an array of channel values into a lamp state. When a lamp is given, its color configuration
    /// is requested first (up to three attempts, three seconds apart).
    /// </summary> 
    /// <param name="controller">Connection used to query the lamp</param>
    /// <param name="lampInfo">Address of the lamp, or null to use a default configuration</param>
    /// <param name="fixtureType">Dmx Fixture Type </param>
    /// <param name="data">Array of Channel Data, For setting each dmx channel within a fixture type to a value</param>
    /// <returns>The lamp state for the given channel values</returns>
    public static async Task<LampState> SendFixtureAsync(ControllerSession controller, DeviceAddress2 lampInfo, DmxFixtureTypes fixtureType, ushort[] data)
    {
        // A converter built from the lamp's reported configuration is used when a lamp is given;
        // otherwise the parameterless constructor supplies the default.
        ColorConverter converter;
        if (lampInfo != null)
        {
            ColorPrimaries sessionData = null;
            // Up to three queries. A non-OK status waits 3000 ms before the next try, including
            // after the last attempt, so a fully failing lamp costs about nine seconds before the
            // exception.
            for (int attempt = 0; attempt < 3; attempt++)
            {
                var statusQuery = controller.GetFlags(new RoutedMessage(lampInfo));
                // The query is awaited first; its Status and Configuration are read from the same
                // object only after completion.
                await statusQuery;
                if (statusQuery.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.OK)
                {
                    sessionData = statusQuery.Configuration;
                    break;
                }
                await Task.Delay(3000);
            }
            // Reached only when all three attempts returned a non-OK status.
            if (sessionData == null)
                throw new Exception("Oblania object null");
            converter = new ColorConverter(sessionData);
        }
        else
        {
            converter = new ColorConverter();
        }

        // Ramping is left at its default here, so the 8 bit scaled intensity path uses 65535.
        return CreateDMXInstructionPacket(fixtureType, data, converter);
    }

    /// <summary>
    /// Converts an array of dmx channel values into a lamp state, according to the fixture type.
    /// </summary> 
    /// <param name="type">fixture type stored within a dmx channel</param>
    /// <param name="data">array of dmx channel data</param>
    /// <param name="converter">color converter for the lamp</param>
    /// <param name="ramping">scale applied to 8 bit scaled intensity</param>
    /// <returns>The lamp state for the channel values.</returns>
    private static LampState CreateDMXInstructionPacket(DmxFixtureTypes type, ushort[] data, ColorConverter converter, ushort ramping = 65535)
    {
        // Start value; every branch of the switch below replaces it.
        var packet = new LampState();

        ProtocolEnums.DmxFixtureType fixType;
        ProtocolEnums.DmxBitSize bit;
        ProtocolEnums.DmxOptions options;
        
        DecodeFixtureType(type, out bit, out fixType, out options);

        // The data array must hold the layout's values in the order GetChannelValues produces; any
        // frame value at the end is not read. 8 bit branches cast each ushort to byte, keeping
        // only the low 8 bits.
        switch (fixType)
        {
            case ProtocolEnums.DmxFixtureType.Rgbw:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    // The RGB family goes through the session-specific converter, so results
                    // depend on the lamp configuration fetched in SendFixtureAsync.
                    packet = converter.ConvertFromBytes4((byte)data[0], (byte)data[1], (byte)data[2], (byte)data[3]);
                }
                else
                {
                    packet = converter.ConvertFromWords4(data[0], data[1], data[2], data[3]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    packet = converter.ConvertFromBytes5((byte)data[0], (byte)data[1], (byte)data[2], (byte)data[3], (byte)data[4]);
                }
                else
                {
                    packet = converter.ConvertFromWords5(data[0], data[1], data[2], data[3], data[4]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    // For 8 bit xy input, x and y are shifted up a byte without repeating the low
                    // byte, so 255 becomes 65280, while intensity below uses i << 8 | i, so 255
                    // becomes 65535.
                    var x = (byte)data[0];
                    var y = (byte)data[1];
                    var i = (byte)data[2];
                    var v = (byte)data[3];
                    packet = new LampState(
                        new AreaLevel((ushort)(x << 8), (ushort)(y << 8)),
                        new FadeSettings((ushort)(i << 8 | i)),
                        new Attenuation(ColorFactory.InvertByte(v)), null);
                }
                else
                {
                    var x = data[0];
                    var y = data[1];
                    var i = data[2];
                    var v = data[3];
                    packet = new LampState(new AreaLevel(x, y), new FadeSettings(i), new Attenuation(ColorFactory.InvertWord(v)), null);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    // The cct-based layouts are built by ColorFactory, not by the converter, so
                    // they do not depend on the lamp configuration.
                    packet = ColorFactory.CreateFromBytes3WithScale((byte)data[0], (byte)data[1], (byte)data[2], (byte)data[3]);
                }
                else
                {
                    packet = ColorFactory.CreateFromWords3WithScale(data[0], data[1], data[2], data[3]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Cctiv:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    packet = ColorFactory.CreateFromBytes2WithScale((byte)data[0], (byte)data[1], (byte)data[2]);
                }
                else
                {
                    packet = ColorFactory.CreateFromWords2WithScale(data[0], data[1], data[2]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Rgb:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    packet = converter.ConvertFromBytes3((byte)data[0], (byte)data[1], (byte)data[2]);
                }
                else
                {
                    packet = converter.ConvertFromWords3(data[0], data[1], data[2]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    packet = converter.ConvertFromBytes4WithIntensity((byte)data[0], (byte)data[1], (byte)data[2], (byte)data[3]);
                }
                else
                {
                    packet = converter.ConvertFromWords4WithIntensity(data[0], data[1], data[2], data[3]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    packet = ColorFactory.CreateFromBytes3((byte)data[0], (byte)data[1], (byte)data[2]);
                }
                else
                {
                    packet = ColorFactory.CreateFromWords3(data[0], data[1], data[2]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Scaled_I:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    var i = (byte)data[0];
                    // Repeating the byte in both halves spreads 0 to 255 across 0 to 65535; for
                    // example 0x80 becomes 0x8080, 32896.
                    var scaled = (ushort)((ushort)(i << 8) | i);
                    // The 16 bit intensity is multiplied by ramping and divided by 65535; the 16
                    // bit branch below applies no ramping.
                    scaled = (ushort)(scaled * ramping / 65535);
                    packet = new LampState(null, new FadeSettings(scaled), null, null);
                }
                else
                {
                    packet = new LampState(null, new FadeSettings(data[0]), null, null);
                }
                break;
            case ProtocolEnums.DmxFixtureType.I:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    var i = (byte)data[0];
                    // Byte repetition maps 255 to 65535 and 0 to 0 so 8 and 16 bit fixtures reach
                    // the same full range.
                    packet = new LampState(null, new FadeSettings((ushort)(i << 8 | i)), null, null);
                }
                else
                {
                    packet = new LampState(null, new FadeSettings(data[0]), null, null);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Cct:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    packet = ColorFactory.CreateFromByteUnattenuated((byte)data[0]);
                }
                else
                {
                    packet = ColorFactory.CreateFromWordUnattenuated(data[0]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    packet = ColorFactory.CreateFromBytes2((byte)data[0], (byte)data[1]);
                }
                else
                {
                    packet = ColorFactory.CreateFromWords2(data[0], data[1]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    // Cctv takes temperature and vibrancy, both passed unscaled to the two-value
                    // factory method.
                    packet = ColorFactory.CreateFromBytes2Unattenuated((byte)data[0], (byte)data[1]);
                }
                else
                {
                    packet = ColorFactory.CreateFromWords2Unattenuated(data[0], data[1]);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Iv:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    var i = (byte)data[0];
                    var v = (byte)data[1];
                    // Only intensity and attenuation are set; the color part is null, so the lamp
                    // color is not specified by this state.
                    packet = new LampState(null,
                        new FadeSettings((ushort)(i << 8 | i)),
                        new Attenuation(ColorFactory.InvertByte(v)), null);
                }
                else
                {
                    packet = new LampState(null,
                        new FadeSettings(data[0]),
                        new Attenuation(ColorFactory.InvertWord(data[1])), null);
                }
                break;
            case ProtocolEnums.DmxFixtureType.V:
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    var v = (byte)data[0];
                    // Vibrancy-only layout: color and fade parts are null, leaving just the
                    // inverted attenuation.
                    packet = new LampState(null, null,
                        new Attenuation(ColorFactory.InvertByte(v)), null);
                }
                else
                {
                    packet = new LampState(null, null,
                        new Attenuation(ColorFactory.InvertWord(data[0])), null);
                }
                break;
            case ProtocolEnums.DmxFixtureType.Master_I:
                Console.WriteLine("Master intensity not implemented");
                // Handled the same as plain intensity after the console message.
                if (bit == ProtocolEnums.DmxBitSize.Bit8)
                {
                    var i = (byte)data[0];
                    packet = new LampState(null, new FadeSettings((ushort)(i << 8 | i)), null, null);
                }
                else
                {
                    packet = new LampState(null, new FadeSettings(data[0]), null, null);
                }
                break;
            default:
                Console.WriteLine("DMXChannelsUpdate SendDMX Default, Unknown DMXType given");
                // Every part null, so the state carries no color, intensity or attenuation.
                packet = new LampState(null, null, null, null);
                break;
        }

        return packet;
    }


    public static ProtocolEnums.SetLampStateOptions GetLampStateOptions(DmxFixtureTypes type)
    {
        ProtocolEnums.DmxFixtureType fixType = GetFixtureType(type);
        // Layouts without a case keep None here, and Fade is added at the end for every layout.
        var lamp = ProtocolEnums.SetLampStateOptions.None;

        switch (fixType)
        {
            case ProtocolEnums.DmxFixtureType.Rgbw:
            case ProtocolEnums.DmxFixtureType.Rgbwi:
            case ProtocolEnums.DmxFixtureType.Xyiv:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
            case ProtocolEnums.DmxFixtureType.Cctiv:
                // Layouts carrying vibrancy set all four flags at once; the Fade added later is
                // already present.
                lamp = ProtocolEnums.SetLampStateOptions.Color | ProtocolEnums.SetLampStateOptions.Intensity | ProtocolEnums.SetLampStateOptions.Vibrancy | ProtocolEnums.SetLampStateOptions.Fade;
                break;
            case ProtocolEnums.DmxFixtureType.Rgb:
            case ProtocolEnums.DmxFixtureType.Rgbi:
            case ProtocolEnums.DmxFixtureType.CctDuvI:
                lamp |= ProtocolEnums.SetLampStateOptions.Color;
                lamp |= ProtocolEnums.SetLampStateOptions.Intensity;
                break;
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Scaled_I:
                lamp = ProtocolEnums.SetLampStateOptions.Intensity;
                break;
            case ProtocolEnums.DmxFixtureType.Cct:
                lamp = ProtocolEnums.SetLampStateOptions.Color;
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
                lamp = ProtocolEnums.SetLampStateOptions.Color;
                lamp |= ProtocolEnums.SetLampStateOptions.Intensity;
                break;
            case ProtocolEnums.DmxFixtureType.Master_I:
                lamp = ProtocolEnums.SetLampStateOptions.None;
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
                lamp = ProtocolEnums.SetLampStateOptions.Color;
                lamp |= ProtocolEnums.SetLampStateOptions.Vibrancy;
                break;
            case ProtocolEnums.DmxFixtureType.Iv:
                lamp = ProtocolEnums.SetLampStateOptions.Intensity;
                lamp |= ProtocolEnums.SetLampStateOptions.Vibrancy;
                break;
            case ProtocolEnums.DmxFixtureType.V:
                lamp = ProtocolEnums.SetLampStateOptions.Vibrancy;
                break;
        }
        // Fade is added unconditionally, so even Master_I and unlisted layouts return Fade alone
        // rather than None.
        lamp |= ProtocolEnums.SetLampStateOptions.Fade;
        return lamp;
    }

    /// <summary>
    ///  Returns a collection of integers, determined by the dmx fixture, which holds the indexes of the intensity values within the dmx channel.
    /// </summary>
    public static List<int> GetPrimaryIndexes(ProtocolEnums.DmxFixtureType type)
    {
        // Positions refer to the value order of GetChannelValues, with the frame value never
        // included. Example: Rgbwi values are R, G, B, W, I, so intensity is at 4. Layouts without
        // intensity return an empty list.
        var indexes = new List<int>();
        switch (type)
        {
            case ProtocolEnums.DmxFixtureType.CctDuvI:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                indexes.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
            case ProtocolEnums.DmxFixtureType.Cctiv:
                indexes.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Iv:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Dimmer:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbai:
                indexes.Add(4);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                indexes.Add(4);
                break;
            case ProtocolEnums.DmxFixtureType.Scaled_I:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                indexes.Add(2);
                break;
        }
        return indexes;
    }

    /// <summary>
    ///  Returns a collection of integers, determined by the dmx fixture, which holds the indexes of the vibrancy values within the dmx channel.
    /// </summary>
    public static List<int> GetSecondaryIndexes(ProtocolEnums.DmxFixtureType type)
    {
        // Vibrancy is always the last layout value, so each index here equals the layout's value
        // count minus one, for example 3 for Xyiv's X, Y, I, V.
        var indexes = new List<int>();
        switch (type)
        {
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Cctiv:
                indexes.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
                indexes.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.Iv:
                indexes.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.V:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                indexes.Add(3);
                break;
        }
        return indexes;
    }

    /// <summary>
    ///  Returns a collection of integers, determined by the dmx fixture, which holds the indexes of the color values within the dmx channel.
    /// </summary>
    public static List<int> GetTertiaryIndexes(ProtocolEnums.DmxFixtureType channeltype)
    {
        // Color positions in value order: RGB-family layouts list their colour channels, cct
        // layouts list temperature and duv, and Xyiv lists X and Y. Iv, V and unlisted layouts
        // return an empty list.
        var indexes = new List<int>();
        switch (channeltype)
        {
            case ProtocolEnums.DmxFixtureType.Cct:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.CctDuvI:
                indexes.Add(0);
                indexes.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                indexes.Add(0);
                indexes.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Cctiv:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Cctv:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Rgb:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.Rgba:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbai:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbw:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                indexes.Add(0);
                indexes.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.Iv:
                break;
            case ProtocolEnums.DmxFixtureType.V:
                break;
        }
        return indexes;
    }

    /// <summary>
    ///  Returns a collection of integers, determined by the dmx fixture, which holds the indexes for each value within the dmx channel.
    /// </summary>
    public static List<int> GetIndexesForOptions(ProtocolEnums.DmxFixtureType channeltype, bool freerun)
    {
        // Layouts with an intensity value return only that index, the plain Rgb, Rgba and Rgbw
        // layouts return all their colour indexes, Master_I returns 0 only when freerun is true,
        // and V and unlisted layouts return an empty list.
        var indexes = new List<int>();
        switch (channeltype)
        {
            case ProtocolEnums.DmxFixtureType.CctDuvI:
            case ProtocolEnums.DmxFixtureType.Cctduviv:
                indexes.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.Cct_I:
            case ProtocolEnums.DmxFixtureType.Cctiv:
                indexes.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.I:
            case ProtocolEnums.DmxFixtureType.Iv:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Master_I:
                if (freerun) indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Dimmer:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Rgb:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.Rgba:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbai:
                indexes.Add(4);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbi:
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbw:
                indexes.Add(0);
                indexes.Add(1);
                indexes.Add(2);
                indexes.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.Rgbwi:
                indexes.Add(4);
                break;
            case ProtocolEnums.DmxFixtureType.Scaled_I:
                indexes.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.Xyiv:
                indexes.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.V:
                break;
        }
        return indexes;
    }
}
