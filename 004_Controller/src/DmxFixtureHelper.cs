/*
 * Translates packed DMX fixture identifiers into a base channel layout, a bit size and an optional
 * Flood channel, then uses that split to assign addresses, flatten and parse channel values, name
 * and count channels, and build lamp command messages. Almost every public entry point calls
 * ResolveFixtureTraits first and then switches on the resulting base type, so each type's channel
 * order must stay identical across BuildLampState, GetChannelValues, ParseChannelValues, the
 * channel-name helpers and the index lists. Flood always comes last. A 16-bit channel takes two
 * address slots, but value arrays keep one entry per channel.
 */
using Oblania.Controller.Helpers;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
/// Helper methods for DMX fixture types, their channel layouts and lamp state commands
/// </summary>
public class DmxFixtureHelper
{
    /// <summary>
    /// Reads the DescriptionAttribute on the enum member through reflection and falls back to the
    /// member name when there is none. IsChannelOfType compares this text with the literal names
    /// returned by the channel-name helpers, so a description must spell such a name exactly, for
    /// example "Red" or "CCT", to ever produce a match.
    /// </summary>
    public static string GetChannelDescription(Oblania.Controller.Helpers.DMXChannelType channelType)
    {
        // GetField looks up the public static field that backs the enum member by its name.
        // channelType must therefore be a named member: a numeric value with no matching member
        // makes GetField return null, and the next call then throws.
        System.Reflection.FieldInfo fi = channelType.GetType().GetField(channelType.ToString());

        // GetCustomAttributes returns an empty array rather than null when the member carries no
        // description, so the Length test below is what selects the fallback. Inherited attributes
        // are not searched.
        System.ComponentModel.DescriptionAttribute[] attributes =
            (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(
                typeof(System.ComponentModel.DescriptionAttribute), false);

        if (attributes != null &&
            attributes.Length > 0)
            return attributes[0].Description;
        else
            return channelType.ToString();
    }


    /// <summary>
    /// Produces the short stem used by GetFixtureDisplayName and FormatFixtureName. Types without a
    /// case, scaledI among them, reach default and return null rather than a name, and callers then
    /// concatenate only their suffixes.
    /// </summary>
    public static string GetFixtureTypeName(ProtocolEnums.DmxFixtureType fixtureType)
    {
        string name = "";
        switch (fixtureType)
        {
            case (ProtocolEnums.DmxFixtureType.rgb): name = "RGB"; break;
            case (ProtocolEnums.DmxFixtureType.rgbi): name = "RGBI"; break;
            case (ProtocolEnums.DmxFixtureType.rgbw): name = "RGBW"; break;
            case (ProtocolEnums.DmxFixtureType.rgbwi): name = "RGBWI"; break;
            case (ProtocolEnums.DmxFixtureType.cctDuvI): name = "CctDuvI"; break;
            case (ProtocolEnums.DmxFixtureType.i): name = "I"; break;
            case (ProtocolEnums.DmxFixtureType.masterI): name = "Masteri"; break;
            case (ProtocolEnums.DmxFixtureType.relay): name = "Relay"; break;
            case (ProtocolEnums.DmxFixtureType.cct): name = "Cct"; break;
            case (ProtocolEnums.DmxFixtureType.cctI): name = "CctI"; break;
            case (ProtocolEnums.DmxFixtureType.rgba): name = "RGBA"; break;
            case (ProtocolEnums.DmxFixtureType.rgbai): name = "RGBAI"; break;
            case (ProtocolEnums.DmxFixtureType.xyiv): name = "XYIV"; break;
            case (ProtocolEnums.DmxFixtureType.cctDuvIV): name = "CctDuvIV"; break;
            case (ProtocolEnums.DmxFixtureType.cctIV): name = "CctIV"; break;
            case (ProtocolEnums.DmxFixtureType.cctV): name = "CctV"; break;
            case (ProtocolEnums.DmxFixtureType.iv): name = "IV"; break;
            case (ProtocolEnums.DmxFixtureType.v): name = "V"; break;
            default: return null;
        }
        return name;
    }


    /// <summary>
    /// returns a LampState for the fixtureType and its options, assigning consecutive
    /// channel addresses starting at address.  address is advanced by one (8 bit) or
    /// two (16 bit) for every channel used.
    /// </summary>
    public static LampState BuildLampState(ProtocolEnums.DmxFixtureType fixtureType,
        ProtocolEnums.DmxBitSize bitSize, ProtocolEnums.DmxOptions options, ref ushort address,
        ProtocolEnums.SetLampStateOptions lampStateOptions = ProtocolEnums.SetLampStateOptions.ApplyAll)
    {
        // ChannelValues is used here as an address map rather than a set of levels: each field the
        // layout uses receives the DMX address assigned to that channel. Fields for channels the
        // type lacks are not assigned by this method.
        ChannelValues values = new ChannelValues();
        // Example for rgbi at 16 bit starting at address 1: Red gets 1, Green 3, Blue 5, Intensity
        // 7, and address leaves the switch at 9. At 8 bit the same fixture gets 1, 2, 3, 4 and
        // leaves address at 5. The assignment order in each case must match GetChannelValues and
        // ParseChannelValues.
        switch (fixtureType)
        {
            case (ProtocolEnums.DmxFixtureType.rgb):
                values.Red = address;
                AdvanceAddress(ref address, bitSize);
                values.Green = address;
                AdvanceAddress(ref address, bitSize);
                values.Blue = address;
                AdvanceAddress(ref address, bitSize);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbi):
                values.Red = address;
                AdvanceAddress(ref address, bitSize);
                values.Green = address;
                AdvanceAddress(ref address, bitSize);
                values.Blue = address;
                AdvanceAddress(ref address, bitSize);
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbw):
                values.Red = address;
                AdvanceAddress(ref address, bitSize);
                values.Green = address;
                AdvanceAddress(ref address, bitSize);
                values.Blue = address;
                AdvanceAddress(ref address, bitSize);
                values.White = address;
                AdvanceAddress(ref address, bitSize);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbwi):
                values.Red = address;
                AdvanceAddress(ref address, bitSize);
                values.Green = address;
                AdvanceAddress(ref address, bitSize);
                values.Blue = address;
                AdvanceAddress(ref address, bitSize);
                values.White = address;
                AdvanceAddress(ref address, bitSize);
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                break;

            case (ProtocolEnums.DmxFixtureType.cctDuvI):
                values.Cct = address;
                AdvanceAddress(ref address, bitSize);
                values.Duv = address;
                AdvanceAddress(ref address, bitSize);
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                break;

            // These four types share a single Intensity channel, so relay, masterI and scaledI are
            // addressed exactly like a plain dimmer; only their meaning elsewhere differs.
            case (ProtocolEnums.DmxFixtureType.i):
            case (ProtocolEnums.DmxFixtureType.masterI):
            case (ProtocolEnums.DmxFixtureType.relay):
            case (ProtocolEnums.DmxFixtureType.scaledI):
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                break;

            case (ProtocolEnums.DmxFixtureType.cct):
                values.Cct = address;
                AdvanceAddress(ref address, bitSize);
                break;

            case (ProtocolEnums.DmxFixtureType.cctI):
                values.Cct = address;
                AdvanceAddress(ref address, bitSize);
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                break;

