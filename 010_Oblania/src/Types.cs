/*
 * Defines fixed-capacity binary records that convert to bytes and back through one shared pattern.
 * serialLength (or GetSerialLength) counts the bytes. serialize (or WriteTo) writes the fields at
 * an offset and returns the offset just past them. deserialize (or ReadFrom) reads the same fields
 * in the same order into an already-built instance. ToBytes sizes an exact buffer from the length
 * method and writes into it, and FromBytes builds a default instance and fills it. Variable parts
 * are a count or length field followed by at most a Max constant's worth of elements, enum fields
 * go through EnumCodec, and composite records chain their children's offsets and nest their
 * children's ToString dumps.
 */
using System;

/// <summary>
/// A count byte followed by two separate runs, 16-bit values then byte flags, of which only the
/// first min(Count, 32) entries of each are serialized, parsed or dumped.
/// </summary>
public class SampleBlock : IRecordSerializer
{
    public const uint MaxValueCount = 32;
    /// <summary>
    /// Count is kept exactly as set or read, even above 32, and serialize writes it back unchanged,
    /// so a round trip preserves the byte while entries past index 31 are never carried.
    /// </summary>
    private byte count;
    public byte Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
        }
    }
    
    /// <summary>
    /// This is the cap that every loop and length computation in this class uses for both arrays,
    /// and the default constructor sizes both arrays with it.
    /// </summary>
    public const uint MaxFlagCount = 32;
    private ushort[] values;
    public ushort[] Values
    {
        get
        {
            return values;
        }
        set
        {
            values = value;
        }
    }
    
    private byte[] flags;
    public byte[] Flags
    {
        get
        {
            return flags;
        }
        set
        {
            flags = value;
        }
    }
    
    /// <summary>
    /// Allocates full 32-entry arrays because deserialize writes into the existing arrays in place
    /// rather than creating new ones; FromBytes relies on this constructor for that reason.
    /// </summary>
    public SampleBlock()
    {
        values = new ushort[MaxFlagCount];
        flags = new byte[MaxFlagCount];
    }
    
    /// <summary>
    /// Keeps the given arrays by reference, not copies. serialize and deserialize index them up to
    /// min(count, 32) - 1, so they must be at least that long.
    /// </summary>
    public SampleBlock(byte count, ushort[] values, byte[] flags)
    {
        this.count = count;
        this.values = values;
        this.flags = flags;
    }
    
    /// <summary>
    /// Sizes the buffer from serialLength and then fills it from offset 0. Both methods apply the
    /// same min(Count, 32) cap, so the buffer is filled exactly. For example, Count = 3 gives a
    /// 10-byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] result = new byte[serialLength()];
        serialize(result,0);
        return result;
    }
    
    /// <summary>
    /// Writes the count byte, then all capped Values at two bytes each, then all capped Flags at
    /// one byte each, with no interleaving. Count = 2 writes 1 + 4 + 2 = 7 bytes, and the returned
    /// offset is the input offset plus 7.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Count);
        for(int _i=0;_i<Count && _i<MaxFlagCount;_i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest,_cgen_offset,Values[_i]);
        }
        for(int _i=0;_i<Count && _i<MaxFlagCount;_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Flags[_i]);
        }
        return _cgen_offset;
    }
    
    /// <summary>
    /// Parses from the start of the array and discards the end offset; call deserialize directly
    /// when the number of consumed bytes is needed.
    /// </summary>
    public static SampleBlock FromBytes(byte[] data)
    {
        return FromBytes(data,0);
    }
    
    public static SampleBlock FromBytes(byte[] data, int offset)
    {
        SampleBlock result = new SampleBlock();
        result.deserialize(data,offset);
        return result;
    }
    
    /// <summary>
    /// Reads the count byte first, and that byte alone bounds both loops. A count of 50 therefore
    /// reads exactly 32 values and 32 flags. The returned offset is where the next record in the
    /// buffer begins.
    /// </summary>
    public int deserialize(byte[] _cgen_src,int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out count);
        for(int _i1=0;_i1<Count && _i1<MaxFlagCount;_i1++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src,_cgen_offset,out values[_i1]);
        }
        for(int _i2=0;_i2<Count && _i2<MaxFlagCount;_i2++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out flags[_i2]);
        }
        return _cgen_offset;
    }
    
    /// <summary>
    /// The length is 1 + 3 × min(Count, 32). For example, Count = 40 gives 1 + 64 + 32 = 97, and
    /// Count = 0 gives just the single count byte.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += Math.Min((int)Count, (int)MaxFlagCount) * 2;
        _cgen_length += Math.Min((int)Count, (int)MaxFlagCount);
        return _cgen_length;
    }
    
    /// <summary>
    /// Assembles the dump from StringLookup pieces: an opening piece (23614), a label and formatted
    /// value per field, a separator (23589) between fields, and a closing piece (24020). Values use
    /// the 23325 format string, while Count and Flags use 23495.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(22143);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+Count.ToString(StringLookup.GetString(23495));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31255);
        string _trailer_1 = StringLookup.GetString(23497);
        // The text dump walks min(Count, 32) entries of Values and Flags, separating entries after the
        // first with a separator from StringLookup.
        for(int _i=0;_i<Count && _i<MaxFlagCount;_i++)
        {
            _cgen_str += _trailer_1;
            _cgen_str = _cgen_str+StringLookup.GetString(23326)+Values[_i].ToString(StringLookup.GetString(23325));
            _trailer_1 = StringLookup.GetString(23589);
        }
        // Closes the values list, then the separator before the flags list follows.
        _cgen_str += StringLookup.GetString(23479);
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(21939);
        string _trailer_3 = StringLookup.GetString(23497);
        for(int _i=0;_i<Count && _i<MaxFlagCount;_i++)
        {
            _cgen_str += _trailer_3;
            _cgen_str = _cgen_str+StringLookup.GetString(23326)+Flags[_i].ToString(StringLookup.GetString(23495));
            _trailer_3 = StringLookup.GetString(23589);
        }
        _cgen_str += StringLookup.GetString(23479);

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }
};



