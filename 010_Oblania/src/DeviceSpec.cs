/*
 * Defines small record types that each turn a few fields into bytes and back, and that also give a
 * readable text form. Every type keeps the same contract. serialLength adds up the byte size of
 * the fields, and serialize writes them at a given offset and returns the offset just past them.
 * deserialize reads the same fields in the same order and returns the advanced offset, so several
 * records can be chained in one buffer. ToBytes sizes a new buffer with serialLength and writes
 * from offset zero. FromBytes builds a default instance and fills it with deserialize.
 */
using System;

using System.Text;


using System.Linq;


using Oblania.Generated;





/*    Class: ByteValue5    */

public class ByteValue5 : IRecordSerializer
{
    // members
    private byte _Value;
    //public fields for external access
    public byte Value { get { return _Value; } set { _Value = value; } }
    // constructors
    public ByteValue5() { }

    /// <summary>
    /// Stores the byte as given. Every value from 0 to 255 comes back unchanged after serialize and
    /// then deserialize.
    /// </summary>
    public ByteValue5(byte _value) { _Value = _value; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // The buffer is sized by serialLength, which is one byte here, so serialize fills it
        // exactly from offset 0 and leaves no spare room.
        byte[] buf = new byte[this.serialLength()];
        // The returned offset would be 1, and it is not needed because the buffer holds only this
        // record.
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static ByteValue5 FromBytes(byte[] src)
    {
        return ByteValue5.FromBytes(src, 0);
    }

    /// <summary>
    /// Reads one record starting at index. The caller gets the object but not the end offset, so to
    /// step past the record in a larger buffer, add serialLength or call deserialize directly.
    /// </summary>
    public static ByteValue5 FromBytes(byte[] src, int index)
    {
        // The parameterless constructor leaves Value at 0, and deserialize then overwrites it.
        ByteValue5 ret = new ByteValue5();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Value);
        // The returned offset is the input plus one, so 10 becomes 11 and is ready for the next
        // field.
        return _cgen_offset;
    }

    /// <summary>
    /// Overwrites Value in place from the byte at the offset and returns the offset one past it.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._Value);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // The size is fixed at the single Value byte, which matches the one write in serialize.
        ret += 1; // primitive field Value
        return ret;
    }

    public override string ToString()
    {
        // The text is built by joining fragments fetched from StringLookup by number. Value is
        // formatted with a format string that also comes from StringLookup.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(16616);
        ret = ret + StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: ExtendedAddressRecord    */

public class ExtendedAddressRecord : IRecordSerializer
{
    // members
    private byte _Channel;
    private ushort _ShortAddress;
    /// <summary>
    /// The nested address is written after the channel and short address. Its own serialLength
    /// decides how many bytes it adds.
    /// </summary>
    private OblaniaEUI64 _ExtendedAddress;
    //public fields for external access
    public byte Channel { get { return _Channel; } set { _Channel = value; } }
    public ushort ShortAddress { get { return _ShortAddress; } set { _ShortAddress = value; } }
    public OblaniaEUI64 ExtendedAddress { get { return _ExtendedAddress; } set { _ExtendedAddress = value; } }
    // constructors
    public ExtendedAddressRecord()
    {
        // Allocating the address here matters because deserialize fills the existing
        // ExtendedAddress in place rather than creating one. FromBytes relies on this.
        this._ExtendedAddress = new OblaniaEUI64();
    }

    /// <summary>
    /// Uses the given address object as the nested field, and later serialize and serialLength
    /// calls go through it.
    /// </summary>
    public ExtendedAddressRecord(byte _channel, ushort _shortAddress, OblaniaEUI64 _extendedAddress) { _Channel = _channel; _ShortAddress = _shortAddress; _ExtendedAddress = _extendedAddress; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // The size is 3 bytes plus whatever ExtendedAddress.serialLength reports. If the address
        // reports 8, the buffer is 11 bytes.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static ExtendedAddressRecord FromBytes(byte[] src)
    {
        return ExtendedAddressRecord.FromBytes(src, 0);
    }

    /// <summary>
    /// Uses the default constructor so that a nested address exists for deserialize to fill before
    /// reading starts at index.
    /// </summary>
    public static ExtendedAddressRecord FromBytes(byte[] src, int index)
    {
        ExtendedAddressRecord ret = new ExtendedAddressRecord();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Channel);
        // primitive field
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ShortAddress);
        // nested item
        _cgen_offset = ExtendedAddress.serialize(_cgen_dest, _cgen_offset);
        // The written layout is the channel byte, then the two-byte short address, then the nested
        // address. deserialize must read them in exactly this order, or every later field shifts.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._Channel);
        // primitive field
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this._ShortAddress);
        // nested item
        _cgen_offset = ExtendedAddress.deserialize(_cgen_src, _cgen_offset);
        // Returns the offset after the nested address. The number of bytes consumed is this value
        // minus the starting offset.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        ret += 1; // primitive field Channel
        ret += 2; // primitive field ShortAddress
        // The size comes from the nested item, so a change in the address size reaches ToBytes
        // without edits here.
        ret += ExtendedAddress.serialLength(); // nested item ExtendedAddress
        return ret;
    }

    public override string ToString()
    {
        // Each field is added as a label fragment and a formatted value, with a separator fragment
        // between fields. The nested address supplies its own text through its ToString.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(16656);
        ret = ret + StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23495));
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(17254);
        // ShortAddress uses a different format string from the byte-sized Channel.
        ret = ret + StringLookup.GetString(23326) + ShortAddress.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(18250);
        ret += ExtendedAddress.ToString();
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: DimmerPhaseModeValue    */