            case (ProtocolEnums.DmxFixtureType.rgba):
                values.Red = address;
                AdvanceAddress(ref address, bitSize);
                values.Green = address;
                AdvanceAddress(ref address, bitSize);
                values.Blue = address;
                AdvanceAddress(ref address, bitSize);
                values.Amber = address;
                AdvanceAddress(ref address, bitSize);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbai):
                values.Red = address;
                AdvanceAddress(ref address, bitSize);
                values.Green = address;
                AdvanceAddress(ref address, bitSize);
                values.Blue = address;
                AdvanceAddress(ref address, bitSize);
                values.Amber = address;
                AdvanceAddress(ref address, bitSize);
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                break;
                
            // X and Y come first, then Intensity and Vibrancy, the same order GetExpectedLampState
            // reads from values[0] to values[3].
            case (ProtocolEnums.DmxFixtureType.xyiv):
                values.X = address;
                AdvanceAddress(ref address, bitSize);
                values.Y = address;
                AdvanceAddress(ref address, bitSize);
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                values.Vibrancy = address;
                AdvanceAddress(ref address, bitSize);
                break;
            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
                values.Cct = address;
                AdvanceAddress(ref address, bitSize);
                values.Duv = address;
                AdvanceAddress(ref address, bitSize);
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                values.Vibrancy = address;
                AdvanceAddress(ref address, bitSize);
                break;
            case (ProtocolEnums.DmxFixtureType.cctIV):
                values.Cct = address;
                AdvanceAddress(ref address, bitSize);
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                values.Vibrancy = address;
                AdvanceAddress(ref address, bitSize);
                break;
            case (ProtocolEnums.DmxFixtureType.cctV):
                values.Cct = address;
                AdvanceAddress(ref address, bitSize);
                values.Vibrancy = address;
                AdvanceAddress(ref address, bitSize);
                break;
            case (ProtocolEnums.DmxFixtureType.iv):
                values.Intensity = address;
                AdvanceAddress(ref address, bitSize);
                values.Vibrancy = address;
                AdvanceAddress(ref address, bitSize);
                break;
            case (ProtocolEnums.DmxFixtureType.v):
                values.Vibrancy = address;
                AdvanceAddress(ref address, bitSize);
                break;


            // An unrecognised type returns null before any AdvanceAddress call, so the caller's
            // address is left unchanged and no flags are computed.
            default:
                return null;
        }

        // Flood is tested as a bit and placed after every other channel. Continuing the rgbi
        // 16-bit example, Flood gets address 9 and address ends at 11, which GetChannelCount
        // confirms as (4 + 1) × 2 = 10 slots from the start.
        if ((options & ProtocolEnums.DmxOptions.Flood) != 0)
        {
            values.Flood = address;
            AdvanceAddress(ref address, bitSize);
        }

        // The options byte is inverted, shifted up one bit and truncated to a byte, then bit 0 is
        // forced on. Because ~ promotes to int, an options value of 0x05 becomes ...FFFA, then
        // ...FFF4, then 0xF4, then 0xF5. Each set option bit n therefore clears flag bit n+1,
        // option bit 7 is shifted out, and an options value of zero gives 0xFF.
        byte applyFlags = (byte)(0x1 | (byte)(~((byte)lampStateOptions) << 1));

        // The result pairs a FixtureDescriptor built from the same three traits with the address
        // map and the computed flags; the third constructor argument is fixed at 0.
        LampState result = new LampState(new FixtureDescriptor(fixtureType, bitSize, options), values, 0, applyFlags);
        return result;
    }


    /// <summary>
    /// returns the FixtureDescriptor for the given DmxFixtureTypes value
    /// </summary>
    public static FixtureDescriptor DescribeFixture(DmxFixtureTypes fixtureTypes)
    {
        // For a value ResolveFixtureTraits does not recognise, it logs and these locals come back
        // as an 8-bit rgb fixture with no options, so the descriptor looks like rgb8bit.
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        return new FixtureDescriptor(dft, dbs, dopts);
    }


    /// <summary>
    /// returns the FixtureSpec for the given DmxFixtureTypes value
    /// </summary>
    public static FixtureSpec DescribeFixtureSpec(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        // FixtureSpec takes its arguments in bit size, options, type order, unlike
        // FixtureDescriptor's type, bit size, options order; keep this in mind when swapping one
        // for the other.
        return new FixtureSpec(dbs, dopts, dft);
    }


    /// <summary>
    /// returns the FixtureDescriptor for the given DmxFixtureTypes value
    /// </summary>
    public static FixtureDescriptor DescribeFixtureType(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        // Yields the same descriptor as DescribeFixture and DescribeFixtureCore, since all three
        // follow the same resolve-then-construct path.
        return new FixtureDescriptor(dft, dbs, dopts);
    }

    /// <summary>
    /// Copies the three traits of an existing descriptor into a FixtureSpec, reordering them into
    /// FixtureSpec's bit size, options, type constructor order.
    /// </summary>
    public static FixtureSpec ConvertToFixtureSpec(FixtureDescriptor descriptor)
    {
        return new FixtureSpec(descriptor.BitSize, descriptor.Options, descriptor.FixtureType);
    }


    /// <summary>
    /// Simple utility function that is a convenient way to get the three required 
    /// enum types from a single DmxFixtureTypes
    /// </summary>
    public static void ResolveFixtureTraits(DmxFixtureTypes fixtureTypes, out ProtocolEnums.DmxBitSize bitSize,
        out ProtocolEnums.DmxFixtureType fixtureType, out ProtocolEnums.DmxOptions options)
    {

        // Out parameters must be assigned on every path, and these defaults are also what an
        // unrecognised value leaves behind: 8 bit, no options, rgb.
        bitSize = ProtocolEnums.DmxBitSize.bits8;
        options = ProtocolEnums.DmxOptions.None;
        fixtureType = ProtocolEnums.DmxFixtureType.rgb;

        // Each packed value fixes exactly one bit size and one base type; the names with an f
        // before the bit size also set Flood. Example: cctIf16bit resolves to bits16, Flood and
        // cctI. options is only ever left at None or set to Flood by this switch.
        switch (fixtureTypes)
        {
            case (DmxFixtureTypes.rgb8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.rgb;
                break;
            case (DmxFixtureTypes.rgbi8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbi;
                break;
            case (DmxFixtureTypes.rgbw8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbw;
                break;
            case (DmxFixtureTypes.rgbwi8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbwi;
                break;
            case (DmxFixtureTypes.cctDuvI8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.cctDuvI;
                break;
            case (DmxFixtureTypes.cct8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.cct;
                break;
            case (DmxFixtureTypes.cctI8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.cctI;
                break;
            case (DmxFixtureTypes.I8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.i;
                break;

            case (DmxFixtureTypes.rgbf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgb;
                break;
            case (DmxFixtureTypes.rgbif8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbi;
                break;
            case (DmxFixtureTypes.rgbwf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbw;
                break;
            case (DmxFixtureTypes.rgbwif8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbwi;
                break;
            case (DmxFixtureTypes.cctDuvIf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctDuvI;
                break;
            case (DmxFixtureTypes.cctf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cct;
                break;
            case (DmxFixtureTypes.cctIf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctI;
                break;
            case (DmxFixtureTypes.If8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.i;
                break;
            case (DmxFixtureTypes.rgb16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.rgb;
                break;
            case (DmxFixtureTypes.rgbi16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbi;
                break;
            case (DmxFixtureTypes.rgbw16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbw;
                break;
            case (DmxFixtureTypes.rgbwi16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbwi;
                break;
            case (DmxFixtureTypes.cctDuvI16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.cctDuvI;
                break;
            case (DmxFixtureTypes.cct16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.cct;
                break;
            case (DmxFixtureTypes.cctI16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.cctI;
                break;
            case (DmxFixtureTypes.I16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.i;
                break;
            case (DmxFixtureTypes.rgbf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgb;
                break;
            case (DmxFixtureTypes.rgbif16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbi;
                break;
            case (DmxFixtureTypes.rgbwf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbw;
                break;
            case (DmxFixtureTypes.rgbwif16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbwi;
                break;
            case (DmxFixtureTypes.cctDuvIf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctDuvI;
                break;
            case (DmxFixtureTypes.cctf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cct;
                break;
            case (DmxFixtureTypes.cctIf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctI;
                break;
            case (DmxFixtureTypes.If16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.i;
                break;

            case (DmxFixtureTypes.xyiv8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.xyiv;
                break;
            case (DmxFixtureTypes.xyivf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.xyiv;
                break;
            case (DmxFixtureTypes.xyiv16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.xyiv;
                break;
            case (DmxFixtureTypes.xyivf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.xyiv;
                break;

            case (DmxFixtureTypes.cctduviv8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.cctDuvIV;
                break;
            case (DmxFixtureTypes.cctduvivf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctDuvIV;
                break;
            case (DmxFixtureTypes.cctduviv16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.cctDuvIV;
                break;
            case (DmxFixtureTypes.cctduvivf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctDuvIV;
                break;

            case (DmxFixtureTypes.cctiv8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.cctIV;
                break;
            case (DmxFixtureTypes.cctivf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctIV;
                break;
            case (DmxFixtureTypes.cctiv16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.cctIV;
                break;
            case (DmxFixtureTypes.cctivf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctIV;
                break;

            case (DmxFixtureTypes.cctv8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.cctV;
                break;
            case (DmxFixtureTypes.cctvf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctV;
                break;
            case (DmxFixtureTypes.cctv16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.cctV;
                break;
            case (DmxFixtureTypes.cctvf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.cctV;
                break;

            case (DmxFixtureTypes.iv8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.iv;
                break;
            case (DmxFixtureTypes.ivf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.iv;
                break;
            case (DmxFixtureTypes.iv16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.iv;
                break;
            case (DmxFixtureTypes.ivf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.iv;
                break;

            case (DmxFixtureTypes.v8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.v;
                break;
            case (DmxFixtureTypes.vf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.v;
                break;
            case (DmxFixtureTypes.v16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.v;
                break;
            case (DmxFixtureTypes.vf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.v;
                break;

            case (DmxFixtureTypes.masterI8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.masterI;
                break;
            case (DmxFixtureTypes.masterIf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.masterI;
                break;
            case (DmxFixtureTypes.masterI16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.masterI;
                break;
            case (DmxFixtureTypes.masterIf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.masterI;
                break;
            case (DmxFixtureTypes.rgba8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.rgba;
                break;
            case (DmxFixtureTypes.rgbaf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgba;
                break;
            case (DmxFixtureTypes.rgba16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.rgba;
                break;
            case (DmxFixtureTypes.rgbaf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgba;
                break;
            case (DmxFixtureTypes.rgbai8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbai;
                break;
            case (DmxFixtureTypes.rgbaif8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbai;
                break;
            case (DmxFixtureTypes.rgbai16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbai;
                break;
            case (DmxFixtureTypes.rgbaif16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.rgbai;
                break;
            case (DmxFixtureTypes.scaledI8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                fixtureType = ProtocolEnums.DmxFixtureType.scaledI;
                break;
            case (DmxFixtureTypes.scaledIf8bit):
                bitSize = ProtocolEnums.DmxBitSize.bits8;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.scaledI;
                break;
            case (DmxFixtureTypes.scaledI16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                fixtureType = ProtocolEnums.DmxFixtureType.scaledI;
                break;
            case (DmxFixtureTypes.scaledIf16bit):
                bitSize = ProtocolEnums.DmxBitSize.bits16;
                options = ProtocolEnums.DmxOptions.Flood;
                fixtureType = ProtocolEnums.DmxFixtureType.scaledI;
                break;
            // An unlisted value is only logged with its numeric code; the method still returns
            // normally with the defaults above, so the caller receives the same traits as rgb8bit.
            default: Diagnostics2.Logger.Log("This fixture type is unimplemented!!! fixtureType == " + (int)fixtureTypes, new object[0]); break;
        }
    }


    /// <summary>
    /// Counts DMX address slots: base channels, plus one for Flood, doubled at 16 bit. Example:
    /// rgbwi with Flood at 16 bit is (5 + 1) × 2 = 12 slots, matching how far BuildLampState
    /// advances the address for that fixture.
    /// </summary>
    public static int GetChannelCount(ProtocolEnums.DmxFixtureType fixtureType,
        ProtocolEnums.DmxOptions options, ProtocolEnums.DmxBitSize bitSize)
    {
        int numChannels = 0;
        switch (fixtureType)
        {
            // five-channel fixtures
            case (ProtocolEnums.DmxFixtureType.rgbwi):
            case (ProtocolEnums.DmxFixtureType.rgbai):
                numChannels = 5;
                break;

            // four-channel fixtures
            case (ProtocolEnums.DmxFixtureType.rgbi):
            case (ProtocolEnums.DmxFixtureType.rgbw):
            case (ProtocolEnums.DmxFixtureType.rgba):
            case (ProtocolEnums.DmxFixtureType.xyiv):
            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
                numChannels = 4;
                break;

            // three-channel fixtures
            case (ProtocolEnums.DmxFixtureType.rgb):
            case (ProtocolEnums.DmxFixtureType.cctDuvI):
            case (ProtocolEnums.DmxFixtureType.cctIV):
                numChannels = 3;
                break;

            //two-channel fixtures
            case (ProtocolEnums.DmxFixtureType.cctI):
            case (ProtocolEnums.DmxFixtureType.cctV):
            case (ProtocolEnums.DmxFixtureType.iv):
                numChannels = 2;
                break;

            // one channel fixtures
            case (ProtocolEnums.DmxFixtureType.i):
            case (ProtocolEnums.DmxFixtureType.cct):
            case (ProtocolEnums.DmxFixtureType.scaledI):
            case (ProtocolEnums.DmxFixtureType.masterI):
            case (ProtocolEnums.DmxFixtureType.relay):
            case (ProtocolEnums.DmxFixtureType.v):
                numChannels = 1;
                break;

            // An unlisted type returns 0 at once, so neither Flood nor the bit size adds anything
            // for it.
            default:
                return 0;
        }

        // flood adds one extra channel
        if ((options & ProtocolEnums.DmxOptions.Flood) != 0)
            numChannels++;

        if (bitSize == ProtocolEnums.DmxBitSize.bits16)
            numChannels *= 2;

        return numChannels;
    }


    /// <summary>
    /// simple utility function that helps us assemble the lamp states
    /// properly without repeated code
    /// </summary>
    private static void AdvanceAddress(ref ushort address, ProtocolEnums.DmxBitSize bitSize)
    {

        // Any bit size other than bits8 advances by two, so each 16-bit channel occupies two
        // consecutive address slots, which is why GetChannelCount doubles its count.
        if (bitSize == ProtocolEnums.DmxBitSize.bits8)
        {
            address += 1;
        }
        else
        {
            address += 2;
        }

        return;
    }




    /// <summary>
    /// given the provided DmxFixtureTypes and a ChannelValues object this
    /// method will return an array of ushorts that can be used to set the 
    /// Lamp to the proper state.  
    /// </summary>
    public static ushort[] GetChannelValues(DmxFixtureTypes fixtureTypes, ChannelValues values)
    {
        // Unlike BuildLampState, this emits one entry per logical channel whatever the bit size,
        // so a 16-bit rgbif fixture yields five ushorts, not ten; the resolved bit size is not
        // used here.
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        List<ushort> channels = new List<ushort>();
        switch (dft)
        {
            // Each case appends in the same order BuildLampState assigns addresses, so index k of
            // the returned array belongs to the k-th assigned address.
            case (ProtocolEnums.DmxFixtureType.rgb):
                channels.Add(values.Red);
                channels.Add(values.Green);
                channels.Add(values.Blue);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbi):
                channels.Add(values.Red);
                channels.Add(values.Green);
                channels.Add(values.Blue);
                channels.Add(values.Intensity);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbw):
                channels.Add(values.Red);
                channels.Add(values.Green);
                channels.Add(values.Blue);
                channels.Add(values.White);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbwi):
                channels.Add(values.Red);
                channels.Add(values.Green);
                channels.Add(values.Blue);
                channels.Add(values.White);
                channels.Add(values.Intensity);
                break;

            case (ProtocolEnums.DmxFixtureType.cctDuvI):
                channels.Add(values.Cct);
                channels.Add(values.Duv);
                channels.Add(values.Intensity);
                break;

            case (ProtocolEnums.DmxFixtureType.i):
            case (ProtocolEnums.DmxFixtureType.masterI):
            case (ProtocolEnums.DmxFixtureType.relay):
            case (ProtocolEnums.DmxFixtureType.scaledI):
                channels.Add(values.Intensity);
                break;

            case (ProtocolEnums.DmxFixtureType.cct):
                channels.Add(values.Cct);
                break;

            case (ProtocolEnums.DmxFixtureType.cctI):
                channels.Add(values.Cct);
                channels.Add(values.Intensity);
                break;

            case (ProtocolEnums.DmxFixtureType.rgba):
                channels.Add(values.Red);
                channels.Add(values.Green);
                channels.Add(values.Blue);
                channels.Add(values.Amber);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbai):
                channels.Add(values.Red);
                channels.Add(values.Green);
                channels.Add(values.Blue);
                channels.Add(values.Amber);
                channels.Add(values.Intensity);
                break;
            case (ProtocolEnums.DmxFixtureType.xyiv):
                channels.Add(values.X);
                channels.Add(values.Y);
                channels.Add(values.Intensity);
                channels.Add(values.Vibrancy);
                break;
            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
                channels.Add(values.Cct);
                channels.Add(values.Duv);
                channels.Add(values.Intensity);
                channels.Add(values.Vibrancy);
                break;
            case (ProtocolEnums.DmxFixtureType.cctIV):
                channels.Add(values.Cct);
                channels.Add(values.Intensity);
                channels.Add(values.Vibrancy);
                break;
            case (ProtocolEnums.DmxFixtureType.cctV):
                channels.Add(values.Cct);
                channels.Add(values.Vibrancy);
                break;
            case (ProtocolEnums.DmxFixtureType.iv):
                channels.Add(values.Intensity);
                channels.Add(values.Vibrancy);
                break;
            case (ProtocolEnums.DmxFixtureType.v):
                channels.Add(values.Vibrancy);
                break;
            // Types without a case return null rather than an empty array, so callers must check
            // before using the result.
            default:
                return null;
        }

        // Flood is appended last, the same position ParseChannelValues reads it back from, so the
        // two methods round-trip.
        if ((dopts & ProtocolEnums.DmxOptions.Flood) == ProtocolEnums.DmxOptions.Flood)
        {
            channels.Add(values.Flood);
        }
        return channels.ToArray();
    }

    /// <summary>
    /// Given the supplied DmxFixtureTypes, fills a ChannelValues object from the
    /// array of channel values.  With Flood the last channel becomes the flood value,
    /// otherwise floodValue is used.
    /// </summary>
    public static ChannelValues ParseChannelValues(DmxFixtureTypes fixtureTypes, ushort[] channelValues, ushort floodValue)
    {
        // Inverse of GetChannelValues. channelValues must hold at least the base channel count for
        // the type, plus one when Flood is set; a shorter array throws IndexOutOfRangeException
        // and a null array throws NullReferenceException.
        ChannelValues sls = new ChannelValues();
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        int returnedChannels;
        // Example: rgbw with channelValues {10, 20, 30, 40} sets Red 10, Green 20, Blue 30 and
        // White 40; extra trailing entries are ignored unless one is the Flood slot.
        switch (dft)
        {
            case (ProtocolEnums.DmxFixtureType.rgb):
                sls.Red = channelValues[0];
                sls.Green = channelValues[1];
                sls.Blue = channelValues[2];
                break;

            case (ProtocolEnums.DmxFixtureType.rgbi):
                sls.Red = channelValues[0];
                sls.Green = channelValues[1];
                sls.Blue = channelValues[2];
                sls.Intensity = channelValues[3];
                break;

            case (ProtocolEnums.DmxFixtureType.rgbw):
                sls.Red = channelValues[0];
                sls.Green = channelValues[1];
                sls.Blue = channelValues[2];
                sls.White = channelValues[3];
                break;

            case (ProtocolEnums.DmxFixtureType.rgbwi):
                sls.Red = channelValues[0];
                sls.Green = channelValues[1];
                sls.Blue = channelValues[2];
                sls.White = channelValues[3];
                sls.Intensity = channelValues[4];
                break;

            case (ProtocolEnums.DmxFixtureType.cctDuvI):
                sls.Cct = channelValues[0];
                sls.Duv = channelValues[1];
                sls.Intensity = channelValues[2];
                break;

            case (ProtocolEnums.DmxFixtureType.i):
            case (ProtocolEnums.DmxFixtureType.masterI):
            case (ProtocolEnums.DmxFixtureType.relay):
            case (ProtocolEnums.DmxFixtureType.scaledI):
                sls.Intensity = channelValues[0];
                break;

            case (ProtocolEnums.DmxFixtureType.cct):
                sls.Cct = channelValues[0];
                break;

            case (ProtocolEnums.DmxFixtureType.cctI):
                sls.Cct = channelValues[0];
                sls.Intensity = channelValues[1];
                break;

            case (ProtocolEnums.DmxFixtureType.rgba):
                sls.Red = channelValues[0];
                sls.Green = channelValues[1];
                sls.Blue = channelValues[2];
                sls.Amber = channelValues[3];
                break;

            case (ProtocolEnums.DmxFixtureType.rgbai):
                sls.Red = channelValues[0];
                sls.Green = channelValues[1];
                sls.Blue = channelValues[2];
                sls.Amber = channelValues[3];
                sls.Intensity = channelValues[4];
                break;

            case (ProtocolEnums.DmxFixtureType.xyiv):
                sls.X = channelValues[0];
                sls.Y = channelValues[1];
                sls.Intensity = channelValues[2];
                sls.Vibrancy = channelValues[3];
                break;

            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
                sls.Cct = channelValues[0];
                sls.Duv = channelValues[1];
                sls.Intensity = channelValues[2];
                sls.Vibrancy = channelValues[3];
                break;

            case (ProtocolEnums.DmxFixtureType.cctIV):
                sls.Cct = channelValues[0];
                sls.Intensity = channelValues[1];
                sls.Vibrancy = channelValues[2];
                break;

            case (ProtocolEnums.DmxFixtureType.cctV):
                sls.Cct = channelValues[0];
                sls.Vibrancy = channelValues[1];
                break;

            case (ProtocolEnums.DmxFixtureType.iv):
                sls.Intensity = channelValues[0];
                sls.Vibrancy = channelValues[1];
                break;

            case (ProtocolEnums.DmxFixtureType.v):
                sls.Vibrancy = channelValues[0];
                break;

            // Types without a case return null before Flood is looked at, so floodValue is
            // discarded for them.
            default:
                return null;
        }


        // This compares options for equality with Flood rather than testing the bit; since
        // ResolveFixtureTraits only produces None or Flood, the two tests agree for its results.
        if (dopts == ProtocolEnums.DmxOptions.Flood)
        {
            // GetChannelCountForFixture gives logical channels including Flood, so the last index
            // is the Flood slot. Example: rgbif8bit gives 4 + 1 = 5, so the flood value comes from
            // channelValues[4].
            returnedChannels = GetChannelCountForFixture(fixtureTypes);
            floodValue = channelValues[returnedChannels - 1];
        }

        // Without Flood the caller's floodValue is stored unchanged, so the returned object always
        // has its Flood field set.
        sls.Flood = floodValue;
        return sls;
    }


    /// <summary>
    /// Given the provided value and the provided DmxChannelType, returns true if
    /// that fixture has a channel of that type; otherwise, it returns false.
    /// </summary>
    public static bool IsChannelOfType(DmxFixtureTypes fixtureTypes, DMXChannelType channelType)
    {
        // The enum description is resolved first, so a channel is found only when that description
        // equals one of the literal names from the channel-name helpers.
        return MatchesChannelName(fixtureTypes, GetChannelDescription(channelType));
    }

    /// <summary>
    /// Given the provided value and a channel name, returns true if that fixture
    /// has a channel with that name; otherwise, it returns false.
    /// </summary>
    public static bool MatchesChannelName(DmxFixtureTypes fixtureTypes, string channelName)
    {
        // Only the base type is used; bit size and Flood are ignored, and since no name helper
        // names the Flood channel, it is never matched.
        ProtocolEnums.DmxFixtureType dft = DescribeFixture(fixtureTypes).FixtureType;

        // Five slots suffice because no base type has more than five channels (rgbwi and rgbai).
        // The comparison uses string ==, which is ordinal and case-sensitive, so "cct" does not
        // match "CCT".
        string name1 = GetFirstChannelName(dft);
        string name2 = GetSecondChannelName(dft);
        string name3 = GetThirdChannelName(dft);
        string name4 = GetFourthChannelName(dft);
        string name5 = GetFifthChannelName(dft);

        return ((name1 == channelName) || (name2 == channelName) || (name3 == channelName) ||
            (name4 == channelName) || (name5 == channelName));
    }

    /// <summary>
    /// returns the name of the first channel in the provided fixture, or the
    /// empty string if it has none
    /// </summary>
    private static string GetFirstChannelName(ProtocolEnums.DmxFixtureType fixtureType)
    {
        // The first names must agree with the first address BuildLampState assigns: Red for the
        // RGB family, CCT for every CCT layout, X for xyiv. Unlisted types keep the initial value.
        string result = "";
        switch (fixtureType)
        {
            case (ProtocolEnums.DmxFixtureType.rgb):
            case (ProtocolEnums.DmxFixtureType.rgbi):
            case (ProtocolEnums.DmxFixtureType.rgbw):
            case (ProtocolEnums.DmxFixtureType.rgbwi):
            case (ProtocolEnums.DmxFixtureType.rgba):
            case (ProtocolEnums.DmxFixtureType.rgbai):
                result = "Red";
                break;

            case (ProtocolEnums.DmxFixtureType.cctDuvI):
            case (ProtocolEnums.DmxFixtureType.cct):
            case (ProtocolEnums.DmxFixtureType.cctI):
            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
            case (ProtocolEnums.DmxFixtureType.cctIV):
            case (ProtocolEnums.DmxFixtureType.cctV):
                result = "CCT";
                break;

            // iv starts with Intensity because its layout assigns Intensity before Vibrancy.
            case (ProtocolEnums.DmxFixtureType.i):
            case (ProtocolEnums.DmxFixtureType.iv):
                result = "Intensity";
                break;
            case (ProtocolEnums.DmxFixtureType.masterI):
                result = "MasterI";
                break;
            case (ProtocolEnums.DmxFixtureType.relay):
                result = "Relay";
                break;
            case (ProtocolEnums.DmxFixtureType.xyiv):
                result = "X";
                break;
            case (ProtocolEnums.DmxFixtureType.v):
                result = "Vibrancy";
                break;
        }

        return result;
    }

    /// <summary>
    /// returns the name of the second channel in the provided fixture.  If
    /// the fixture does not have two channels, it returns the empty string.
    /// </summary>
    private static string GetSecondChannelName(ProtocolEnums.DmxFixtureType fixtureType)
    {
        // Second names follow each layout's second address: Duv for the Duv types, Intensity after
        // CCT for cctI and cctIV, Vibrancy for cctV and iv, and Y for xyiv.
        string result = "";
        switch (fixtureType)
        {
            case (ProtocolEnums.DmxFixtureType.rgb):
            case (ProtocolEnums.DmxFixtureType.rgbi):
            case (ProtocolEnums.DmxFixtureType.rgbw):
            case (ProtocolEnums.DmxFixtureType.rgbwi):
            case (ProtocolEnums.DmxFixtureType.rgba):
            case (ProtocolEnums.DmxFixtureType.rgbai):
                result = "Green";
                break;
            case (ProtocolEnums.DmxFixtureType.cctDuvI):
            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
                result = "Duv";
                break;
            case (ProtocolEnums.DmxFixtureType.cctI):
            case (ProtocolEnums.DmxFixtureType.cctIV):
                result = "Intensity";
                break;
            case (ProtocolEnums.DmxFixtureType.cctV):
            case (ProtocolEnums.DmxFixtureType.iv):
                result = "Vibrancy";
                break;
            case (ProtocolEnums.DmxFixtureType.xyiv):
                result = "Y";
                break;
        }
        return result;
    }

    /// <summary>
    /// returns the name of the third channel in the provided fixture.  If
    /// the fixture does not have three channels, it returns the empty string.
    /// </summary>
    private static string GetThirdChannelName(ProtocolEnums.DmxFixtureType fixtureType)
    {
        // cctIV's third channel is Vibrancy because its layout has no Duv, whereas cctDuvIV puts
        // Intensity third and Vibrancy fourth.
        string result = "";
        switch (fixtureType)
        {
            case (ProtocolEnums.DmxFixtureType.rgb):
            case (ProtocolEnums.DmxFixtureType.rgbi):
            case (ProtocolEnums.DmxFixtureType.rgbw):
            case (ProtocolEnums.DmxFixtureType.rgbwi):
            case (ProtocolEnums.DmxFixtureType.rgba):
            case (ProtocolEnums.DmxFixtureType.rgbai):
                result = "Blue";
                break;
            case (ProtocolEnums.DmxFixtureType.cctDuvI):
            case (ProtocolEnums.DmxFixtureType.xyiv):
            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
                result = "Intensity";
                break;
            case (ProtocolEnums.DmxFixtureType.cctIV):
                result = "Vibrancy";
                break;
        }

        return result;
    }

    /// <summary>
    /// returns the name of the fourth channel in the provided fixture.  If
    /// the fixture does not have four channels, it returns the empty string.
    /// </summary>
    private static string GetFourthChannelName(ProtocolEnums.DmxFixtureType fixtureType)
    {
        // The fourth name separates the four- and five-channel families: trailing Intensity for
        // rgbi, White or Amber for the extended RGB types, Vibrancy for xyiv and cctDuvIV.
        string result = "";
        switch (fixtureType)
        {
            case (ProtocolEnums.DmxFixtureType.rgbi):
                result = "Intensity";
                break;
            case (ProtocolEnums.DmxFixtureType.rgbw):
            case (ProtocolEnums.DmxFixtureType.rgbwi):
                result = "White";
                break;
            case (ProtocolEnums.DmxFixtureType.rgba):
            case (ProtocolEnums.DmxFixtureType.rgbai):
                result = "Amber";
                break;
            case (ProtocolEnums.DmxFixtureType.xyiv):
            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
                result = "Vibrancy";
                break;
        }

        return result;
    }

    /// <summary>
    /// returns the name of the fifth channel in the provided fixture.  If
    /// the fixture does not have five channels, it returns the empty string.
    /// </summary>
    private static string GetFifthChannelName(ProtocolEnums.DmxFixtureType fixtureType)
    {
        // Only the two five-channel types have a fifth name, and both end with Intensity.
        string result = "";
        switch (fixtureType)
        {
            case (ProtocolEnums.DmxFixtureType.rgbwi):
            case (ProtocolEnums.DmxFixtureType.rgbai):
                result = "Intensity";
                break;
        }

        return result;
    }

    /// <summary>
    /// Fixed exclusion set for GetUnscaledFixtureTypes; besides the four scaledI variants at both
    /// bit sizes with and without Flood, it contains playcontent.
    /// </summary>
    private static List<DmxFixtureTypes> GetScaledFixtureTypes()
    {
        List<DmxFixtureTypes> result = new List<DmxFixtureTypes>();
        result.Add(DmxFixtureTypes.playcontent);
        result.Add(DmxFixtureTypes.scaledI8bit);
        result.Add(DmxFixtureTypes.scaledI16bit);
        result.Add(DmxFixtureTypes.scaledIf8bit);
        result.Add(DmxFixtureTypes.scaledIf16bit);
        return result;
    }

    /// <summary>
    /// Superset of the scaled list that adds the eight rgba and rgbai variants; GetNonRgbaTypes
    /// removes every member of this list.
    /// </summary>
    private static List<DmxFixtureTypes> GetRgbaAndScaledFixtureTypes()
    {
        List<DmxFixtureTypes> result = new List<DmxFixtureTypes>();
        result.Add(DmxFixtureTypes.rgba8bit);
        result.Add(DmxFixtureTypes.rgbaf8bit);
        result.Add(DmxFixtureTypes.rgba16bit);
        result.Add(DmxFixtureTypes.rgbaf16bit);
        result.Add(DmxFixtureTypes.rgbai8bit);
        result.Add(DmxFixtureTypes.rgbaif8bit);
        result.Add(DmxFixtureTypes.rgbai16bit);
        result.Add(DmxFixtureTypes.rgbaif16bit);
        result.Add(DmxFixtureTypes.scaledI8bit);
        result.Add(DmxFixtureTypes.scaledI16bit);
        result.Add(DmxFixtureTypes.scaledIf8bit);
        result.Add(DmxFixtureTypes.scaledIf16bit);
        result.Add(DmxFixtureTypes.playcontent);
        return result;
    }

    /// <summary>
    /// Decides from the base type alone, so Flood and bit size make no difference. cct, cctV, v and
    /// relay have no case and report false. An identifier ResolveFixtureTraits does not recognise
    /// resolves to rgb and therefore reports true.
    /// </summary>
    public static bool SupportsDimming(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxFixtureType dft = GetFixtureType(fixtureTypes);
        switch (dft)
        {
            case ProtocolEnums.DmxFixtureType.rgb:
            case ProtocolEnums.DmxFixtureType.rgbi:
            case ProtocolEnums.DmxFixtureType.rgbw:
            case ProtocolEnums.DmxFixtureType.rgbwi:
            case ProtocolEnums.DmxFixtureType.cctDuvI:
            case ProtocolEnums.DmxFixtureType.i:
            case ProtocolEnums.DmxFixtureType.cctI:
            case ProtocolEnums.DmxFixtureType.scaledI:
            case ProtocolEnums.DmxFixtureType.masterI:
            case ProtocolEnums.DmxFixtureType.rgba:
            case ProtocolEnums.DmxFixtureType.rgbai:
            case ProtocolEnums.DmxFixtureType.xyiv:
            case ProtocolEnums.DmxFixtureType.cctDuvIV:
            case ProtocolEnums.DmxFixtureType.cctIV:
            case ProtocolEnums.DmxFixtureType.iv:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Enumerates every declared member, then Except removes the scaled set. Except is a set
    /// operation, so members sharing a numeric value appear once in the result.
    /// </summary>
    public static List<DmxFixtureTypes> GetUnscaledFixtureTypes()
    {
        return Enum.GetValues(typeof(DmxFixtureTypes)).Cast<DmxFixtureTypes>().ToList()
            .Except(GetScaledFixtureTypes()).ToList();
    }

    /// <summary>
    /// Same enumeration as GetUnscaledFixtureTypes, but with the larger rgba-plus-scaled exclusion
    /// set.
    /// </summary>
    public static List<DmxFixtureTypes> GetNonRgbaTypes()
    {
        return Enum.GetValues(typeof(DmxFixtureTypes)).Cast<DmxFixtureTypes>().ToList()
            .Except(GetRgbaAndScaledFixtureTypes()).ToList();
    }

    public static List<DmxFixtureTypes> GetIntensityFixtureTypes()
    {
        List<DmxFixtureTypes> result = new List<DmxFixtureTypes>();
        result.Add(DmxFixtureTypes.I16bit);
        result.Add(DmxFixtureTypes.I8bit);
        result.Add(DmxFixtureTypes.If16bit);
        result.Add(DmxFixtureTypes.If8bit);
        return result;
    }


    /// <summary>
    /// Wraps the lamp state in one SetLampState show instruction addressed to the lamp interface of
    /// deviceId within zoneId; the count of 1 passed to LampShowMessage matches the one-element
    /// instruction array.
    /// </summary>
    public static LampShowMessage BuildLampShowMessage(ushort zoneId, ushort deviceId, LampState lampState)
    {
        ShowInstruction2 sin = new ShowInstruction2(ProtocolEnums.ShowInstructionType.SetLampState, lampState);
        // The first and last endpoint arguments are fixed at zero for every message built here.
        DeviceRecord ih = new DeviceEndpoint((ushort)0, zoneId, ProtocolEnums.InterfaceType.Lamp, deviceId, 0);
        ContentHeader mh = new ContentHeader(ProtocolEnums.MessageType.Command, ih);
        return new LampShowMessage(mh, 1, new ShowInstruction2[] { sin });
    }


    /// <summary>
    /// Builds a timed transition command from startState to endState. Only startState's descriptor
    /// is passed to ColorTransition, so endState's values are read with the start's fixture layout.
    /// </summary>
    public static SetLampStateMessage BuildSetLampStateMessage(ushort zoneId, ushort deviceId, LampState startState,
        LampState endState, ushort durationSeconds, ProtocolEnums.SetLampStateOptions lampStateOptions)
    {
        ColorTransition msc = new ColorTransition(startState.Descriptor, startState.Values, endState.Values);

        DeviceRecord mh = new DeviceEndpoint((ushort)0, zoneId, ProtocolEnums.InterfaceType.Lamp, deviceId, (ushort)0);

        // Same flag encoding as BuildLampState: options inverted and shifted up one bit, with bit
        // 0 forced on.
        byte applyFlags = (byte)(0x1 | (byte)(~((byte)lampStateOptions) << 1));

        // durationSeconds is widened to uint before the multiply by 1000u, so the millisecond
        // value cannot wrap a ushort: the largest input, 65535 seconds, gives 65,535,000 ms, well
        // inside uint.
        return new SetLampStateMessage(new ContentHeader(ProtocolEnums.MessageType.Command, mh), applyFlags, durationSeconds * 1000u,
            ProtocolEnums.ShowInstructionType.MixStart, msc);

    }




    /// <summary>
    /// Returns the DmxFixtureType for the provided DmxFixtureTypes
    /// </summary>
    public static ProtocolEnums.DmxFixtureType GetFixtureType(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        return dft;
    }

    /// <summary>
    /// Reports the Flood bit. The channel that Flood appends has no name in the channel-name
    /// helpers, so GetChannelLabel labels it "Fade".
    /// </summary>
    public static bool HasFadeOption(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        return ((dopts & ProtocolEnums.DmxOptions.Flood) != 0);
    }


    /// <summary>
    /// returns the FixtureDescriptor for the given DmxFixtureTypes value
    /// </summary>
    public static FixtureDescriptor DescribeFixtureCore(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);
        return new FixtureDescriptor(dft, dbs, dopts);
    }




    /// <summary>
    /// Returns logical channels rather than address slots by undoing GetChannelCount's 16-bit
    /// doubling. Example: cctIf16bit gives (2 + 1) × 2 = 6 slots, halved back to 3.
    /// ParseChannelValues relies on this count to locate the Flood index.
    /// </summary>
    public static int GetChannelCountForFixture(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        int result = GetChannelCount(dft, dopts, dbs);

        if (dbs == ProtocolEnums.DmxBitSize.bits8)
        {
            return result;
        }
        else
        {
            return (result / 2);
        }
    }


    /// <summary>
    /// Address-slot count including the 16-bit doubling, for example 6 for rgb16bit and 4 for
    /// rgbf8bit.
    /// </summary>
    public static int GetRawChannelCount(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);
        return GetChannelCount(dft, dopts, dbs);
    }

    /// <summary>
    /// Slot count for an already resolved descriptor, following the same Flood and doubling rules
    /// as GetChannelCount.
    /// </summary>
    public static int GetDescriptorChannelCount(FixtureDescriptor descriptor)
    {
        return GetChannelCount(descriptor.FixtureType, descriptor.Options, descriptor.BitSize);
    }


    /// <summary>
    /// Resolves the packed identifier and delegates; address is advanced exactly as in
    /// BuildLampState, so consecutive calls with the same variable lay fixtures out back to back.
    /// </summary>
    public static LampState BuildLampStateFromTypes(DmxFixtureTypes fixtureTypes, ref ushort address,
        ProtocolEnums.SetLampStateOptions lampStateOptions = ProtocolEnums.SetLampStateOptions.ApplyAll)
    {
        /* default vals are bitsize == 0 (i.e. 8bit) and
         * DmxFixtureType == RGB */
        ProtocolEnums.DmxFixtureType dft;
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxOptions dopts;

        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        return BuildLampState(dft, dbs, dopts, ref address, lampStateOptions);
    }

    /// <summary>
    /// Joins the type stem, an optional F and a bit-size suffix: rgbwif16bit becomes "RGBWIF-16BIT"
    /// and masterI8bit becomes "Masteri-8BIT".
    /// </summary>
    public static string GetFixtureDisplayName(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxFixtureType dft;
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxOptions dopts;

        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        // A null stem is treated as empty by C# string concatenation, so for a type without a name
        // the result reduces to its suffixes, such as "F-8BIT".
        string result = GetFixtureTypeName(dft);

        if ((dopts & ProtocolEnums.DmxOptions.Flood) != 0)
        {
            result = result + "F";
        }

        if (dbs == ProtocolEnums.DmxBitSize.bits8)
        {
            result += "-8BIT";
        }
        else
        {
            result += "-16BIT";
        }

        return result;
    }

    /// <summary>
    /// Same formatting as GetFixtureDisplayName but from traits already split apart; any bit size
    /// other than bits8 is labelled -16BIT.
    /// </summary>
    public static string FormatFixtureName(ProtocolEnums.DmxBitSize bitSize, ProtocolEnums.DmxFixtureType fixtureType, ProtocolEnums.DmxOptions options)
    {
        string result = GetFixtureTypeName(fixtureType);

        if ((options & ProtocolEnums.DmxOptions.Flood) != 0)
        {
            result = result + "F";
        }

        if (bitSize == ProtocolEnums.DmxBitSize.bits8)
        {
            result += "-8BIT";
        }
        else
        {
            result += "-16BIT";
        }

        return result;
    }



    /// <summary>
    /// Passes the twelve values positionally to the ChannelValues constructor; any omitted argument
    /// defaults to zero.
    /// </summary>
    public static ChannelValues CreateChannelValues(ushort v1 = 0, ushort v2 = 0, ushort v3 = 0,
        ushort v4 = 0, ushort v5 = 0, ushort v6 = 0, ushort v7 = 0,
        ushort v8 = 0, ushort v9 = 0, ushort v10 = 0, ushort v11 = 0,
        ushort v12 = 0)
    {
        return new ChannelValues(v1, v2, v3, v4, v5,
            v6, v7, v8, v9, v10,
            v11, v12);
    }


    /// <summary>
    /// Combines a descriptor built from the three traits with twelve positional channel values from
    /// CreateChannelValues.
    /// </summary>
    public static FixtureState CreateFixtureState(ProtocolEnums.DmxFixtureType fixtureType, ProtocolEnums.DmxBitSize bitSize, ProtocolEnums.DmxOptions options, ushort v1 = 0, ushort v2 = 0,
        ushort v3 = 0, ushort v4 = 0, ushort v5 = 0, ushort v6 = 0, ushort v7 = 0,
        ushort v8 = 0, ushort v9 = 0, ushort v10 = 0, ushort v11 = 0, ushort v12 = 0)
    {
        return new FixtureState(new FixtureDescriptor(fixtureType, bitSize, options), CreateChannelValues(v1, v2, v3, v4, v5, v6, v7,
             v8, v9, v10, v11, v12));
    }

    /// <summary>
    /// The negation of Is16BitFixture, so an identifier ResolveFixtureTraits does not recognise,
    /// which resolves to 8 bit, reports true.
    /// </summary>
    public bool IsEightBitFixture(DmxFixtureTypes fixtureTypes)
    {
        return !Is16BitFixture(fixtureTypes);
    }

    /// <summary>
    /// Only the resolved bit size is consulted; type and options are discarded.
    /// </summary>
    public static bool Is16BitFixture(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxFixtureType dft;
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxOptions dopts;

        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        if (dbs == ProtocolEnums.DmxBitSize.bits16)
        {
            return true;
        }
        else
            return false;
    }




    /// <summary>
    /// returns the name of the given channel of the fixture, or "Fade" if the
    /// fixture has no such channel
    /// </summary>
    public static string GetChannelLabel(DmxFixtureTypes fixtureTypes, int channelIndex)
    {
        ProtocolEnums.DmxFixtureType dft;
        ProtocolEnums.DmxBitSize dbs; ProtocolEnums.DmxOptions dopts;
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        string result = "";
        // Example: rgbf8bit at index 3 reaches GetFourthChannelName(rgb), which has no case for
        // rgb, so the label becomes "Fade", which is exactly the Flood slot. An index of 5 or
        // more, or a negative one, hits default and also becomes "Fade".
        switch (channelIndex)
        {
            case 0:
                result = GetFirstChannelName(dft);
                break;

            case 1:
                result = GetSecondChannelName(dft);
                break;

            case 2:
                result = GetThirdChannelName(dft);
                break;

            case 3:
                result = GetFourthChannelName(dft);
                break;

            case 4:
                result = GetFifthChannelName(dft);
                break;

            default:

                break;
        }

        if (result == "")
        {
            result = "Fade";
        }

        return result;
    }



    /// <summary>
    /// computes the lamp state expected from the given channel values.  When an
    /// address is given, the tristimulus data is queried from the device first
    /// (up to three attempts, three seconds apart).
    /// </summary>
    static async public Task<DeviceEndpoint2> GetExpectedLampStateAsync(OblaniaClient client,
        DeviceAddress address, DmxFixtureTypes fixtureTypes,
        ushort[] values)
    {

        // Without an address a default converter is built and no device is contacted.
        TristimulusConverter converter = null;

        if (address != null)
        {
            TristimulusData retval = null;
            // Up to three attempts. A failed attempt waits three seconds before continuing,
            // including after the last attempt, so an unreachable device adds about nine seconds
            // of delay before the exception.
            for (int i = 0; i < 3; i++)
            {
                SettingsResponseHandler2 handler = client.GetControllerLimits(new ClientDeviceWrapper(address));
                // The handler itself is awaited; its Status and Settings are read only after it
                // completes.
                await handler;
                if (handler.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success)
                {
                    retval = handler.Settings;
                    break;
                }
                else
                {
                    await Task.Delay(3 * 1000);
                }
            }


            // retval is set only on a Success status, so null here means all three attempts
            // failed.
            if (retval == null)
                throw new Exception("Tristimulus query failed!");


            converter = new TristimulusConverter(retval);
        }
        else
            converter = new TristimulusConverter();


        // 0xFFFF is passed as maxIntensity and only the scaledI branch reads it. The converter is
        // consulted only by the rgb, rgbi, rgbw and rgbwi branches; other types build their result
        // without it.
        var result = GetExpectedLampState(fixtureTypes, values, converter, 0xFFFF);



        return result;

    }



    static private DeviceEndpoint2 GetExpectedLampState(DmxFixtureTypes fixtureTypes, ushort[] values,
        TristimulusConverter converter, ushort maxIntensity = 0xFFFF)
    {


        DeviceEndpoint2 lampState = new DeviceEndpoint2();

        ProtocolEnums.DmxFixtureType dft; ProtocolEnums.DmxBitSize dbs; 
        ProtocolEnums.DmxOptions dopts;
        // values holds one entry per logical channel in GetChannelValues order. The 8-bit branches
        // cast each entry to byte, keeping only the low eight bits, so 0x1234 becomes 0x34.
        ResolveFixtureTraits(fixtureTypes, out dbs, out dft, out dopts);

        switch (dft)
        {
            // The RGB-family branches go through the converter, which is device-derived or default
            // depending on whether the async caller had an address.
            case (ProtocolEnums.DmxFixtureType.rgbw):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                    lampState
                        = converter.FromRgbw8((byte)values[0], (byte)values[1], (byte)values[2],
                    (byte)values[3]);
                else
                    lampState
                        = converter.FromRgbw16(values[0], values[1], values[2], values[3]);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbwi):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                    lampState
                        = converter.FromRgbwi8((byte)values[0], (byte)values[1], (byte)values[2],
                    (byte)values[3], (byte)values[4]);
                else
                    lampState
                        = converter.FromRgbwi16(values[0], values[1], values[2],
                    values[3], values[4]);
                break;

            case (ProtocolEnums.DmxFixtureType.xyiv):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    byte xy8 = (byte)values[0];
                    byte yy8 = (byte)values[1];
                    byte iy8 = (byte)values[2];
                    byte vy8 = (byte)values[3];
                    // X and Y are widened by shifting into the high byte only, so 0xFF becomes
                    // 0xFF00, whereas intensity copies the byte into both halves so 0xFF becomes
                    // 0xFFFF and full scale stays full scale.
                    var x16 = (ushort)(xy8 << 8);
                    var y16 = (ushort)(yy8 << 8);
                    var i16 = (ushort)((iy8 << 8) | iy8);

                    lampState = new DeviceEndpoint2(
                    new CacheType(x16, y16),
                    new RouteOptions(i16), new RuleAction(
                        LampStateFactory.VibrancyFrom8(vy8)), null);
                }
                else
                {
                    // At 16 bit the four values pass through unchanged in X, Y, Intensity,
                    // Vibrancy order.
                    var x16 = values[0];
                    var y16 = values[1];
                    var i16 = values[2];
                    var v16 = values[3];
                    lampState = new DeviceEndpoint2(
                    new CacheType(x16, y16),
                    new RouteOptions(i16), new RuleAction(
                        LampStateFactory.VibrancyFrom16(v16)), null);
                }
                break;

            // The CCT-based branches delegate to LampStateFactory and do not use the converter.
            case (ProtocolEnums.DmxFixtureType.cctDuvIV):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    lampState = LampStateFactory.FromCctDuvIV8((byte)values[0], (byte)values[1], (byte)values[2], (byte)values[3]);
                }
                else
                {
                    lampState = LampStateFactory.FromCctDuvIV16(values[0], values[1], values[2], values[3]);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.cctIV):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    lampState = LampStateFactory.FromCctIV8((byte)values[0], (byte)values[1], (byte)values[2]);
                }
                else
                {
                    lampState = LampStateFactory.FromCctIV16(values[0], values[1], values[2]);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.rgb):

                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                    lampState
                        = converter.FromRgb8((byte)values[0], (byte)values[1], (byte)values[2]);
                else
                    lampState
                        = converter.FromRgb16(values[0], values[1], values[2]);
                break;

            case (ProtocolEnums.DmxFixtureType.rgbi):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                    lampState
                        = converter.FromRgbi8((byte)values[0], (byte)values[1], (byte)values[2],
                    (byte)values[3]);
                else
                    lampState
                        = converter.FromRgbi16(values[0], values[1], values[2],
                    values[3]);
                break;

            case (ProtocolEnums.DmxFixtureType.cctDuvI):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    lampState = LampStateFactory.FromCctDuvI8((byte)values[0], (byte)values[1], (byte)values[2]);
                }
                else
                {
                    lampState = LampStateFactory.FromCctDuvI16(values[0], values[1], values[2]);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.scaledI):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    byte i8 = (byte)values[0];
                    // The byte is copied into both halves, so 0x80 becomes 0x8080; the product
                    // with maxIntensity is computed in int arithmetic and then divided by 65535
                    // before being cast back to ushort.
                    var i16 = (ushort)((ushort)(i8 << 8) | i8);
                    i16 = (ushort)(i16 * maxIntensity / 65535);
                    lampState = new DeviceEndpoint2(null,
                    new RouteOptions(i16), null, null);
                }
                else
                {
                    // At 16 bit the intensity is stored as given, with no maxIntensity step.
                    lampState = new DeviceEndpoint2(null,
                    new RouteOptions(values[0]), null, null);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.i):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    byte i8 = (byte)values[0];
                    // Same byte copying as scaledI but with no further step: 0x00 stays 0 and 0xFF
                    // becomes 0xFFFF.
                    var i16 = (ushort)((i8 << 8) | i8);
                    lampState = new DeviceEndpoint2(null,
                    new RouteOptions(i16), null, null);
                }
                else
                {
                    lampState = new DeviceEndpoint2(null,
                    new RouteOptions(values[0]), null, null);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.cct):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    lampState = LampStateFactory.FromCct8((byte)values[0]);
                }
                else
                {
                    lampState = LampStateFactory.FromCct16(values[0]);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.cctI):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    lampState = LampStateFactory.FromCctI8((byte)values[0], (byte)values[1]);
                }
                else
                {
                    lampState = LampStateFactory.FromCctI16(values[0], values[1]);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.cctV):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    lampState = LampStateFactory.FromCctV8((byte)values[0], (byte)values[1]);
                }
                else
                {
                    lampState = LampStateFactory.FromCctV16(values[0], values[1]);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.iv):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    byte i8 = (byte)values[0];
                    byte v8 = (byte)values[1];
                    // Intensity is widened by byte copying while vibrancy goes through
                    // LampStateFactory's own conversion.
                    var i16 = (ushort)((i8 << 8) | i8);
                    lampState = new DeviceEndpoint2(null,
                    new RouteOptions(i16), new RuleAction(
                        LampStateFactory.VibrancyFrom8(v8)), null);
                }
                else
                {
                    lampState = new DeviceEndpoint2(null,
                    new RouteOptions(values[0]), new RuleAction(
                        LampStateFactory.VibrancyFrom16(values[1])), null);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.v):
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    byte v8 = (byte)values[0];
                    lampState = new DeviceEndpoint2(null, null, new RuleAction(
                        LampStateFactory.VibrancyFrom8(v8)), null);
                }
                else
                {
                    lampState = new DeviceEndpoint2(null, null, new RuleAction(
                        LampStateFactory.VibrancyFrom16(values[0])), null);
                }
                break;

            case (ProtocolEnums.DmxFixtureType.masterI):
                // Writes a console note and then stores the master level in the same intensity
                // slot a plain i fixture uses.
                System.Console
                    .WriteLine(
                    "getExpectedVLSHelper: storing masterI inside of the Brightness field of the VisualLampState!");
                if (dbs == ProtocolEnums.DmxBitSize.bits8)
                {
                    byte i8 = (byte)values[0];
                    var i16 = (ushort)((i8 << 8) | i8);
                    lampState = new DeviceEndpoint2(null,
                    new RouteOptions(i16), null, null);
                }
                else
                {
                    lampState = new DeviceEndpoint2(null,
                    new RouteOptions(values[0]), null, null);
                }
                break;

            default:
                // Unrecognised types, and relay, rgba and rgbai, which have no case here, get a
                // result with all four parts null after a console message.
                System.Console
                    .WriteLine(
                    "getExpectedVLSHelper: unknown fixtureType!!!");
                lampState = new DeviceEndpoint2(null, null, null, null);
                break;
        }

        return lampState;

    }

    public static ProtocolEnums.SetLampStateOptions GetSetLampStateOptions(DmxFixtureTypes fixtureTypes)
    {
        ProtocolEnums.DmxFixtureType dft = GetFixtureType(fixtureTypes);

        // Starts from zero, so types without a case, namely relay, rgba and rgbai, end with only
        // ApplyFlood.
        ProtocolEnums.SetLampStateOptions sso = 0;

        switch (dft)
        {
            // Types with a White, Vibrancy or X/Y channel take ApplyAll.
            case ProtocolEnums.DmxFixtureType.rgbw:
            case ProtocolEnums.DmxFixtureType.rgbwi:
            case ProtocolEnums.DmxFixtureType.xyiv:
            case ProtocolEnums.DmxFixtureType.cctDuvIV:
            case ProtocolEnums.DmxFixtureType.cctIV:
                sso = ProtocolEnums.SetLampStateOptions.ApplyAll;
                break;

            case ProtocolEnums.DmxFixtureType.rgb:
            case ProtocolEnums.DmxFixtureType.rgbi:
            case ProtocolEnums.DmxFixtureType.cctDuvI:
                sso |= ProtocolEnums.SetLampStateOptions.ApplyFirstInputChannel;
                sso |= ProtocolEnums.SetLampStateOptions.ApplySecondInputChannel;
                break;

            // i and scaledI take only the second input channel, cct only the first and v only the
            // third; combined layouts OR their flags together, so cctV ends as First | Third
            // before Flood is added.
            case ProtocolEnums.DmxFixtureType.i:
            case ProtocolEnums.DmxFixtureType.scaledI:
                sso = ProtocolEnums.SetLampStateOptions.ApplySecondInputChannel;
                break;

            case ProtocolEnums.DmxFixtureType.cct:
                sso = ProtocolEnums.SetLampStateOptions.ApplyFirstInputChannel;
                break;

            case ProtocolEnums.DmxFixtureType.cctI:
                sso = ProtocolEnums.SetLampStateOptions.ApplyFirstInputChannel;
                sso |= ProtocolEnums.SetLampStateOptions.ApplySecondInputChannel;
                break;

            case ProtocolEnums.DmxFixtureType.masterI:
                sso = 0;
                break;

            case ProtocolEnums.DmxFixtureType.cctV:
                sso = ProtocolEnums.SetLampStateOptions.ApplyFirstInputChannel;
                sso |= ProtocolEnums.SetLampStateOptions.ApplyThirdInputChannel;
                break;

            case ProtocolEnums.DmxFixtureType.iv:
                sso = ProtocolEnums.SetLampStateOptions.ApplySecondInputChannel;
                sso |= ProtocolEnums.SetLampStateOptions.ApplyThirdInputChannel;
                break;

            case ProtocolEnums.DmxFixtureType.v:
                sso = ProtocolEnums.SetLampStateOptions.ApplyThirdInputChannel;
                break;
        }

        // ApplyFlood is added for every type, whether or not the identifier carries a Flood
        // channel.
        sso |= ProtocolEnums.SetLampStateOptions.ApplyFlood;

        return sso;
    }

    /// <summary>
    /// Returns the zero-based position of the Intensity channel in each layout, e.g. 3 for rgbi and
    /// 2 for cctDuvI; i, iv, relay and scaledI use 0. rgb and v have explicit empty cases, and
    /// unlisted types such as cct, rgbw, rgba and masterI also give an empty list.
    /// </summary>
    public static System.Collections.Generic.List<int> GetPrimaryChannelIndices(ProtocolEnums.DmxFixtureType fixtureType)
    {
        System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();

        switch (fixtureType)
        {
            case ProtocolEnums.DmxFixtureType.cctDuvI:
            case ProtocolEnums.DmxFixtureType.cctDuvIV:
                result.Add(2);
                break;

            case ProtocolEnums.DmxFixtureType.cctI:
            case ProtocolEnums.DmxFixtureType.cctIV:
                result.Add(1);
                break;

            case ProtocolEnums.DmxFixtureType.i:
            case ProtocolEnums.DmxFixtureType.iv:
                result.Add(0);
                break;

            case ProtocolEnums.DmxFixtureType.relay:
                result.Add(0);
                break;

            case ProtocolEnums.DmxFixtureType.rgbai:
                result.Add(4);
                break;

            case ProtocolEnums.DmxFixtureType.rgbi:
                result.Add(3);
                break;

            case ProtocolEnums.DmxFixtureType.rgbwi:
                result.Add(4);
                break;

            case ProtocolEnums.DmxFixtureType.scaledI:
                result.Add(0);
                break;

            case ProtocolEnums.DmxFixtureType.xyiv:
                result.Add(2);
                break;

            case ProtocolEnums.DmxFixtureType.rgb:
                break;

            case ProtocolEnums.DmxFixtureType.v:
                break;
        }

        return result;
    }

    /// <summary>
    /// given the provided dmxFixtureType, returns the 0-based index of its
    /// vibrancy channel, or an empty list if it has none
    /// </summary>
    public static System.Collections.Generic.List<int> GetVibrancyChannelIndices(ProtocolEnums.DmxFixtureType fixtureType)
    {
        // Positions agree with BuildLampState's order: cctDuvIV and xyiv put Vibrancy at 3, cctIV
        // at 2, cctV and iv at 1, v at 0.
        System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();

        switch (fixtureType)
        {
            case ProtocolEnums.DmxFixtureType.cctDuvIV:
                result.Add(3);
                break;

            case ProtocolEnums.DmxFixtureType.cctIV:
                result.Add(2);
                break;

            case ProtocolEnums.DmxFixtureType.cctV:
                result.Add(1);
                break;

            case ProtocolEnums.DmxFixtureType.iv:
                result.Add(1);
                break;

            case ProtocolEnums.DmxFixtureType.v:
                result.Add(0);
                break;

            case ProtocolEnums.DmxFixtureType.xyiv:
                result.Add(3);
                break;

            // fixtures without a vibrancy channel
            case ProtocolEnums.DmxFixtureType.rgb:
            case ProtocolEnums.DmxFixtureType.rgbi:
            case ProtocolEnums.DmxFixtureType.rgbw:
            case ProtocolEnums.DmxFixtureType.rgbwi:
            case ProtocolEnums.DmxFixtureType.cctDuvI:
            case ProtocolEnums.DmxFixtureType.i:
            case ProtocolEnums.DmxFixtureType.cct:
            case ProtocolEnums.DmxFixtureType.cctI:
            case ProtocolEnums.DmxFixtureType.scaledI:
            case ProtocolEnums.DmxFixtureType.masterI:
            case ProtocolEnums.DmxFixtureType.relay:
            case ProtocolEnums.DmxFixtureType.rgba:
            case ProtocolEnums.DmxFixtureType.rgbai:
                break;
        }

        return result;
    }

    /// <summary>
    /// given the provided dmxFixtureType, returns the 0-based indexes of the
    /// channels that should be scaled when sending this dmxFixtureType
    /// </summary>
    public static System.Collections.Generic.List<int> GetAllChannelIndices(ProtocolEnums.DmxFixtureType fixtureType)
    {
        // Lists the positions that are neither Intensity nor Vibrancy: rgbi gives 0 to 2 without
        // its Intensity at 3, rgbwi gives 0 to 3 without 4, cctDuvIV gives 0 and 1. The
        // single-channel intensity types have no case and, like iv and v, return an empty list.
        System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();

        switch (fixtureType)
        {
            case ProtocolEnums.DmxFixtureType.cct:
                result.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.cctDuvI:
                result.Add(0); result.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.cctDuvIV:
                result.Add(0); result.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.cctI:
                result.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.cctIV:
                result.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.cctV:
                result.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.rgb:
                result.Add(0); result.Add(1); result.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.rgba:
                result.Add(0); result.Add(1); result.Add(2); result.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.rgbai:
                result.Add(0); result.Add(1); result.Add(2); result.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.rgbi:
                result.Add(0); result.Add(1); result.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.rgbw:
                result.Add(0); result.Add(1); result.Add(2); result.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.rgbwi:
                result.Add(0); result.Add(1); result.Add(2); result.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.xyiv:
                result.Add(0); result.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.iv:
                break;
            case ProtocolEnums.DmxFixtureType.v:
                break;
        }

        return result;
    }

    public static System.Collections.Generic.List<int> GetChannelIndicesForLamp(ProtocolEnums.DmxFixtureType fixtureType, bool includeMasterIntensity)
    {
        // Returns the Intensity position where the layout has one, and otherwise every colour
        // position for rgb, rgba and rgbw. masterI contributes 0 only when includeMasterIntensity
        // is true; cct, cctV and v return an empty list.
        System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();

        switch (fixtureType)
        {
            case ProtocolEnums.DmxFixtureType.cctDuvI:
            case ProtocolEnums.DmxFixtureType.cctDuvIV:
                result.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.cctI:
            case ProtocolEnums.DmxFixtureType.cctIV:
                result.Add(1);
                break;
            case ProtocolEnums.DmxFixtureType.i:
            case ProtocolEnums.DmxFixtureType.iv:
                result.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.masterI:
                if (includeMasterIntensity)
                {
                    result.Add(0);
                }
                break;
            case ProtocolEnums.DmxFixtureType.relay:
                result.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.rgb:
                result.Add(0); result.Add(1); result.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.rgba:
                result.Add(0); result.Add(1); result.Add(2); result.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.rgbai:
                result.Add(4);
                break;
            case ProtocolEnums.DmxFixtureType.rgbi:
                result.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.rgbw:
                result.Add(0); result.Add(1); result.Add(2); result.Add(3);
                break;
            case ProtocolEnums.DmxFixtureType.rgbwi:
                result.Add(4);
                break;
            case ProtocolEnums.DmxFixtureType.scaledI:
                result.Add(0);
                break;
            case ProtocolEnums.DmxFixtureType.xyiv:
                result.Add(2);
                break;
            case ProtocolEnums.DmxFixtureType.v:
                break;
        }

        return result;
    }
}