/// <summary>
/// A single-array counterpart of SampleBlock: a count byte and up to 16 data bytes. It does not
/// declare IRecordSerializer, and its methods are named WriteTo, ReadFrom and GetSerialLength,
/// which is what HeaderWrapper calls.
/// </summary>
public class ShortBlock
{
    public const uint MaxDataLength = 16;
    /// <summary>
    /// Count may exceed 16; it is stored and written unchanged, but at most 16 data bytes accompany
    /// it.
    /// </summary>
    private byte count;
    public byte Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
        }
    }
    
    private byte[] data;
    public byte[] Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
        }
    }
    
    public ShortBlock()
    {
        // Sixteen bytes so that ReadFrom can fill data in place for any count byte it meets.
        data = new byte[MaxDataLength];
    }
    
    /// <summary>
    /// Keeps data by reference; it must hold at least min(count, 16) bytes for WriteTo or ReadFrom.
    /// </summary>
    public ShortBlock(byte count, byte[] data)
    {
        this.count = count;
        this.data = data;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[GetSerialLength()];
        WriteTo(result,0);
        return result;
    }
    
    /// <summary>
    /// Writes the count byte followed by the capped data bytes. Count = 3 writes 4 bytes and
    /// returns offset + 4.
    /// </summary>
    public int WriteTo(byte[] dest, int offset)
    {
        offset = BigEndianCodec.WriteByte(dest,offset,Count);
        for(int _i=0;_i<Count && _i<MaxDataLength;_i++)
        {
            offset = BigEndianCodec.WriteByte(dest,offset,Data[_i]);
        }
        return offset;
    }
    
    public static ShortBlock FromBytes(byte[] source)
    {
        return FromBytes(source,0);
    }
    
    public static ShortBlock FromBytes(byte[] source, int offset)
    {
        ShortBlock result = new ShortBlock();
        result.ReadFrom(source,offset);
        return result;
    }
    
    /// <summary>
    /// The count read here bounds the loop, so a count byte of 20 consumes 1 + 16 = 17 bytes and
    /// leaves the rest for the caller's next field.
    /// </summary>
    public int ReadFrom(byte[] source,int offset)
    {
        offset = BigEndianCodec.ReadByte(source,offset,out count);
        for(int _i1=0;_i1<Count && _i1<MaxDataLength;_i1++)
        {
            offset = BigEndianCodec.ReadByte(source,offset,out data[_i1]);
        }
        return offset;
    }
    
    /// <summary>
    /// Equals 1 + min(Count, 16). For example, Count = 20 gives 17, matching what WriteTo emits.
    /// </summary>
    public int GetSerialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += Math.Min((int)Count, (int)MaxDataLength);
        return _cgen_length;
    }
    
    /// <summary>
    /// Same framing pieces as SampleBlock's dump, with the count and data bytes both using the
    /// 23495 format string.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(22143);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+Count.ToString(StringLookup.GetString(23495));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31258);
        string _trailer_1 = StringLookup.GetString(23497);
        for(int _i=0;_i<Count && _i<MaxDataLength;_i++)
        {
            _cgen_str += _trailer_1;
            _cgen_str = _cgen_str+StringLookup.GetString(23326)+Data[_i].ToString(StringLookup.GetString(23495));
            _trailer_1 = StringLookup.GetString(23589);
        }
        _cgen_str += StringLookup.GetString(23479);

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }
};



