// A mapped target (a channel, a group or every device) and its address as
// the stream setup carries it.
global using OblaniaFixtureAddress = TargetAddress;
global using PacketAddress = AddressedMessage;
using System;
using System.Linq;
using Oblania.Controller.Helpers;

/// <summary>
/// One fixture of a satellite's DMX input stream (DmxFixtureMapper, sent by SatelliteDmxMessages as
/// SetupDMXForController): 010's ChannelTable2, read as the target's address, the
/// fixture, the number of DMX slots it takes, the slots and their places in the Oblania DMX packets.
/// </summary>
public class DmxPayload : ChannelTable2
{
    public PacketAddress m_fixtureAddress
    {
        get { return Header; }
        set { Header = value; }
    }

    public FixtureProfile2 m_DmxDeviceType
    {
        get { return Trailer; }
        set { Trailer = value; }
    }

    public byte dmxSlotAmount
    {
        get { return Count; }
        set { Count = value; }
    }

    public ushort[] dmxAddressedChannels
    {
        get { return Routes; }
    }

    public TwoByteRecord[] m_dmxAddressedChannelLocations
    {
        get { return Slots; }
    }
}

/// <summary>
/// A target device's setup for a fixture of the stream (DmxFixtureMapper, sent as SetupDMXForLamp):
/// 010's SetupDmxCommand, whose add payload is the fixture's setup.
/// </summary>
public class DmxSetupCommand : SetupDmxCommand
{
    public DmxSetupCommand()
    {
        AddPayload = new DmxFixtureSetup();
    }

    public EnumCodec.TSetupDMXForLampOpcode opcode
    {
        get { return Opcode; }
        set { Opcode = value; }
    }

    public DmxFixtureSetup setupDMXForFixture
    {
        get { return (DmxFixtureSetup)AddPayload; }
    }
}

/// <summary>
/// 010's ChannelMap, read as the fixture, the number of slots it takes, and their
/// places in the packets.
/// </summary>
public class DmxFixtureSetup : ChannelMap
{
    public FixtureProfile2 dmxDeviceType
    {
        get { return Header; }
        set { Header = value; }
    }

    public byte numChannelsUsed
    {
        get { return EntryCount; }
        set { EntryCount = value; }
    }

    public TwoByteRecord[] dmxAddressedChannelLocations
    {
        get { return Entries; }
    }
}

/// <summary>
/// A DMX slot's place in the Oblania DMX packets: the packet (from 1; 0 is none) and the byte in it.
/// </summary>
public class DmxSlotLocation : TwoByteRecord
{
    public DmxSlotLocation(byte packetNumber, byte byteOffset) : base(packetNumber, byteOffset)
    {
    }

    public byte PacketNumber
    {
        get { return First; }
    }

    public byte ByteOffset
    {
        get { return Second; }
    }
}

public partial class DmxPacket
{
    /// <summary>
    /// The places a device reports for each of the 513 DMX slots, which DmxFixtureMapper.MatchesPayload
    /// compares with its mapping. No 010 reply carries them.
    /// </summary>
    public DmxSlotLocation[] SlotLocations { get; set; }
}

/// <summary>
/// The fixture traits DmxFixtureMapper reads off a DMX fixture (010's DmxFixtureConfig): its name,
/// the DMX slots it takes, and its setup's fixture record.
/// </summary>
public static class ControllerAPIExtensions
{
    /// <summary>
    /// The fixture type, "F" with the fade channel, then the bit size: "kDMX_rgbi F-16BIT".
    /// </summary>
    public static string FormatFixtureName(EnumCodec.DmxBitSize bitSize, EnumCodec.DmxFixtureType fixtureType, EnumCodec.DmxOptions options)
    {
        string fade = (options & EnumCodec.DmxOptions.kDMX_hasFade) != 0 ? " F" : "";
        return fixtureType + fade + (bitSize == EnumCodec.DmxBitSize.kDMX_8bit ? "-8BIT" : "-16BIT");
    }

    /// <summary>
    /// The DMX slots of the profile with the fixture's bit size, type and fade channel; one a channel
    /// (two at 16 bits) for a fixture no profile names.
    /// </summary>
    public static int GetDMXMessagePayloadAmount(DmxFixtureConfig fixture)
    {
        bool fade = (fixture.Options & EnumCodec.DmxOptions.kDMX_hasFade) != 0;
        foreach (DmxFixtureTypes profile in Enum.GetValues(typeof(DmxFixtureTypes)).Cast<DmxFixtureTypes>().Where(p => p.GetNumChannels() > 0))
        {
            EnumCodec.DmxBitSize bitSize;
            EnumCodec.DmxFixtureType fixtureType;
            EnumCodec.DmxOptions options;
            profile.Deconstruct(out bitSize, out fixtureType, out options);
            if (bitSize == fixture.BitSize && fixtureType == fixture.FixtureType && ((options & EnumCodec.DmxOptions.kDMX_hasFade) != 0) == fade)
            {
                return profile.GetNumberChannelsConsumed();
            }
        }
        return fixture.BitSize == EnumCodec.DmxBitSize.kDMX_16bit ? 2 : 1;
    }

    public static FixtureProfile2 MapChannelModeIDToDMXDevice(DmxFixtureConfig fixture)
    {
        return new FixtureProfile2(fixture.BitSize, fixture.Options, fixture.FixtureType);
    }
}
