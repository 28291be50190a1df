/*
 * Encodes a fixture's configuration as a variable-length record: a destination address, a
 * DmxFixtureConfig2 block, a count byte, then up to 12 16-bit channel numbers followed by the same
 * number of DmxOffsetEntry records. FixtureByteCount drives every loop, capped at 12, so the
 * channel list and the offset list always carry equal numbers of entries. serialize, deserialize,
 * serialLength and ToString must all apply the same cap, or the computed length and the bytes
 * written diverge. FromBytesAt depends on the parameterless constructor, which allocates the
 * nested objects and two 12-slot arrays that deserialize fills in place.
 */
using System;
using System.Linq;

#pragma warning disable CS0219
#pragma warning disable CS1591

public class FixtureConfig : SerializableBase
{
    /// <summary>
    /// Both limits equal the 12 that the loops below use as a literal cap.
    /// </summary>
    public const uint MaxChannels = (12);
    public const uint MaxOffsets = (12);
    private AddressedMessage destinationAddress;
    private DmxFixtureConfig2 fixtureInfo;
    private byte fixtureByteCount;
    private ushort[] dmxPacketChannels;
    private DmxOffsetEntry[] oblaniaPacketOffsets;

    public AddressedMessage DestinationAddress { get { return destinationAddress; } set { destinationAddress = value; } }
    public DmxFixtureConfig2 FixtureInfo { get { return fixtureInfo; } set { fixtureInfo = value; } }
    public byte FixtureByteCount { get { return fixtureByteCount; } set { fixtureByteCount = value; } }
    public ushort[] DmxPacketChannels { get { return dmxPacketChannels; } set { dmxPacketChannels = value; } }
    public DmxOffsetEntry[] OblaniaPacketOffsets { get { return oblaniaPacketOffsets; } set { oblaniaPacketOffsets = value; } }

    public FixtureConfig()
    {
        this.destinationAddress = new AddressedMessage();
        this.fixtureInfo = new DmxFixtureConfig2();
        // Both arrays always get 12 slots, so any count byte, once capped, indexes inside them.
        this.dmxPacketChannels = new ushort[12];
        this.oblaniaPacketOffsets = new DmxOffsetEntry[12];

        // Each offset slot needs an object because deserialize calls ReadFrom on the existing
        // entries.
        for (int _cgen_i = 0; _cgen_i < this.OblaniaPacketOffsets.Length; _cgen_i++)
        {
            this.OblaniaPacketOffsets[_cgen_i] = new DmxOffsetEntry();
        }
    }

    /// <summary>
    /// The arrays are stored as given. They must hold at least min(fixtureByteCount, 12) elements,
    /// or serialize indexes past their end.
    /// </summary>
    public FixtureConfig(AddressedMessage destinationAddress, DmxFixtureConfig2 fixtureInfo, byte fixtureByteCount, ushort[] dmxPacketChannels, DmxOffsetEntry[] oblaniaPacketOffsets)
    {
        this.destinationAddress = destinationAddress;
        this.fixtureInfo = fixtureInfo;
        this.fixtureByteCount = fixtureByteCount;
        this.dmxPacketChannels = dmxPacketChannels;
        this.oblaniaPacketOffsets = oblaniaPacketOffsets;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.DestinationAddress.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = this.FixtureInfo.WriteTo(_cgen_dest, _cgen_offset);

        // The raw count is written even when it is above 12. A reader gets the same count and
        // applies the same cap, so the record still parses.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.FixtureByteCount);

        // A count of 5 writes 5 channels (10 bytes); a count of 20 writes only 12 (24 bytes).
        for (int _cgen_i = 0; _cgen_i < this.FixtureByteCount && _cgen_i < 12; _cgen_i++)
        {
            _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.DmxPacketChannels[_cgen_i]);
        }

        for (int _cgen_i = 0; _cgen_i < this.FixtureByteCount && _cgen_i < 12; _cgen_i++)
        {
            _cgen_offset = this.OblaniaPacketOffsets[_cgen_i].WriteTo(_cgen_dest, _cgen_offset);
        }

        return _cgen_offset;
    }

    public static FixtureConfig FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static FixtureConfig FromBytesAt(byte[] bytes, int offset)
    {
        FixtureConfig _cgen_obj = new FixtureConfig();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.DestinationAddress.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = this.FixtureInfo.ReadFrom(_cgen_src, _cgen_offset);

        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.fixtureByteCount);

        // Slots past the count keep whatever they held before, which is the zeroes from
        // construction when reached through FromBytesAt.
        for (int _cgen_i = 0; _cgen_i < this.FixtureByteCount && _cgen_i < 12; _cgen_i++)
        {
            _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.dmxPacketChannels[_cgen_i]);
        }

        for (int _cgen_i = 0; _cgen_i < this.FixtureByteCount && _cgen_i < 12; _cgen_i++)
        {
            _cgen_offset = this.OblaniaPacketOffsets[_cgen_i].ReadFrom(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += this.DestinationAddress.serialLength();
        _cgen_length += this.FixtureInfo.GetSize();

        _cgen_length += 1;

        // The min is taken on uint before the cast, so a count of 20 becomes 12 and adds 24 bytes.
        _cgen_length += (int)Math.Min((uint)(this.FixtureByteCount), 12) * 2;

        // Offset entries are summed one at a time because each size comes from that entry's
        // GetSize.
        for (int _cgen_i = 0; _cgen_i < this.FixtureByteCount && _cgen_i < 12; _cgen_i++)
        {
            _cgen_length += this.OblaniaPacketOffsets[_cgen_i].GetSize();
        }

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "destinationAddress: ";
        outStr += this.DestinationAddress.ToString();
        outStr += ", ";
        outStr += "fixture_info: ";
        outStr += this.FixtureInfo.ToString();
        outStr += ", ";
        outStr += "fixtureByteCount: ";
        outStr += "0x"+this.FixtureByteCount.ToString("x2");
        outStr += ", ";
        outStr += "dmx_packet_channels: ";
        string _cgen_dmx_packet_channels_sep = "[";
        // Prints only the entries that are serialized, so slots beyond the count never show.
        for (int _cgen_iter = 0; _cgen_iter < this.FixtureByteCount && _cgen_iter < 12; _cgen_iter++)
        {
            outStr += _cgen_dmx_packet_channels_sep;
            outStr += "0x"+this.DmxPacketChannels[_cgen_iter].ToString("x4");
            _cgen_dmx_packet_channels_sep = ", ";
        }
        outStr += "]";
        outStr += ", ";
        outStr += "oblania_packet_offsets: ";
        string _cgen_oblania_packet_offsets_sep = "[";
        for (int _cgen_iter = 0; _cgen_iter < this.FixtureByteCount && _cgen_iter < 12; _cgen_iter++)
        {
            outStr += _cgen_oblania_packet_offsets_sep;
            outStr += this.OblaniaPacketOffsets[_cgen_iter].ToString();
            _cgen_oblania_packet_offsets_sep = ", ";
        }
        outStr += "]";

        outStr += "}\n";
        return outStr;
    }
}