/// <summary>
/// Two 16-bit header fields, Offset and Length, followed by up to 192 payload bytes. Length, not
/// the payload array's size, decides how many bytes are on the wire.
/// </summary>
public class WideBlock : IRecordSerializer
{
    public const uint MaxPayloadLength = 192;
    /// <summary>
    /// The backing fields are named offsetValue and lengthValue so they do not clash with the
    /// lower-case alias properties declared below.
    /// </summary>
    private ushort offsetValue;
    public ushort Offset
    {
        get
        {
            return offsetValue;
        }
        set
        {
            offsetValue = value;
        }
    }
    
    private ushort lengthValue;
    public ushort Length
    {
        get
        {
            return lengthValue;
        }
        set
        {
            lengthValue = value;
        }
    }
    
    private byte[] payload;
    public byte[] Payload
    {
        get
        {
            return payload;
        }
        set
        {
            payload = value;
        }
    }
    
    /// <summary>
    /// Allocates the full 192 bytes so deserialize can fill payload in place whatever length it
    /// reads.
    /// </summary>
    public WideBlock()
    {
        payload = new byte[MaxPayloadLength];
    }
    
    /// <summary>
    /// Keeps payload by reference; it must hold at least min(length, 192) bytes for serialize.
    /// </summary>
    public WideBlock(ushort offset, ushort length, byte[] payload)
    {
        this.offsetValue = offset;
        this.lengthValue = length;
        this.payload = payload;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[serialLength()];
        serialize(result,0);
        return result;
    }
    
    /// <summary>
    /// Writes Offset and Length as 16-bit fields, then min(Length, 192) payload bytes. Length is
    /// written as set even when above 192, so the length field can exceed the bytes that follow it.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest,_cgen_offset,Offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest,_cgen_offset,Length);
        for(int _i=0;_i<Length && _i<MaxPayloadLength;_i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Payload[_i]);
        }
        return _cgen_offset;
    }
    
    public static WideBlock FromBytes(byte[] data)
    {
        return FromBytes(data,0);
    }
    
    public static WideBlock FromBytes(byte[] data, int offset)
    {
        WideBlock result = new WideBlock();
        result.deserialize(data,offset);
        return result;
    }
    
    /// <summary>
    /// The length read here bounds the payload loop. A header of Length = 300 reads 192 payload
    /// bytes, so the returned offset is 196 past the start.
    /// </summary>
    public int deserialize(byte[] _cgen_src,int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src,_cgen_offset,out offsetValue);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src,_cgen_offset,out lengthValue);
        for(int _i1=0;_i1<Length && _i1<MaxPayloadLength;_i1++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out payload[_i1]);
        }
        return _cgen_offset;
    }
    
    /// <summary>
    /// Equals 4 + min(Length, 192). For example, Length = 10 gives 14, Length = 0 gives 4, and
    /// Length = 300 gives 196.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += Math.Min((int)Length, (int)MaxPayloadLength);
        return _cgen_length;
    }
    
    /// <summary>
    /// Offset and Length are formatted with the 23325 string and payload bytes with 23495, using
    /// the same separator pattern as the other list dumps.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(22116);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+Offset.ToString(StringLookup.GetString(23325));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(22121);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+Length.ToString(StringLookup.GetString(23325));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(22051);
        string _trailer_3 = StringLookup.GetString(23497);
        // The dump walks min(Length, 192) entries of Payload.
        for(int _i=0;_i<Length && _i<MaxPayloadLength;_i++)
        {
            _cgen_str += _trailer_3;
            _cgen_str = _cgen_str+StringLookup.GetString(23326)+Payload[_i].ToString(StringLookup.GetString(23495));
            _trailer_3 = StringLookup.GetString(23589);
        }
        _cgen_str += StringLookup.GetString(23479);

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }

    // Aliases of an XML subtree segment's offset, length and data.
    public ushort offset { get { return offsetValue; } set { offsetValue = value; } }
    public ushort length { get { return lengthValue; } set { lengthValue = value; } }
    public byte[] data { get { return payload; } set { payload = value; } }
};



