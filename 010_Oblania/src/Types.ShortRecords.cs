/*
 * Defines fixed-layout records of shorts, bytes and 32-bit integers, each of which turns itself
 * into bytes and back through BigEndianCodec helpers. Every type follows one pattern: GetSize
 * counts the bytes, ToBytes allocates exactly that many and calls WriteTo at offset zero, and
 * FromBytes or FromBytesAt build a default instance and fill it with ReadFrom. WriteTo and
 * ReadFrom take a start index and return the index just past the last value they handled, so
 * records can sit back to back in one buffer, as RecordArray and RecordArrayEnvelope do with
 * UIntUShortRecord. Fields are written and read in the same order, so each type's two methods must
 * stay in step. ToString builds text from strings fetched by number from StringLookup.
 */
using System.Text;

/// <summary>
/// Holds two ushort arrays serialized back to back, first array then second, as twenty bytes with
/// no length prefix, so a reader must already know there are five values per array.
/// </summary>
public class WordArrayPair
{
    /// <summary>
    /// The literal 5 in the default constructor, GetSize and ToString must match these lengths for
    /// the byte count, the loops and the allocated arrays to agree.
    /// </summary>
    public const uint FirstArrayLength = 5;
    public const uint SecondArrayLength = 5;

    /// <summary>
    /// Arrays are held by reference: the getters, setters and the second constructor share the
    /// caller's array, so ReadFrom writes into whatever array was handed in.
    /// </summary>
    ushort[] _firstValues;
    ushort[] _secondValues;

    public ushort[] FirstValues
    {
        get { return _firstValues; }
        set { _firstValues = value; }
    }

    public ushort[] SecondValues
    {
        get { return _secondValues; }
        set { _secondValues = value; }
    }

    public WordArrayPair()
    {
        // Both arrays are allocated at length five here; FromBytesAt depends on this because
        // ReadFrom writes into existing elements rather than creating arrays.
        _firstValues = new ushort[5];
        _secondValues = new ushort[5];
    }

    /// <summary>
    /// Stores the given arrays without copying or checking them; WriteTo and ReadFrom index
    /// elements 0 to 4 of each, so shorter arrays throw IndexOutOfRangeException and null ones
    /// throw NullReferenceException.
    /// </summary>
    public WordArrayPair(ushort[] firstValues, ushort[] secondValues)
    {
        _firstValues = firstValues;
        _secondValues = secondValues;
    }