public class DimmerPhaseModeValue : IRecordSerializer
{
    // members
    private EnumCodec.TDimmerPhaseMode _Mode;
    //public fields for external access
    public EnumCodec.TDimmerPhaseMode Mode { get { return _Mode; } set { _Mode = value; } }
    // constructors
    public DimmerPhaseModeValue() { }

    /// <summary>
    /// Stores the enum value as given. Its byte size is decided later by EnumCodec from this value.
    /// </summary>
    public DimmerPhaseModeValue(EnumCodec.TDimmerPhaseMode _mode) { _Mode = _mode; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // serialLength asks EnumCodec for the size of the current Mode, so the buffer length
        // depends on the value set before this call.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static DimmerPhaseModeValue FromBytes(byte[] src)
    {
        return DimmerPhaseModeValue.FromBytes(src, 0);
    }

    public static DimmerPhaseModeValue FromBytes(byte[] src, int index)
    {
        DimmerPhaseModeValue ret = new DimmerPhaseModeValue();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Primitive Enum serialization
        _cgen_offset = EnumCodec.WriteDimmerPhaseMode(_cgen_dest, _cgen_offset, Mode);
        // Returns whatever offset EnumCodec.WriteDimmerPhaseMode reports, so that codec defines
        // how many bytes this record takes.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Primitive Enum deserialize
        _cgen_offset = EnumCodec.ReadDimmerPhaseMode(_cgen_src, _cgen_offset, out this._Mode);
        // The bytes consumed are set by EnumCodec.ReadDimmerPhaseMode, the read counterpart of the
        // write in serialize.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // The size is taken from the current Mode rather than a constant. Call this after Mode is
        // final, because serialize uses the same value.
        ret += EnumCodec.SizeOfDimmerPhaseMode(Mode); // primitive Enum Mode
        return ret;
    }

    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(17257);
        // The enum is added by string concatenation, which uses the enum's own ToString. The text
        // shows the member name, or the number when no name matches.
        ret += this.Mode;
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: ByteSetting    */

public class ByteSetting : IRecordSerializer
{
    // members
    private byte _Value;
    //public fields for external access
    public byte Value { get { return _Value; } set { _Value = value; } }
    // constructors
    public ByteSetting() { }

    /// <summary>
    /// Holds one byte with the same one-byte wire form as the other single-byte records here.
    /// </summary>
    public ByteSetting(byte _value) { _Value = _value; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // One byte is allocated, because serialLength is a constant 1.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static ByteSetting FromBytes(byte[] src)
    {
        return ByteSetting.FromBytes(src, 0);
    }

    /// <summary>
    /// The record starts at index, and only the byte at that position is read.
    /// </summary>
    public static ByteSetting FromBytes(byte[] src, int index)
    {
        ByteSetting ret = new ByteSetting();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Value);
        // The offset advances by exactly one.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._Value);
        // Returns the offset past the single byte, so a caller chaining records continues from
        // there.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // The constant 1 must stay equal to what serialize writes.
        ret += 1; // primitive field Value
        return ret;
    }

    public override string ToString()
    {
        // Uses its own label fragment with the shared byte format string.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(22349);
        ret = ret + StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: ByteLevel    */

public class ByteLevel : IRecordSerializer
{
    // members
    private byte _Level;
    //public fields for external access
    public byte Level { get { return _Level; } set { _Level = value; } }
    // constructors
    public ByteLevel() { }

    /// <summary>
    /// Any byte value is accepted, and there is no range check on Level.
    /// </summary>
    public ByteLevel(byte _level) { _Level = _level; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // Produces a one-byte array holding Level.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static ByteLevel FromBytes(byte[] src)
    {
        return ByteLevel.FromBytes(src, 0);
    }

    /// <summary>
    /// Reads Level from src[index] into a new instance.
    /// </summary>
    public static ByteLevel FromBytes(byte[] src, int index)
    {
        ByteLevel ret = new ByteLevel();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Level);
        // Returns the input offset plus one.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._Level);
        // Level is written straight into the field through the out parameter.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // The fixed one-byte size keeps ToBytes and serialize in step.
        ret += 1; // primitive field Level
        return ret;
    }

    public override string ToString()
    {
        // Level is printed with the byte format string from StringLookup between the opening and
        // closing fragments.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(21538);
        ret = ret + StringLookup.GetString(23326) + Level.ToString(StringLookup.GetString(23495));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: Int32Placeholder    */

public class Int32Placeholder : IRecordSerializer
{
    // members
    private int _Ignored;
    //public fields for external access
    public int Ignored { get { return _Ignored; } set { _Ignored = value; } }
    // constructors
    public Int32Placeholder() { }

    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // serialLength is zero, so this returns an empty array.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static Int32Placeholder FromBytes(byte[] src)
    {
        return Int32Placeholder.FromBytes(src, 0);
    }

    public static Int32Placeholder FromBytes(byte[] src, int index)
    {
        // deserialize consumes nothing, so the result has Ignored left at 0 whatever src holds.
        Int32Placeholder ret = new Int32Placeholder();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Writes no bytes and returns the offset unchanged. Ignored is not part of the byte form.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads nothing and leaves Ignored as it was, so the offset passes through unmoved when
        // this record sits among others.
        return _cgen_offset;
    }

    public int serialLength()
    {
        // Stays zero, which matches serialize writing nothing.
        int ret = 0;
        // empty class
        return ret;
    }

    public override string ToString()
    {
        // Holds only the opening and closing fragments, with no field text.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: Int32Value    */

public class Int32Value : IRecordSerializer
{
    // members
    private int _Value;
    //public fields for external access
    public int Value { get { return _Value; } set { _Value = value; } }
    // constructors
    public Int32Value() { }

    /// <summary>
    /// Any int, including negatives, is stored as given.
    /// </summary>
    public Int32Value(int _value) { _Value = _value; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // Allocates the four bytes reported by serialLength.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static Int32Value FromBytes(byte[] src)
    {
        return Int32Value.FromBytes(src, 0);
    }

    public static Int32Value FromBytes(byte[] src, int index)
    {
        Int32Value ret = new Int32Value();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteInt32(_cgen_dest, _cgen_offset, Value);
        // Writes four bytes through BigEndianCodec.WriteInt32, moving the offset from 0 to 4, for
        // example. A negative Value still takes exactly four bytes.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadInt32(_cgen_src, _cgen_offset, out this._Value);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // The four here must match the width written by WriteInt32.
        ret += 4; // primitive field Value
        return ret;
    }

    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(17232);
        // Unlike the other numeric records, Value uses the default ToString with no format string.
        // It prints as a signed decimal in the current culture.
        ret += Value.ToString();
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: ExtendedConfigRecord    */

public class ExtendedConfigRecord : IRecordSerializer
{
    /// <summary>
    /// Sets the upper bound on how many Words entries are written, read or printed, whatever Count
    /// says. It matches the 100-element array the default constructor allocates.
    /// </summary>
    public const uint MaxWordCount = 100;
    // members
    private InterfacePayload _Header;
    private ushort _FirstWord;
    private ushort _SecondWord;
    private byte _Flags;
    private uint _Timestamp;
    /// <summary>
    /// Count is a byte, so it can claim up to 255 words, while at most MaxWordCount of them are
    /// ever processed.
    /// </summary>
    private byte _Count;
    private ushort[] _Words;
    //public fields for external access
    public InterfacePayload Header { get { return _Header; } set { _Header = value; } }
    public ushort FirstWord { get { return _FirstWord; } set { _FirstWord = value; } }
    public ushort SecondWord { get { return _SecondWord; } set { _SecondWord = value; } }
    public byte Flags { get { return _Flags; } set { _Flags = value; } }
    public uint Timestamp { get { return _Timestamp; } set { _Timestamp = value; } }
    public byte Count { get { return _Count; } set { _Count = value; } }
    public ushort[] Words { get { return _Words; } set { _Words = value; } }
    // constructors
    public ExtendedConfigRecord()
    {
        // Header is created here because deserialize reads into the existing Header through
        // ReadFrom instead of replacing it.
        _Header = new InterfacePayload();
        // instantiation for arrays to allocate memory
        _Words = new ushort[100];
    }

    /// <summary>
    /// Keeps the header and array as passed. serialize reads Words[0] through
    /// Words[min(Count,100)-1], so the array must have at least that many entries.
    /// </summary>
    public ExtendedConfigRecord(InterfacePayload _header, ushort _firstWord, ushort _secondWord, byte _flags, uint _timestamp, byte _count, ushort[] _words) { _Header = _header; _FirstWord = _firstWord; _SecondWord = _secondWord; _Flags = _flags; _Timestamp = _timestamp; _Count = _count; _Words = _words; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // The buffer size is the header length, plus 10 fixed bytes, plus two bytes per word. For
        // example, Count 3 gives the header length plus 16.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static ExtendedConfigRecord FromBytes(byte[] src)
    {
        return ExtendedConfigRecord.FromBytes(src, 0);
    }

    public static ExtendedConfigRecord FromBytes(byte[] src, int index)
    {
        ExtendedConfigRecord ret = new ExtendedConfigRecord();
        // This works because the default constructor has prepared a 100-entry Words array and a
        // Header for deserialize to fill.
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // nested item
        _cgen_offset = Header.WriteTo(_cgen_dest, _cgen_offset);
        // primitive field
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, FirstWord);
        // primitive field
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SecondWord);
        // primitive field
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Flags);
        // primitive field
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Timestamp);
        // primitive field
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
        // array field
        for (int i = 0; i < Count && i < 100; i++)
        {
            // primitive array field
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Words[i]);
        }
        // The layout is the header, FirstWord, SecondWord, Flags, Timestamp, Count, then
        // min(Count, 100) two-byte words. Count is written as stored, so with Count 150 the byte
        // says 150 while 100 words follow.
        return _cgen_offset;
    }

    /// <summary>
    /// Fields are read back in the order serialize wrote them. The header is read through ReadFrom,
    /// the counterpart of the WriteTo call in serialize.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // nested item
        _cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
        // primitive field
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this._FirstWord);
        // primitive field
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this._SecondWord);
        // primitive field
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._Flags);
        // primitive field
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._Timestamp);
        // primitive field
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._Count);
        // array field
        for (int i = 0; i < Count && i < 100; i++)
        {
            // primitive array field
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this._Words[i]);
        }
        // Reads min(Count, 100) words into the existing Words array, so entries beyond that keep
        // their earlier contents. With Count 0, the offset stops right after the Count byte.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // The header reports its own size through GetSerializedLength, the length counterpart of
        // WriteTo.
        ret += Header.GetSerializedLength(); // nested item Header
        ret += 2; // primitive field FirstWord
        ret += 2; // primitive field SecondWord
        ret += 1; // primitive field Flags
        ret += 4; // primitive field Timestamp
        // The fixed fields after the header total 10 bytes: 2 + 2 + 1 + 4 + 1.
        ret += 1; // primitive field Count
        // array field
        ret += (int)System.Math.Min((uint)Count, ExtendedConfigRecord.MaxWordCount) * 2; // array primitive
        // The word part is clamped the same way as the loops. Count 20 adds 40 bytes, and Count
        // 255 adds 200.
        return ret;
    }

    public override string ToString()
    {
        // Prints each scalar field with a label and format string from StringLookup. The words
        // follow as a list wrapped in opening and closing fragments.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(17221);
        ret += Header.ToString();
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(17226);
        ret = ret + StringLookup.GetString(23326) + FirstWord.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(17202);
        ret = ret + StringLookup.GetString(23326) + SecondWord.ToString(StringLookup.GetString(23325));
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(18429);
        ret = ret + StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(20151);
        ret = ret + StringLookup.GetString(23326) + Timestamp.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(22143);
        ret = ret + StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23495));
        ret += StringLookup.GetString(23589);
        // array
        ret += StringLookup.GetString(17210);
        // The first word is preceded by this initial separator. After that, the separator switches
        // to the one used between fields, so no separator lands after the last word.
        string fsep = StringLookup.GetString(23497);
        // Uses the same bound as serialize, so the printed list matches the words that would be
        // written.
        for (int i = 0; i < Count && i < MaxWordCount; i++)
        {
            ret += fsep;
            ret = ret + StringLookup.GetString(23326) + Words[i].ToString(StringLookup.GetString(23325));
            fsep = StringLookup.GetString(23589);
        }
        ret += StringLookup.GetString(23479);
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: ByteFlag    */