/// <summary>
/// A 32-bit value followed immediately by a nested WideBlock. The nested block is serialized in
/// place with no length prefix of its own, since its Length field already tells the reader where it
/// ends.
/// </summary>
public class TimedBlock : IRecordSerializer
{
    private uint timestamp;
    public uint Timestamp
    {
        get
        {
            return timestamp;
        }
        set
        {
            timestamp = value;
        }
    }
    
    private WideBlock block;
    public WideBlock Block
    {
        get
        {
            return block;
        }
        set
        {
            block = value;
        }
    }
    
    /// <summary>
    /// Creates the inner WideBlock because deserialize calls into Block rather than constructing
    /// one.
    /// </summary>
    public TimedBlock()
    {
        block = new WideBlock();
    }
    
    /// <summary>
    /// Keeps the WideBlock by reference, so changes made through either holder are seen by both.
    /// </summary>
    public TimedBlock(uint timestamp, WideBlock block)
    {
        this.timestamp = timestamp;
        this.block = block;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[serialLength()];
        serialize(result,0);
        return result;
    }
    
    /// <summary>
    /// Writes the 4-byte value and then hands the advanced offset to the WideBlock, returning
    /// whatever offset the block reports.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,Timestamp);
        _cgen_offset = Block.serialize(_cgen_dest,_cgen_offset);
        return _cgen_offset;
    }
    
    public static TimedBlock FromBytes(byte[] data)
    {
        return FromBytes(data,0);
    }
    
    public static TimedBlock FromBytes(byte[] data, int offset)
    {
        TimedBlock result = new TimedBlock();
        result.deserialize(data,offset);
        return result;
    }
    
    /// <summary>
    /// Must read in the same order as serialize: the 4-byte value first, then the block starting
    /// right after it.
    /// </summary>
    public int deserialize(byte[] _cgen_src,int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out timestamp);
        _cgen_offset = Block.deserialize(_cgen_src,_cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Equals 4 plus the block's length. For example, a block with Length = 10 gives 4 + 14 = 18.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;
        _cgen_length += Block.serialLength();
        return _cgen_length;
    }
    
    /// <summary>
    /// Embeds the block's full dump, with its own opening and closing pieces, after the 31237
    /// label.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(20737);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+Timestamp.ToString(StringLookup.GetString(23549));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31237);
        _cgen_str += Block.ToString();

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }

    // Aliases of an XML subtree reply's data: the subtree's
    // whole length (the 32-bit field) and this reply's segment.
    public uint overallLength { get { return timestamp; } set { timestamp = value; } }
    public WideBlock segment { get { return block; } set { block = value; } }
};



/// <summary>
/// Two 16-bit fields, Kind and Version, ahead of a TimedBlock body, laid out back to back.
/// </summary>
public class RecordEnvelope2 : IRecordSerializer
{
    private ushort kind;
    public ushort Kind
    {
        get
        {
            return kind;
        }
        set
        {
            kind = value;
        }
    }
    
    private ushort version;
    public ushort Version
    {
        get
        {
            return version;
        }
        set
        {
            version = value;
        }
    }
    
    private TimedBlock body;
    public TimedBlock Body
    {
        get
        {
            return body;
        }
        set
        {
            body = value;
        }
    }
    
    /// <summary>
    /// Builds the body so that deserialize, which reads into Body, has an instance to fill.
    /// </summary>
    public RecordEnvelope2()
    {
        body = new TimedBlock();
    }
    
