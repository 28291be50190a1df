/*
 * Encodes and decodes a header made of a version byte, a 16-bit command id and a count byte,
 * followed by up to 50 single-byte items. The count byte sets how many items follow and is also
 * written out as stored, while every loop over the items stops at 50 whatever the count says.
 * ToBytes and FromBytes wrap serialize and deserialize the same way as the other records, with
 * serialLength sizing the buffer.
 */
using System;

public class DataPacket : IRecordSerializer
{
    /// <summary>
    /// Item cap; the serialize and deserialize loops use the literal 50, so a change here must be
    /// repeated there.
    /// </summary>
    public const UInt32 MaxItems = 50;

    private byte majorVersion;
    private ushort commandID;
    private byte count;
    private byte[] items;

    public byte MajorVersion
    {
        get { return this.majorVersion; }
        set { this.majorVersion = value; }
    }

    public ushort CommandID
    {
        get { return this.commandID; }
        set { this.commandID = value; }
    }

    public byte Count
    {
        get { return this.count; }
        set { this.count = value; }
    }

    public byte[] Items
    {
        get { return this.items; }
        set { this.items = value; }
    }

    /// <summary>
    /// Preallocates a full 50-byte item buffer because deserialize writes items by index into the
    /// existing array rather than creating one.
    /// </summary>
    public DataPacket()
    {
        this.items = new byte[DataPacket.MaxItems];
    }

    public DataPacket(byte majorVersion, ushort commandID, byte count, byte[] items)
    {
        this.majorVersion = majorVersion;
        this.commandID = commandID;
        this.count = count;
        this.items = items;
    }

    public byte[] ToBytes()
    {
        byte[] dest = new byte[this.serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.MajorVersion);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.CommandID);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Count);
        // Writes only the first count items, capped at 50; for count 3 the output is 1 + 2 + 1 + 3
        // = 7 bytes.
        for (int i = 0; i < this.count && i < 50; i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Items[i]);
        }
        return _cgen_offset;
    }

    public static DataPacket FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }

    public static DataPacket FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        DataPacket temp = new DataPacket();
        temp.deserialize(_cgen_src, _cgen_offset);
        return temp;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.majorVersion);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.commandID);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.count);
        // Reads items into the preallocated buffer; when count exceeds 50 the loop stops at 50,
        // and count keeps the larger value that was read.
        for (int i = 0; i < this.count && i < 50; i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.items[i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_bit_length = 0;
        _cgen_bit_length += 1; //majorVersion
        _cgen_bit_length += 2; //commandID
        _cgen_bit_length += 1; //count
        // Item bytes equal count capped at MaxItems, matching the loop bounds: count 80 gives 4 +
        // 50 = 54 bytes.
        _cgen_bit_length += (int)Math.Min(count, MaxItems);   //items

        return _cgen_bit_length;
    }

    public override string ToString()
    {
        string ret = "{";
        ret += "(uint8:1byte)";
        ret += " MajorVersion = " + this.MajorVersion.ToString("D");
        ret += ", (uint16:2byte)";
        ret += " CommandID = " + this.CommandID.ToString("D");
        ret += ", (uint8:1byte)";
        ret += " CommandLineLength = " + this.Count.ToString("D");
        ret += ", (uint8:1byte)[50]";
        ret += " CommandLine = {";
        string _cgen_separator = "";
        // Prints the same capped run of items that serialize writes.
        for (int i = 0; i < this.count && i < MaxItems; i++)
        {
            ret += _cgen_separator;
            ret += " " + this.Items[i].ToString("D");
            _cgen_separator = ",";
        }
        ret += "}";
        ret += "}";
        return ret;
    }
}