    public byte[] ToBytes()
    {
        // Allocates exactly GetSize bytes (20 here) and serializes from offset zero; the end index
        // from WriteTo is discarded.
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    /// <summary>
    /// Writes the five first values, then the five second values, passing index from call to call
    /// so each value follows the previous one; starting at index 4 the data covers bytes 4 to 23
    /// and 24 is returned. The caller must leave room for 20 bytes from index.
    /// </summary>
    public int WriteTo(byte[] bytes, int index)
    {
        for (int i = 0; i < FirstArrayLength; i++)
        {
            index = BigEndianCodec.WriteUInt16(bytes, index, FirstValues[i]);
        }

        for (int i = 0; i < SecondArrayLength; i++)
        {
            index = BigEndianCodec.WriteUInt16(bytes, index, SecondValues[i]);
        }

        return index;
    }

    /// <summary>
    /// Reads from the start of the buffer; bytes past the ten values are not touched.
    /// </summary>
    public static WordArrayPair FromBytes(byte[] bytes)
    {
        return WordArrayPair.FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// Builds a default instance so both five-element arrays exist, then fills it; the end index
    /// from ReadFrom is dropped, so a caller that must keep reading past this record should call
    /// ReadFrom on its own instance.
    /// </summary>
    public static WordArrayPair FromBytesAt(byte[] bytes, int index)
    {
        WordArrayPair instance = new WordArrayPair();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    /// <summary>
    /// Overwrites the existing array elements in place through out arguments, in the order WriteTo
    /// uses, and returns the index just past the last value read.
    /// </summary>
    public int ReadFrom(byte[] bytes, int index)
    {
        for (int i = 0; i < FirstArrayLength; i++)
        {
            index = BigEndianCodec.ReadUInt16(bytes, index, out _firstValues[i]);
        }

        for (int i = 0; i < SecondArrayLength; i++)
        {
            index = BigEndianCodec.ReadUInt16(bytes, index, out _secondValues[i]);
        }

        return index;
    }

    /// <summary>
    /// Fixed at 20, which is two bytes per ushort times five, twice; it does not look at the actual
    /// array lengths.
    /// </summary>
    public int GetSize()
    {
        int length = 0;
        length += sizeof(ushort) * 5;
        length += sizeof(ushort) * 5;
        return length;
    }


    public override string ToString()
    {
        // Text is built by concatenation: a lead-in and a label from the lookup, then each value
        // with a looked-up prefix and a looked-up format string.
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(95153);
        string rsep = StringLookup.GetString(23497);
        // The separator starts as one looked-up string and is switched after the first value to
        // the string used between fields, so the first value gets a distinct opening and later
        // values get the separator.
        for (int i = 0; i < 5; i++)
        {
            buf += rsep;
            buf += StringLookup.GetString(23326) + this.FirstValues[i].ToString(StringLookup.GetString(23325));
            rsep = StringLookup.GetString(23589);
        }
        // Closes the first list, adds the field separator and the second label, and then the
        // second list repeats the same separator scheme.
        buf += StringLookup.GetString(23479);
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(95140);
        string vsep = StringLookup.GetString(23497);
        for (int i = 0; i < 5; i++)
        {
            buf += vsep;
            buf += StringLookup.GetString(23326) + this.SecondValues[i].ToString(StringLookup.GetString(23325));
            vsep = StringLookup.GetString(23589);
        }
        buf += StringLookup.GetString(23479);
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
/// <summary>
/// Two ushorts laid out back to back in four bytes.
/// </summary>
public class UShortPair
{
    ushort _firstValue;
    ushort _secondValue;

    public ushort FirstValue
    {
        get { return _firstValue; }
        set { _firstValue = value; }
    }

    public ushort SecondValue
    {
        get { return _secondValue; }
        set { _secondValue = value; }
    }

    public UShortPair()
    {
    }

    public UShortPair(ushort firstValue, ushort secondValue)
    {
        _firstValue = firstValue;
        _secondValue = secondValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    /// <summary>
    /// Writes the first value, then the second; starting from index 0 it returns 4.
    /// </summary>
    public int WriteTo(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteUInt16(bytes, index, _firstValue);
        index = BigEndianCodec.WriteUInt16(bytes, index, _secondValue);
        return index;
    }

    public static UShortPair FromBytes(byte[] bytes)
    {
        return UShortPair.FromBytesAt(bytes, 0);
    }

    public static UShortPair FromBytesAt(byte[] bytes, int index)
    {
        UShortPair instance = new UShortPair();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    public int ReadFrom(byte[] bytes, int index)
    {
        // Reads into the fields in the order WriteTo writes them; swapping the order on either
        // side would exchange the two values on a round trip.
        index = BigEndianCodec.ReadUInt16(bytes, index, out _firstValue);
        index = BigEndianCodec.ReadUInt16(bytes, index, out _secondValue);
        return index;
    }

    public int GetSize()
    {
        int length = 0;
        length += sizeof(ushort);
        length += sizeof(ushort);
        return length;
    }


    /// <summary>
    /// Each field is a label, a prefix string and the value formatted with a looked-up format
    /// string, with the field separator between the two fields.
    /// </summary>
    public override string ToString()
    {
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(95531);
        buf += StringLookup.GetString(23326) + this.FirstValue.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(95511);
        buf += StringLookup.GetString(23326) + this.SecondValue.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
/// <summary>
/// Three ushorts in six bytes, written and read in declaration order.
/// </summary>
public class UShortTriple
{
    ushort _firstValue;
    ushort _secondValue;
    ushort _thirdValue;

    public ushort FirstValue
    {
        get { return _firstValue; }
        set { _firstValue = value; }
    }

    public ushort SecondValue
    {
        get { return _secondValue; }
        set { _secondValue = value; }
    }

    public ushort ThirdValue
    {
        get { return _thirdValue; }
        set { _thirdValue = value; }
    }

    public UShortTriple()
    {
    }

    public UShortTriple(ushort firstValue, ushort secondValue, ushort thirdValue)
    {
        _firstValue = firstValue;
        _secondValue = secondValue;
        _thirdValue = thirdValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    public int WriteTo(byte[] bytes, int index)
    {
        // Starting at index 10, the three values take bytes 10–11, 12–13 and 14–15, and 16 is
        // returned.
        index = BigEndianCodec.WriteUInt16(bytes, index, _firstValue);
        index = BigEndianCodec.WriteUInt16(bytes, index, _secondValue);
        index = BigEndianCodec.WriteUInt16(bytes, index, _thirdValue);
        return index;
    }

    public static UShortTriple FromBytes(byte[] bytes)
    {
        return UShortTriple.FromBytesAt(bytes, 0);
    }

    public static UShortTriple FromBytesAt(byte[] bytes, int index)
    {
        UShortTriple instance = new UShortTriple();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    public int ReadFrom(byte[] bytes, int index)
    {
        // Mirrors WriteTo field for field, so the third value read is always the third value
        // written.
        index = BigEndianCodec.ReadUInt16(bytes, index, out _firstValue);
        index = BigEndianCodec.ReadUInt16(bytes, index, out _secondValue);
        index = BigEndianCodec.ReadUInt16(bytes, index, out _thirdValue);
        return index;
    }

    public int GetSize()
    {
        int length = 0;
        length += sizeof(ushort);
        length += sizeof(ushort);
        length += sizeof(ushort);
        return length;
    }


    public override string ToString()
    {
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(95147);
        buf += StringLookup.GetString(23326) + this.FirstValue.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(95127);
        buf += StringLookup.GetString(23326) + this.SecondValue.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(95123);
        buf += StringLookup.GetString(23326) + this.ThirdValue.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
/// <summary>
/// Interleaves ushort and byte fields with no padding: the first short at offsets 0–1, a byte at 2,
/// the second short at 3–4 and a byte at 5, six bytes in all.
/// </summary>
public class ShortByteRecord
{
    ushort _firstShort;
    byte _firstByte;
    ushort _secondShort;
    byte _secondByte;

    public ushort FirstShort
    {
        get { return _firstShort; }
        set { _firstShort = value; }
    }

    public byte FirstByte
    {
        get { return _firstByte; }
        set { _firstByte = value; }
    }

    public ushort SecondShort
    {
        get { return _secondShort; }
        set { _secondShort = value; }
    }

    public byte SecondByte
    {
        get { return _secondByte; }
        set { _secondByte = value; }
    }

    public ShortByteRecord()
    {
    }

    public ShortByteRecord(ushort firstShort, byte firstByte, ushort secondShort, byte secondByte)
    {
        _firstShort = firstShort;
        _firstByte = firstByte;
        _secondShort = secondShort;
        _secondByte = secondByte;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    /// <summary>
    /// The order of these calls defines the byte layout; ReadFrom and GetSize must list the same
    /// fields in the same order.
    /// </summary>
    public int WriteTo(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteUInt16(bytes, index, _firstShort);
        index = BigEndianCodec.WriteByte(bytes, index, _firstByte);
        index = BigEndianCodec.WriteUInt16(bytes, index, _secondShort);
        index = BigEndianCodec.WriteByte(bytes, index, _secondByte);
        return index;
    }

    public static ShortByteRecord FromBytes(byte[] bytes)
    {
        return ShortByteRecord.FromBytesAt(bytes, 0);
    }

    public static ShortByteRecord FromBytesAt(byte[] bytes, int index)
    {
        ShortByteRecord instance = new ShortByteRecord();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    public int ReadFrom(byte[] bytes, int index)
    {
        // Each call reads a value of the same width WriteTo wrote at that position, byte helpers
        // for the byte fields and UInt16 helpers for the shorts.
        index = BigEndianCodec.ReadUInt16(bytes, index, out _firstShort);
        index = BigEndianCodec.ReadByte(bytes, index, out _firstByte);
        index = BigEndianCodec.ReadUInt16(bytes, index, out _secondShort);
        index = BigEndianCodec.ReadByte(bytes, index, out _secondByte);
        return index;
    }

    public int GetSize()
    {
        int length = 0;
        length += sizeof(ushort);
        length += sizeof(byte);
        length += sizeof(ushort);
        length += sizeof(byte);
        return length;
    }


    /// <summary>
    /// Byte fields take their format string from a different lookup than the ushort fields do;
    /// otherwise the label, prefix and separator pattern matches the other records.
    /// </summary>
    public override string ToString()
    {
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(95135);
        buf += StringLookup.GetString(23326) + this.FirstShort.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(95114);
        buf += StringLookup.GetString(23326) + this.FirstByte.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93293);
        buf += StringLookup.GetString(23326) + this.SecondShort.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93275);
        buf += StringLookup.GetString(23326) + this.SecondByte.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
/// <summary>
/// Packs nine fields of mixed widths into 14 bytes: a ushort, five bytes, a uint, a byte and a
/// signed short.
/// </summary>
public class MixedHeader
{
    ushort _firstShort;
    byte _byte1;
    byte _byte2;
    byte _byte3;
    byte _byte4;
    byte _byte5;
    uint _uintValue;
    byte _byte6;
    short _shortValue;

    public ushort FirstShort
    {
        get { return _firstShort; }
        set { _firstShort = value; }
    }

    public byte Byte1
    {
        get { return _byte1; }
        set { _byte1 = value; }
    }

    public byte Byte2
    {
        get { return _byte2; }
        set { _byte2 = value; }
    }

    public byte Byte3
    {
        get { return _byte3; }
        set { _byte3 = value; }
    }

    public byte Byte4
    {
        get { return _byte4; }
        set { _byte4 = value; }
    }

    public byte Byte5
    {
        get { return _byte5; }
        set { _byte5 = value; }
    }

    public uint UIntValue
    {
        get { return _uintValue; }
        set { _uintValue = value; }
    }

    public byte Byte6
    {
        get { return _byte6; }
        set { _byte6 = value; }
    }

    public short ShortValue
    {
        get { return _shortValue; }
        set { _shortValue = value; }
    }

    public MixedHeader()
    {
    }

    /// <summary>
    /// Parameters follow the serialization order, so a positional call lines up with the byte
    /// layout.
    /// </summary>
    public MixedHeader(ushort firstShort, byte byte1, byte byte2, byte byte3, byte byte4, byte byte5, uint uintValue, byte byte6, short shortValue)
    {
        _firstShort = firstShort;
        _byte1 = byte1;
        _byte2 = byte2;
        _byte3 = byte3;
        _byte4 = byte4;
        _byte5 = byte5;
        _uintValue = uintValue;
        _byte6 = byte6;
        _shortValue = shortValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    /// <summary>
    /// Starting at index 3, FirstShort takes bytes 3–4, Byte1 to Byte5 take 5–9, UIntValue 10–13,
    /// Byte6 14 and ShortValue 15–16, and 17 is returned.
    /// </summary>
    public int WriteTo(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteUInt16(bytes, index, _firstShort);
        index = BigEndianCodec.WriteByte(bytes, index, _byte1);
        index = BigEndianCodec.WriteByte(bytes, index, _byte2);
        index = BigEndianCodec.WriteByte(bytes, index, _byte3);
        index = BigEndianCodec.WriteByte(bytes, index, _byte4);
        index = BigEndianCodec.WriteByte(bytes, index, _byte5);
        index = BigEndianCodec.WriteUInt32(bytes, index, _uintValue);
        index = BigEndianCodec.WriteByte(bytes, index, _byte6);
        // ShortValue is signed, so it goes through the Int16 writer rather than the UInt16 one
        // used for FirstShort.
        index = BigEndianCodec.WriteInt16(bytes, index, _shortValue);
        return index;
    }

    public static MixedHeader FromBytes(byte[] bytes)
    {
        return MixedHeader.FromBytesAt(bytes, 0);
    }

    public static MixedHeader FromBytesAt(byte[] bytes, int index)
    {
        MixedHeader instance = new MixedHeader();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    /// <summary>
    /// Fields are assigned one at a time in WriteTo's order, so if a call fails part way the
    /// earlier fields already hold new values.
    /// </summary>
    public int ReadFrom(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadUInt16(bytes, index, out _firstShort);
        index = BigEndianCodec.ReadByte(bytes, index, out _byte1);
        index = BigEndianCodec.ReadByte(bytes, index, out _byte2);
        index = BigEndianCodec.ReadByte(bytes, index, out _byte3);
        index = BigEndianCodec.ReadByte(bytes, index, out _byte4);
        index = BigEndianCodec.ReadByte(bytes, index, out _byte5);
        index = BigEndianCodec.ReadUInt32(bytes, index, out _uintValue);
        index = BigEndianCodec.ReadByte(bytes, index, out _byte6);
        index = BigEndianCodec.ReadInt16(bytes, index, out _shortValue);
        return index;
    }

    /// <summary>
    /// Sums to 14: 2 + 5 × 1 + 4 + 1 + 2.
    /// </summary>
    public int GetSize()
    {
        int length = 0;
        length += sizeof(ushort);
        length += sizeof(byte);
        length += sizeof(byte);
        length += sizeof(byte);
        length += sizeof(byte);
        length += sizeof(byte);
        length += sizeof(uint);
        length += sizeof(byte);
        length += sizeof(short);
        return length;
    }


    public override string ToString()
    {
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(93245);
        buf += StringLookup.GetString(23326) + this.FirstShort.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93227);
        buf += StringLookup.GetString(23326) + this.Byte1.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93189);
        buf += StringLookup.GetString(23326) + this.Byte2.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93431);
        buf += StringLookup.GetString(23326) + this.Byte3.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93412);
        buf += StringLookup.GetString(23326) + this.Byte4.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93396);
        buf += StringLookup.GetString(23326) + this.Byte5.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93382);
        buf += StringLookup.GetString(23326) + this.UIntValue.ToString(StringLookup.GetString(23549));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93365);
        buf += StringLookup.GetString(23326) + this.Byte6.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93358);
        // ShortValue is appended with the default ToString and no prefix or format lookup, unlike
        // every other field in this record.
        buf += this.ShortValue.ToString();
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
/// <summary>
/// Same layout as WordArrayPair but with signed shorts: five Int16 values, then five more, 20
/// bytes, written through the Int16 helpers.
/// </summary>
public class ShortArrayPair
{
    public const uint FirstArrayLength = 5;
    public const uint SecondArrayLength = 5;

    short[] _firstValues;
    short[] _secondValues;

    public short[] FirstValues
    {
        get { return _firstValues; }
        set { _firstValues = value; }
    }

    public short[] SecondValues
    {
        get { return _secondValues; }
        set { _secondValues = value; }
    }

    public ShortArrayPair()
    {
        // Allocates both five-element arrays, which FromBytesAt relies on because ReadFrom only
        // fills existing elements.
        _firstValues = new short[5];
        _secondValues = new short[5];
    }

    /// <summary>
    /// Keeps the caller's arrays as they are; each must hold at least five elements for WriteTo and
    /// ReadFrom to index 0 through 4.
    /// </summary>
    public ShortArrayPair(short[] firstValues, short[] secondValues)
    {
        _firstValues = firstValues;
        _secondValues = secondValues;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    public int WriteTo(byte[] bytes, int index)
    {
        for (int i = 0; i < FirstArrayLength; i++)
        {
            index = BigEndianCodec.WriteInt16(bytes, index, FirstValues[i]);
        }

        for (int i = 0; i < SecondArrayLength; i++)
        {
            index = BigEndianCodec.WriteInt16(bytes, index, SecondValues[i]);
        }

        return index;
    }

    public static ShortArrayPair FromBytes(byte[] bytes)
    {
        return ShortArrayPair.FromBytesAt(bytes, 0);
    }

    public static ShortArrayPair FromBytesAt(byte[] bytes, int index)
    {
        ShortArrayPair instance = new ShortArrayPair();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    /// <summary>
    /// Writes decoded values straight into the current arrays, so arrays replaced through the
    /// setters must still hold at least five elements each.
    /// </summary>
    public int ReadFrom(byte[] bytes, int index)
    {
        for (int i = 0; i < FirstArrayLength; i++)
        {
            index = BigEndianCodec.ReadInt16(bytes, index, out _firstValues[i]);
        }

        for (int i = 0; i < SecondArrayLength; i++)
        {
            index = BigEndianCodec.ReadInt16(bytes, index, out _secondValues[i]);
        }

        return index;
    }

    public int GetSize()
    {
        int length = 0;
        length += sizeof(short) * 5;
        length += sizeof(short) * 5;
        return length;
    }


    /// <summary>
    /// Unlike WordArrayPair, values are appended with the default ToString and no prefix string;
    /// the separators follow the same first-versus-rest scheme.
    /// </summary>
    public override string ToString()
    {
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(95531);
        string rsep = StringLookup.GetString(23497);
        for (int i = 0; i < 5; i++)
        {
            buf += rsep;
            buf += this.FirstValues[i].ToString();
            rsep = StringLookup.GetString(23589);
        }
        buf += StringLookup.GetString(23479);
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(95511);
        string vsep = StringLookup.GetString(23497);
        for (int i = 0; i < 5; i++)
        {
            buf += vsep;
            buf += this.SecondValues[i].ToString();
            vsep = StringLookup.GetString(23589);
        }
        buf += StringLookup.GetString(23479);
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
/// <summary>
/// Two uints followed by a ushort, ten bytes in all; RecordArray serializes four of these in a row.
/// </summary>
public class UIntUShortRecord
{
    uint _firstUInt;
    uint _secondUInt;
    ushort _thirdUShort;

    public uint FirstUInt
    {
        get { return _firstUInt; }
        set { _firstUInt = value; }
    }

    public uint SecondUInt
    {
        get { return _secondUInt; }
        set { _secondUInt = value; }
    }

    public ushort ThirdUShort
    {
        get { return _thirdUShort; }
        set { _thirdUShort = value; }
    }

    public UIntUShortRecord()
    {
    }

    public UIntUShortRecord(uint firstUInt, uint secondUInt, ushort thirdUShort)
    {
        _firstUInt = firstUInt;
        _secondUInt = secondUInt;
        _thirdUShort = thirdUShort;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    public int WriteTo(byte[] bytes, int index)
    {
        // When RecordArray writes from offset 0, its second element starts at 10: FirstUInt takes
        // 10–13, SecondUInt 14–17, ThirdUShort 18–19, and 20 is returned.
        index = BigEndianCodec.WriteUInt32(bytes, index, _firstUInt);
        index = BigEndianCodec.WriteUInt32(bytes, index, _secondUInt);
        index = BigEndianCodec.WriteUInt16(bytes, index, _thirdUShort);
        return index;
    }

    public static UIntUShortRecord FromBytes(byte[] bytes)
    {
        return UIntUShortRecord.FromBytesAt(bytes, 0);
    }

    public static UIntUShortRecord FromBytesAt(byte[] bytes, int index)
    {
        UIntUShortRecord instance = new UIntUShortRecord();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    public int ReadFrom(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadUInt32(bytes, index, out _firstUInt);
        index = BigEndianCodec.ReadUInt32(bytes, index, out _secondUInt);
        index = BigEndianCodec.ReadUInt16(bytes, index, out _thirdUShort);
        return index;
    }

    public int GetSize()
    {
        int length = 0;
        length += sizeof(uint);
        length += sizeof(uint);
        length += sizeof(ushort);
        return length;
    }


    public override string ToString()
    {
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(93329);
        buf += StringLookup.GetString(23326) + this.FirstUInt.ToString(StringLookup.GetString(23549));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93313);
        buf += StringLookup.GetString(23326) + this.SecondUInt.ToString(StringLookup.GetString(23549));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93557);
        buf += StringLookup.GetString(23326) + this.ThirdUShort.ToString(StringLookup.GetString(23325));
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
/// <summary>
/// A fixed run of four UIntUShortRecord values with no count or separator in the bytes, 40 bytes in
/// all.
/// </summary>
public class RecordArray
{
    /// <summary>
    /// WriteTo, ReadFrom, GetSize and ToString loop to the literal 4, so Elements must hold at
    /// least four non-null records.
    /// </summary>
    public const uint ElementCount = 4;
    UIntUShortRecord[] _elements;
    public UIntUShortRecord[] Elements
    {
        get { return _elements; }
        set { _elements = value; }
    }

    public RecordArray()
    {
        // Fills every slot with a default record; without this ReadFrom would call into null
        // elements, since it reads into existing records instead of creating them.
        _elements = new UIntUShortRecord[4];
        for (int i = 0; i < Elements.Length; i++)
        {
            Elements[i] = new UIntUShortRecord();
        }
    }

    /// <summary>
    /// Keeps the caller's array as it is; a null entry, or fewer than four entries, makes the
    /// serialization loops throw.
    /// </summary>
    public RecordArray(UIntUShortRecord[] elements)
    {
        _elements = elements;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    public int WriteTo(byte[] bytes, int index)
    {
        // Delegates to each element's WriteTo and passes the returned index on, so the records sit
        // back to back: from 0 they take 0–9, 10–19, 20–29 and 30–39, and 40 is returned.
        for (int i = 0; i < 4; i++)
        {
            index = Elements[i].WriteTo(bytes, index);
        }

        return index;
    }

    public static RecordArray FromBytes(byte[] bytes)
    {
        return RecordArray.FromBytesAt(bytes, 0);
    }

    public static RecordArray FromBytesAt(byte[] bytes, int index)
    {
        RecordArray instance = new RecordArray();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    public int ReadFrom(byte[] bytes, int index)
    {
        // Fills the existing element objects in place, so references a caller took from Elements
        // see the new values.
        for (int i = 0; i < 4; i++)
        {
            index = Elements[i].ReadFrom(bytes, index);
        }

        return index;
    }

    public int GetSize()
    {
        int length = 0;
        // Asks each element for its size rather than multiplying, which gives 40 because every
        // UIntUShortRecord reports 10.
        for (int i = 0; i < 4; i++)
        {
            length += Elements[i].GetSize();
        }
        return length;
    }


    /// <summary>
    /// Nests each element's own ToString in the list, with the same first-versus-rest separator
    /// scheme the array types use.
    /// </summary>
    public override string ToString()
    {
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(19523);
        string rsep = StringLookup.GetString(23497);
        for (int i = 0; i < 4; i++)
        {
            buf += rsep;
            buf += this.Elements[i].ToString();
            rsep = StringLookup.GetString(23589);
        }
        buf += StringLookup.GetString(23479);
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
/// <summary>
/// Wraps a RecordArray followed by two bytes, 42 bytes in all.
/// </summary>
public class RecordArrayEnvelope
{
    RecordArray _records;
    byte _firstByte;
    byte _secondByte;

    public RecordArray Records
    {
        get { return _records; }
        set { _records = value; }
    }

    public byte FirstByte
    {
        get { return _firstByte; }
        set { _firstByte = value; }
    }

    public byte SecondByte
    {
        get { return _secondByte; }
        set { _secondByte = value; }
    }

    public RecordArrayEnvelope()
    {
        // Creates the nested RecordArray, which in turn creates its four records, so a default
        // envelope is ready for ReadFrom.
        _records = new RecordArray();
    }

    /// <summary>
    /// The given RecordArray is stored by reference; if it is null, WriteTo, ReadFrom, GetSize and
    /// ToString throw when they call into Records.
    /// </summary>
    public RecordArrayEnvelope(RecordArray records, byte firstByte, byte secondByte)
    {
        _records = records;
        _firstByte = firstByte;
        _secondByte = secondByte;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[GetSize()];
        this.WriteTo(bytes, 0);

        return bytes;
    }

    public int WriteTo(byte[] bytes, int index)
    {
        // Writes the nested records first and continues from the index they return, so from offset
        // 0 the two bytes land at 40 and 41 and 42 is returned.
        index = Records.WriteTo(bytes, index);
        index = BigEndianCodec.WriteByte(bytes, index, _firstByte);
        index = BigEndianCodec.WriteByte(bytes, index, _secondByte);
        return index;
    }

    public static RecordArrayEnvelope FromBytes(byte[] bytes)
    {
        return RecordArrayEnvelope.FromBytesAt(bytes, 0);
    }

    public static RecordArrayEnvelope FromBytesAt(byte[] bytes, int index)
    {
        RecordArrayEnvelope instance = new RecordArrayEnvelope();
        instance.ReadFrom(bytes, index);

        return instance;
    }

    public int ReadFrom(byte[] bytes, int index)
    {
        // Reads the records in place into the existing RecordArray, then the two trailing bytes,
        // in the order WriteTo uses.
        index = Records.ReadFrom(bytes, index);
        index = BigEndianCodec.ReadByte(bytes, index, out _firstByte);
        index = BigEndianCodec.ReadByte(bytes, index, out _secondByte);
        return index;
    }

    public int GetSize()
    {
        int length = 0;
        // Adds the nested array's computed size (40) to the two bytes, so the total follows any
        // change in RecordArray's layout.
        length += Records.GetSize();
        length += sizeof(byte);
        length += sizeof(byte);
        return length;
    }


    public override string ToString()
    {
        string buf = StringLookup.GetString(23614);
        buf += StringLookup.GetString(93561);
        // Embeds the nested RecordArray's full text after its label, then the two bytes with the
        // same prefix and byte-format lookups used elsewhere.
        buf += this.Records.ToString();
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93525);
        buf += StringLookup.GetString(23326) + this.FirstByte.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(23589);
        buf += StringLookup.GetString(93519);
        buf += StringLookup.GetString(23326) + this.SecondByte.ToString(StringLookup.GetString(23495));
        buf += StringLookup.GetString(24020);
        return buf;
    }
}