    public RecordEnvelope2(ushort kind, ushort version, TimedBlock body)
    {
        this.kind = kind;
        this.version = version;
        this.body = body;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[serialLength()];
        serialize(result,0);
        return result;
    }
    
    /// <summary>
    /// The order is Kind, Version, then the body's own layout. Changing it here requires the same
    /// change in deserialize and no change in serialLength, which only sums sizes.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest,_cgen_offset,Kind);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest,_cgen_offset,Version);
        _cgen_offset = Body.serialize(_cgen_dest,_cgen_offset);
        return _cgen_offset;
    }
    
    public static RecordEnvelope2 FromBytes(byte[] data)
    {
        return FromBytes(data,0);
    }
    
    public static RecordEnvelope2 FromBytes(byte[] data, int offset)
    {
        RecordEnvelope2 result = new RecordEnvelope2();
        result.deserialize(data,offset);
        return result;
    }
    
    /// <summary>
    /// Reads Kind and Version, then lets the body consume the rest and report the final offset.
    /// </summary>
    public int deserialize(byte[] _cgen_src,int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src,_cgen_offset,out kind);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src,_cgen_offset,out version);
        _cgen_offset = Body.deserialize(_cgen_src,_cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Equals 4 plus the body's length. With the 18-byte TimedBlock example, the total is 22 bytes.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += Body.serialLength();
        return _cgen_length;
    }
    
    /// <summary>
    /// Kind and Version use the 23325 format; the body's dump is nested after the 31475 label.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(21992);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+Kind.ToString(StringLookup.GetString(23325));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31306);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+Version.ToString(StringLookup.GetString(23325));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31475);
        _cgen_str += Body.ToString();

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }
};



/// <summary>
/// A record holding a single status enum, encoded and sized entirely by EnumCodec.
/// </summary>
public class SubtreeDataResponse : IRecordSerializer
{
    private EnumCodec.StoreXMLSubtreeDataResponseStatus status;
    public EnumCodec.StoreXMLSubtreeDataResponseStatus Status
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
        }
    }
    
    /// <summary>
    /// Leaves status at the enum's default value until it is set or deserialized.
    /// </summary>
    public SubtreeDataResponse()
    {
    }
    
    public SubtreeDataResponse(EnumCodec.StoreXMLSubtreeDataResponseStatus status)
    {
        this.status = status;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[serialLength()];
        serialize(result,0);
        return result;
    }
    
    /// <summary>
    /// The bytes written and their width come from EnumCodec's writer for this enum.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteStoreXMLSubtreeDataResponseStatus(_cgen_dest,_cgen_offset,Status);
        return _cgen_offset;
    }
    
    public static SubtreeDataResponse FromBytes(byte[] data)
    {
        return FromBytes(data,0);
    }
    
    public static SubtreeDataResponse FromBytes(byte[] data, int offset)
    {
        SubtreeDataResponse result = new SubtreeDataResponse();
        result.deserialize(data,offset);
        return result;
    }
    
    /// <summary>
    /// Hands the offset to EnumCodec, which reports how far it advanced.
    /// </summary>
    public int deserialize(byte[] _cgen_src,int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadStoreXMLSubtreeDataResponseStatus(_cgen_src,_cgen_offset,out status);
        return _cgen_offset;
    }
    
    /// <summary>
    /// The size is asked of EnumCodec for the current Status value, so it is recomputed from
    /// whatever status is set when ToBytes runs.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetStoreXMLSubtreeDataResponseStatusSize(Status);
        return _cgen_length;
    }
    
    /// <summary>
    /// Uses the enum's own ToString after the label, with no format string.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(22354);
        _cgen_str += Status.ToString();

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }
};



/// <summary>
/// Wraps one ShortBlock and adds nothing of its own, so its bytes are exactly the ShortBlock's
/// bytes.
/// </summary>
public class HeaderWrapper : IRecordSerializer
{
    private ShortBlock header;
    public ShortBlock Header
    {
        get
        {
            return header;
        }
        set
        {
            header = value;
        }
    }
    
    /// <summary>
    /// Creates the ShortBlock that deserialize reads into.
    /// </summary>
    public HeaderWrapper()
    {
        header = new ShortBlock();
    }
    
