/*
 * Encodes and decodes a seven-field record laid out back to back: a 16-bit id, a nested
 * ExtendedByteRecord, one flag byte, a nested Record2, two ByteQuad values and a trailing 16-bit
 * checksum. ToBytes asks serialLength for the total, allocates exactly that many bytes and lets
 * serialize fill them from offset zero. FromBytes starts from a default instance and calls
 * deserialize. Each nested type is driven through its own method names, so the three walkers must
 * keep the same field order for the bytes to round-trip.
 */
using System;

public class CompositeRecord3 : IRecordSerializer
{
    private ushort id;
    private ExtendedByteRecord header;
    private byte flags;
    private Record2 label;
    private ByteQuad first;
    private ByteQuad second;
    private ushort checksum;

    public ushort Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    public ExtendedByteRecord Header
    {
        get { return this.header; }
        set { this.header = value; }
    }

    public byte Flags
    {
        get { return this.flags; }
        set { this.flags = value; }
    }

    public Record2 Label
    {
        get { return this.label; }
        set { this.label = value; }
    }

    public ByteQuad First
    {
        get { return this.first; }
        set { this.first = value; }
    }

    public ByteQuad Second
    {
        get { return this.second; }
        set { this.second = value; }
    }

    public ushort Checksum
    {
        get { return this.checksum; }
        set { this.checksum = value; }
    }

    /// <summary>
    /// Allocates every nested member so deserialize can read into them in place; id, flags and
    /// checksum start at zero.
    /// </summary>
    public CompositeRecord3()
    {
        this.header = new ExtendedByteRecord();
        this.label = new Record2();
        this.first = new ByteQuad();
        this.second = new ByteQuad();
    }

    public CompositeRecord3(ushort id, ExtendedByteRecord header, byte flags, Record2 label, ByteQuad first, ByteQuad second, ushort checksum)
    {
        this.id = id;
        this.header = header;
        this.flags = flags;
        this.label = label;
        this.first = first;
        this.second = second;
        this.checksum = checksum;
    }

    public byte[] ToBytes()
    {
        byte[] dest = new byte[this.serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    /// <summary>
    /// Writes the fields in wire order, threading the offset returned by each step into the next,
    /// and returns the offset reached after the checksum. The checksum is written as whatever the
    /// property holds, because nothing here derives it from the other bytes.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Id);
        _cgen_offset = this.Header.SerializeInto(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Flags);
        _cgen_offset = this.Label.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = this.First.SerializeInto(_cgen_dest, _cgen_offset);
        _cgen_offset = this.Second.SerializeInto(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Checksum);
        return _cgen_offset;
    }

    public static CompositeRecord3 FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }

    public static CompositeRecord3 FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        CompositeRecord3 temp = new CompositeRecord3();
        temp.deserialize(_cgen_src, _cgen_offset);
        return temp;
    }

    /// <summary>
    /// Reads the same fields in the same order as serialize; reordering one without the other
    /// shifts every later field. The return value is where the next record in the buffer would
    /// begin.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.id);
        _cgen_offset = this.Header.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.flags);
        _cgen_offset = this.Label.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = this.First.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = this.Second.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.checksum);
        return _cgen_offset;
    }

    /// <summary>
    /// Adds two bytes for id, one for flags and two for checksum, five fixed bytes in all, plus
    /// whatever the nested members report for their current contents. For example, if the four
    /// nested members reported 4, 2, 1 and 1, the total would be 13 bytes.
    /// </summary>
    public int serialLength()
    {
        int _cgen_bit_length = 0;
        _cgen_bit_length += 2; //id
        _cgen_bit_length += this.Header.GetSerializedSize();   //header
        _cgen_bit_length += 1; //flags
        _cgen_bit_length += this.Label.GetSize();   //label
        _cgen_bit_length += this.First.GetSerializedSize();   //first
        _cgen_bit_length += this.Second.GetSerializedSize();   //second
        _cgen_bit_length += 2; //checksum

        return _cgen_bit_length;
    }

    /// <summary>
    /// Builds a single-line debug string in field order, putting a type-and-width tag before each
    /// value; nested members contribute their own ToString output.
    /// </summary>
    public override string ToString()
    {
        string ret = "{";
        ret += "(uint16:2byte)";
        ret += " VersionMajor = " + this.Id.ToString("D");
        ret += ", (VersionInfoResponse:roundupto4byte)";
        ret += " VersionInfoResponse = " + this.Header.ToString();
        ret += ", (uint8:1byte)";
        ret += " BitsPerSample = " + this.Flags.ToString("D");
        ret += ", (AudioDataFormat:1byte:fake)";
        ret += " AudioDataFormat = " + this.Label.ToString();
        ret += ", (AudioBitrate:roundupto1byte:fake)";
        ret += " AudioBitrateforPrimaryBitstream = " + this.First.ToString();
        ret += ", (AudioBitrate:roundupto1byte:fake)";
        ret += " AudioBitrateforSecondaryBitstream = " + this.Second.ToString();
        ret += ", (uint16:2byte)";
        ret += " AudioTrunctaionAmountInBytes = " + this.Checksum.ToString("D");
        ret += "}";
        return ret;
    }
}