public class ByteFlag : IRecordSerializer
{
    // members
    private byte _Flag;
    //public fields for external access
    public byte Flag { get { return _Flag; } set { _Flag = value; } }
    // constructors
    public ByteFlag() { }

    /// <summary>
    /// Stores the byte as is. No bits are checked or masked.
    /// </summary>
    public ByteFlag(byte _flag) { _Flag = _flag; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // The result is a single-byte array.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static ByteFlag FromBytes(byte[] src)
    {
        return ByteFlag.FromBytes(src, 0);
    }

    /// <summary>
    /// Reads only src[index].
    /// </summary>
    public static ByteFlag FromBytes(byte[] src, int index)
    {
        ByteFlag ret = new ByteFlag();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Flag);
        // Returns the offset one past the flag byte.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._Flag);
        // Returns the position after the flag, where a following record in the same buffer would
        // start.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // One byte, which matches the single write above.
        ret += 1; // primitive field Flag
        return ret;
    }

    public override string ToString()
    {
        // Flag is shown with the byte format string, not as separate bits.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(17185);
        ret = ret + StringLookup.GetString(23326) + Flag.ToString(StringLookup.GetString(23495));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: UInt32Value    */

public class UInt32Value : IRecordSerializer
{
    // members
    private uint _Value;
    //public fields for external access
    public uint Value { get { return _Value; } set { _Value = value; } }
    // constructors
    public UInt32Value() { }

    /// <summary>
    /// Accepts the full unsigned 32-bit range.
    /// </summary>
    public UInt32Value(uint _value) { _Value = _value; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // Allocates four bytes, the size serialLength reports for one uint.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static UInt32Value FromBytes(byte[] src)
    {
        return UInt32Value.FromBytes(src, 0);
    }

    public static UInt32Value FromBytes(byte[] src, int index)
    {
        UInt32Value ret = new UInt32Value();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value);
        // Advances the offset by four, so 8 becomes 12.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._Value);
        // Fills Value from the four bytes at the offset through ReadUInt32.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // The four must stay equal to the width that WriteUInt32 advances.
        ret += 4; // primitive field Value
        return ret;
    }

    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(17192);
        // The four-byte values share one format string, which differs from the one used for byte
        // fields.
        ret = ret + StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: UInt32Measure    */

public class UInt32Measure : IRecordSerializer
{
    // members
    private uint _Measurement;
    //public fields for external access
    public uint Measurement { get { return _Measurement; } set { _Measurement = value; } }
    // constructors
    public UInt32Measure() { }

    /// <summary>
    /// Stores the measurement as an unsigned 32-bit count, with no scaling applied.
    /// </summary>
    public UInt32Measure(uint _measurement) { _Measurement = _measurement; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // The array length is four, since the size does not depend on the value.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static UInt32Measure FromBytes(byte[] src)
    {
        return UInt32Measure.FromBytes(src, 0);
    }

    /// <summary>
    /// Reads four bytes beginning at index into Measurement.
    /// </summary>
    public static UInt32Measure FromBytes(byte[] src, int index)
    {
        UInt32Measure ret = new UInt32Measure();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Measurement);
        // The return value is the input offset plus four.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._Measurement);
        // Returns the offset after the four bytes just read.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // A constant four bytes, the same as the other uint records.
        ret += 4; // primitive field Measurement
        return ret;
    }

    public override string ToString()
    {
        // Uses the same label fragment as the watt-hour field in WatthourStatusReading, together
        // with the uint format string.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(17169);
        ret = ret + StringLookup.GetString(23326) + Measurement.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: AcdcWatthourStatusValue    */

public class AcdcWatthourStatusValue : IRecordSerializer
{
    // members
    private EnumCodec.AcdcWatthourStatus _Status;
    //public fields for external access
    public EnumCodec.AcdcWatthourStatus Status { get { return _Status; } set { _Status = value; } }
    // constructors
    public AcdcWatthourStatusValue() { }

    /// <summary>
    /// Holds only the status enum. Its wire size comes from EnumCodec.
    /// </summary>
    public AcdcWatthourStatusValue(EnumCodec.AcdcWatthourStatus _status) { _Status = _status; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // The buffer length follows the size EnumCodec gives for the current Status.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static AcdcWatthourStatusValue FromBytes(byte[] src)
    {
        return AcdcWatthourStatusValue.FromBytes(src, 0);
    }

    public static AcdcWatthourStatusValue FromBytes(byte[] src, int index)
    {
        AcdcWatthourStatusValue ret = new AcdcWatthourStatusValue();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Primitive Enum serialization
        _cgen_offset = EnumCodec.WriteAcdcWatthourStatus(_cgen_dest, _cgen_offset, Status);
        // The offset moves by however many bytes WriteAcdcWatthourStatus writes.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Primitive Enum deserialize
        _cgen_offset = EnumCodec.ReadAcdcWatthourStatus(_cgen_src, _cgen_offset, out this._Status);
        // The status is read straight into the field, and the codec decides how many bytes to
        // consume.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // Must be called with the Status that will be written, because the length is asked of
        // EnumCodec for that value.
        ret += EnumCodec.GetAcdcWatthourStatusLength(Status); // primitive Enum Status
        return ret;
    }

    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(19569);
        // Appends the enum's own text, its member name or its number.
        ret += this.Status;
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: WatthourStatusReading    */

public class WatthourStatusReading : IRecordSerializer
{
    // members
    private EnumCodec.AcdcWatthourStatus _Status;
    /// <summary>
    /// The watt-hour count follows the status in the byte layout.
    /// </summary>
    private uint _Watthours;
    //public fields for external access
    public EnumCodec.AcdcWatthourStatus Status { get { return _Status; } set { _Status = value; } }
    public uint Watthours { get { return _Watthours; } set { _Watthours = value; } }
    // constructors
    public WatthourStatusReading() { }

    /// <summary>
    /// Sets both fields. The total size is the status length plus four.
    /// </summary>
    public WatthourStatusReading(EnumCodec.AcdcWatthourStatus _status, uint _watthours) { _Status = _status; _Watthours = _watthours; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // Allocates the status length plus four bytes, for example 5 if the status takes one byte.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static WatthourStatusReading FromBytes(byte[] src)
    {
        return WatthourStatusReading.FromBytes(src, 0);
    }

    public static WatthourStatusReading FromBytes(byte[] src, int index)
    {
        WatthourStatusReading ret = new WatthourStatusReading();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Primitive Enum serialization
        _cgen_offset = EnumCodec.WriteAcdcWatthourStatus(_cgen_dest, _cgen_offset, Status);
        // primitive field
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Watthours);
        // The status comes first and the four-byte watt-hour value second. deserialize relies on
        // this order.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Primitive Enum deserialize
        _cgen_offset = EnumCodec.ReadAcdcWatthourStatus(_cgen_src, _cgen_offset, out this._Status);
        // primitive field
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._Watthours);
        // Returns the offset after the watt-hours, which sits at a variable distance from the
        // start because the status width comes from EnumCodec.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // The status size is asked of EnumCodec for the current value, then the fixed four bytes
        // for Watthours are added.
        ret += EnumCodec.GetAcdcWatthourStatusLength(Status); // primitive Enum Status
        ret += 4; // primitive field Watthours
        return ret;
    }

    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        // Prints the status as enum text, then a separator, then the watt-hours with the uint
        // format string.
        ret += StringLookup.GetString(21419);
        ret += this.Status;
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(17169);
        ret = ret + StringLookup.GetString(23326) + Watthours.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
/*    Class: UInt32Reading    */

public class UInt32Reading : IRecordSerializer
{
    // members
    private uint _Reading;
    //public fields for external access
    public uint Reading { get { return _Reading; } set { _Reading = value; } }
    // constructors
    public UInt32Reading() { }

    /// <summary>
    /// Stores any unsigned 32-bit reading as given.
    /// </summary>
    public UInt32Reading(uint _reading) { _Reading = _reading; }
    // convenience functions to wrap serialize/deserialize:
    public byte[] ToBytes()
    {
        // Produces a four-byte array.
        byte[] buf = new byte[this.serialLength()];
        this.serialize(buf, 0); // discard return
        return buf;
    }
    // convenience function to wrap constructor/deserialize:
    public static UInt32Reading FromBytes(byte[] src)
    {
        return UInt32Reading.FromBytes(src, 0);
    }

    /// <summary>
    /// Reads the four bytes at index into Reading.
    /// </summary>
    public static UInt32Reading FromBytes(byte[] src, int index)
    {
        UInt32Reading ret = new UInt32Reading();
        ret.deserialize(src, index); // discard return
        return ret;
    }
    // methods
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Reading);
        // Returns the offset four past the start.
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // primitive field
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._Reading);
        // Returns the position after the reading, ready for the next record.
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ret = 0;
        // Fixed at four bytes, the width WriteUInt32 uses.
        ret += 4; // primitive field Reading
        return ret;
    }

    public override string ToString()
    {
        // Uses its own label fragment with the shared uint format string.
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(17156);
        ret = ret + StringLookup.GetString(23326) + Reading.ToString(StringLookup.GetString(23549));
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