    /// <summary>
    /// Keeps the ShortBlock by reference.
    /// </summary>
    public HeaderWrapper(ShortBlock header)
    {
        this.header = header;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[serialLength()];
        serialize(result,0);
        return result;
    }
    
    /// <summary>
    /// Delegates to ShortBlock.WriteTo, because ShortBlock exposes WriteTo rather than serialize.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Header.WriteTo(_cgen_dest,_cgen_offset);
        return _cgen_offset;
    }
    
    public static HeaderWrapper FromBytes(byte[] data)
    {
        return FromBytes(data,0);
    }
    
    public static HeaderWrapper FromBytes(byte[] data, int offset)
    {
        HeaderWrapper result = new HeaderWrapper();
        result.deserialize(data,offset);
        return result;
    }
    
    /// <summary>
    /// Delegates to ShortBlock.ReadFrom and returns the offset it reports.
    /// </summary>
    public int deserialize(byte[] _cgen_src,int _cgen_offset)
    {
        _cgen_offset = Header.ReadFrom(_cgen_src,_cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Equals the ShortBlock's length. For example, a header with Count = 20 gives 17 bytes.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += Header.GetSerialLength();
        return _cgen_length;
    }
    
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(31456);
        _cgen_str += Header.ToString();

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }
};



/// <summary>
/// A status enum, two 16-bit part fields and a TimedBlock, written in that order.
/// </summary>
public class ConfigurationResponse : IRecordSerializer
{
    private EnumCodec.GetXMLSubtreeFromConfigurationResponseStatus responseStatus;
    public EnumCodec.GetXMLSubtreeFromConfigurationResponseStatus ResponseStatus
    {
        get
        {
            return responseStatus;
        }
        set
        {
            responseStatus = value;
        }
    }
    
    private ushort partIndex;
    public ushort PartIndex
    {
        get
        {
            return partIndex;
        }
        set
        {
            partIndex = value;
        }
    }
    
    private ushort partCount;
    public ushort PartCount
    {
        get
        {
            return partCount;
        }
        set
        {
            partCount = value;
        }
    }
    
    private TimedBlock payload;
    public TimedBlock Payload
    {
        get
        {
            return payload;
        }
        set
        {
            payload = value;
        }
    }
    
    /// <summary>
    /// Creates the TimedBlock, and through it a WideBlock, so deserialize can fill the whole chain
    /// in place.
    /// </summary>
    public ConfigurationResponse()
    {
        payload = new TimedBlock();
    }
    
    /// <summary>
    /// Keeps the TimedBlock by reference.
    /// </summary>
    public ConfigurationResponse(EnumCodec.GetXMLSubtreeFromConfigurationResponseStatus responseStatus, ushort partIndex, ushort partCount, TimedBlock payload)
    {
        this.responseStatus = responseStatus;
        this.partIndex = partIndex;
        this.partCount = partCount;
        this.payload = payload;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[serialLength()];
        serialize(result,0);
        return result;
    }
    
    /// <summary>
    /// The status goes first through EnumCodec, then PartIndex and PartCount, then the TimedBlock's
    /// own layout. deserialize mirrors this order exactly.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteGetXMLSubtreeFromConfigurationResponseStatus(_cgen_dest,_cgen_offset,ResponseStatus);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest,_cgen_offset,PartIndex);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest,_cgen_offset,PartCount);
        _cgen_offset = Payload.serialize(_cgen_dest,_cgen_offset);
        return _cgen_offset;
    }
    
    public static ConfigurationResponse FromBytes(byte[] data)
    {
        return FromBytes(data,0);
    }
    
    public static ConfigurationResponse FromBytes(byte[] data, int offset)
    {
        ConfigurationResponse result = new ConfigurationResponse();
        result.deserialize(data,offset);
        return result;
    }
    
    /// <summary>
    /// Each read starts where the previous one ended, so the width of the status encoding decides
    /// where PartIndex begins.
    /// </summary>
    public int deserialize(byte[] _cgen_src,int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadGetXMLSubtreeFromConfigurationResponseStatus(_cgen_src,_cgen_offset,out responseStatus);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src,_cgen_offset,out partIndex);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src,_cgen_offset,out partCount);
        _cgen_offset = Payload.deserialize(_cgen_src,_cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Equals the status size plus 4 plus the TimedBlock's length. If s is the status size and the
    /// block example is 18 bytes, the total is s + 22.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetGetXMLSubtreeFromConfigurationResponseStatusSize(ResponseStatus);
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += Payload.serialLength();
        return _cgen_length;
    }
    
    /// <summary>
    /// Reuses the same label lookups as RecordEnvelope2 (21992, 31306, 31475) for PartIndex,
    /// PartCount and Payload, and the status label used by SubtreeDataResponse.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(22354);
        _cgen_str += ResponseStatus.ToString();
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(21992);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+PartIndex.ToString(StringLookup.GetString(23325));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31306);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+PartCount.ToString(StringLookup.GetString(23325));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31475);
        _cgen_str += Payload.ToString();

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }

    // Aliases of the GetXMLSubtreeFromConfiguration reply's fields: the status, the data with
    // its offset and length, the number of parts (the
    // 16-bit field after the status).
    public EnumCodec.GetXMLSubtreeFromConfigurationResponseStatus getXMLSubtreeFromConfigurationResponseStatus { get { return responseStatus; } set { responseStatus = value; } }
    public TimedBlock dataWithOffsetAndLength { get { return payload; } set { payload = value; } }
    public ushort numberOfMessages { get { return partIndex; } set { partIndex = value; } }
};



/// <summary>
/// Same shape as ShortBlock with a 32-byte cap: a count byte plus min(Count, 32) segment bytes.
/// TimestampRecord uses two of these.
/// </summary>
public class SegmentBlock
{
    public const uint MaxSegmentLength = 32;
    /// <summary>
    /// Count may exceed 32; it is written unchanged but followed by at most 32 bytes.
    /// </summary>
    private byte count;
    public byte Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
        }
    }
    
    private byte[] segments;
    public byte[] Segments
    {
        get
        {
            return segments;
        }
        set
        {
            segments = value;
        }
    }
    
    /// <summary>
    /// Allocates 32 bytes so ReadFrom can fill segments in place for any count byte it reads.
    /// </summary>
    public SegmentBlock()
    {
        segments = new byte[MaxSegmentLength];
    }
    
    /// <summary>
    /// Keeps the array by reference; it must hold at least min(count, 32) bytes.
    /// </summary>
    public SegmentBlock(byte count, byte[] segments)
    {
        this.count = count;
        this.segments = segments;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[GetSerialLength()];
        WriteTo(result,0);
        return result;
    }
    
    /// <summary>
    /// Writes the count byte, then the capped segment bytes, and returns the offset after the last
    /// one.
    /// </summary>
    public int WriteTo(byte[] dest, int offset)
    {
        offset = BigEndianCodec.WriteByte(dest,offset,Count);
        for(int _i=0;_i<Count && _i<MaxSegmentLength;_i++)
        {
            offset = BigEndianCodec.WriteByte(dest,offset,Segments[_i]);
        }
        return offset;
    }
    
    public static SegmentBlock FromBytes(byte[] source)
    {
        return FromBytes(source,0);
    }
    
    public static SegmentBlock FromBytes(byte[] source, int offset)
    {
        SegmentBlock result = new SegmentBlock();
        result.ReadFrom(source,offset);
        return result;
    }
    
    /// <summary>
    /// The count byte read here bounds the loop, which is how a reader knows where this block ends
    /// and the next field starts.
    /// </summary>
    public int ReadFrom(byte[] source,int offset)
    {
        offset = BigEndianCodec.ReadByte(source,offset,out count);
        for(int _i1=0;_i1<Count && _i1<MaxSegmentLength;_i1++)
        {
            offset = BigEndianCodec.ReadByte(source,offset,out segments[_i1]);
        }
        return offset;
    }
    
    /// <summary>
    /// Equals 1 + min(Count, 32). For example, Count = 32 gives 33, and Count = 5 gives 6.
    /// </summary>
    public int GetSerialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += Math.Min((int)Count, (int)MaxSegmentLength);
        return _cgen_length;
    }
    
    /// <summary>
    /// Count and segment bytes both use the 23495 format string, with the list opened by the 31441
    /// label and closed by 23479.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(22143);
        _cgen_str = _cgen_str+StringLookup.GetString(23326)+Count.ToString(StringLookup.GetString(23495));
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31441);
        string _trailer_1 = StringLookup.GetString(23497);
        for(int _i=0;_i<Count && _i<MaxSegmentLength;_i++)
        {
            _cgen_str += _trailer_1;
            _cgen_str = _cgen_str+StringLookup.GetString(23326)+Segments[_i].ToString(StringLookup.GetString(23495));
            _trailer_1 = StringLookup.GetString(23589);
        }
        _cgen_str += StringLookup.GetString(23479);

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }
};



/// <summary>
/// An options enum followed by two SegmentBlocks, Hash then Seal, each carrying its own count byte.
/// </summary>
public class TimestampRecord : IRecordSerializer
{
    private EnumCodec.StoreTimestampOptions options;
    public EnumCodec.StoreTimestampOptions Options
    {
        get
        {
            return options;
        }
        set
        {
            options = value;
        }
    }
    
    private SegmentBlock hash;
    public SegmentBlock Hash
    {
        get
        {
            return hash;
        }
        set
        {
            hash = value;
        }
    }
    
    private SegmentBlock seal;
    public SegmentBlock Seal
    {
        get
        {
            return seal;
        }
        set
        {
            seal = value;
        }
    }
    
    /// <summary>
    /// Creates both SegmentBlocks because deserialize reads into the existing Hash and Seal.
    /// </summary>
    public TimestampRecord()
    {
        hash = new SegmentBlock();
        seal = new SegmentBlock();
    }
    
    /// <summary>
    /// Keeps both SegmentBlocks by reference; passing the same instance twice would make Hash and
    /// Seal share contents.
    /// </summary>
    public TimestampRecord(EnumCodec.StoreTimestampOptions options, SegmentBlock hash, SegmentBlock seal)
    {
        this.options = options;
        this.hash = hash;
        this.seal = seal;
    }
    
    public byte[] ToBytes()
    {
        byte[] result = new byte[serialLength()];
        serialize(result,0);
        return result;
    }
    
    /// <summary>
    /// Hash is written before Seal. Because each carries a leading count, the reader can find the
    /// boundary between them without any extra length field.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteStoreTimestampOptions(_cgen_dest,_cgen_offset,Options);
        _cgen_offset = Hash.WriteTo(_cgen_dest,_cgen_offset);
        _cgen_offset = Seal.WriteTo(_cgen_dest,_cgen_offset);
        return _cgen_offset;
    }
    
    public static TimestampRecord FromBytes(byte[] data)
    {
        return FromBytes(data,0);
    }
    
    public static TimestampRecord FromBytes(byte[] data, int offset)
    {
        TimestampRecord result = new TimestampRecord();
        result.deserialize(data,offset);
        return result;
    }
    
    /// <summary>
    /// Must read Hash before Seal, matching serialize. Swapping the order would read each block's
    /// bytes into the other.
    /// </summary>
    public int deserialize(byte[] _cgen_src,int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadStoreTimestampOptions(_cgen_src,_cgen_offset,out options);
        _cgen_offset = Hash.ReadFrom(_cgen_src,_cgen_offset);
        _cgen_offset = Seal.ReadFrom(_cgen_src,_cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Equals the options size plus both block lengths. With options size s, Hash Count = 32 and
    /// Seal Count = 5, the total is s + 33 + 6.
    /// </summary>
    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += EnumCodec.GetStoreTimestampOptionsSize(Options);
        _cgen_length += Hash.GetSerialLength();
        _cgen_length += Seal.GetSerialLength();
        return _cgen_length;
    }
    
    /// <summary>
    /// Dumps the options with the enum's ToString, then nests each SegmentBlock's full dump after
    /// its own label, separated by 23589.
    /// </summary>
    public override string ToString()
    {
        string _cgen_str = StringLookup.GetString(23614);

        _cgen_str += StringLookup.GetString(22241);
        _cgen_str += Options.ToString();
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31429);
        _cgen_str += Hash.ToString();
        _cgen_str += StringLookup.GetString(23589);

        _cgen_str += StringLookup.GetString(31409);
        _cgen_str += Seal.ToString();

        _cgen_str += StringLookup.GetString(24020);

        return _cgen_str;
    }
};
