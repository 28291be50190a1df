using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
using DmxFixtureType = EnumCodec.DmxFixtureType;
// End type imports
public class DmxFixture : SerializableBase
{

    /* Begin record members */
    public const UInt32 WordOffsetCount = 4;
    /// <summary>
    /// The fixture type is written first through EnumCodec, so its width decides where the offsets
    /// start.
    /// </summary>
    private EnumCodec.DmxFixtureType fixtureType;
    /// <summary>
    /// Exactly four offset bytes are written and read, whatever the array length.
    /// </summary>
    private Byte[] wordOffsets;
    public EnumCodec.DmxFixtureType FixtureType { get { return fixtureType; } set { fixtureType = value; }}

    /// <summary>
    /// The array is exposed directly; fewer than four entries makes serialising and reading throw.
    /// </summary>
    public Byte[] WordOffsets { get { return wordOffsets; } set { wordOffsets = value; }}
    /* End record members */

    public DmxFixture()
    {
    // Begin constructor
    wordOffsets = new Byte[4];
    // End constructor
    }

    /// <summary>
    /// The offsets array is stored as given, not copied or checked.
    /// </summary>
    public DmxFixture(EnumCodec.DmxFixtureType initialFixtureType, Byte[] initialWordOffsets)
    {
    // Begin constructor
    fixtureType = initialFixtureType;
    wordOffsets = initialWordOffsets;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize DmxFixture into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // The size is the fixture type's width plus four offset bytes.
        byte[] cgen_result = new byte[serialLength()];
        serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write DmxFixture
     * data into the specified array.
     */
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = EnumCodec.WriteDmxFixtureType(_cgen_dest, _cgen_offset, FixtureType);
        // The offsets follow the fixture type, and the reader expects this order.
        for(int cgen_i_1 = 0; cgen_i_1 < 4; cgen_i_1++)
        {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, WordOffsets[cgen_i_1]);
        }
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize DmxFixture object.
    /// </summary>
    public static DmxFixture FromBytes(byte[] bytes)
    {
        // Reads from the start of the array.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize DmxFixture object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static DmxFixture FromBytesAt(byte[] bytes, int offset)
    {
        // The default constructor supplies the four-slot array that Deserialize fills.
        DmxFixture o = new DmxFixture();
        o.deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read DmxFixture
     * data from the specified array.
     */
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = EnumCodec.ReadDmxFixtureType(_cgen_src, _cgen_offset, out fixtureType);
        // Offsets are read straight into the array after the fixture type.
        for(int cgen_i_1 = 0; cgen_i_1 < 4; cgen_i_1++)
        {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out wordOffsets[cgen_i_1]);
        }
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized DmxFixture object.  This can be
     * used by callers of serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int serialLength()
    {
        int length = 0;
        // Begin length computation
        length += EnumCodec.GetDmxFixtureTypeSize(FixtureType);
        // Four offset bytes; for example a one-byte fixture type gives 5 in total.
        length += 4;
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "fixtureType: ";
        str += FixtureType.ToString();
        str += ", ";
        str += "wordOffsets: ";
        string cgen_currentDelimiter_1 = "[";
        for(int cgen_itemLength_1 = 0; cgen_itemLength_1 < 4; 
            cgen_itemLength_1++)
        {
        str += cgen_currentDelimiter_1;
        // Each offset prints as two hex digits, so 12 shows as 0x0c.
        str += "0x" + WordOffsets[cgen_itemLength_1].ToString("x2");
        cgen_currentDelimiter_1 = ", ";
        }
        str += "]";
        // End ToString
        str += "}\n";
        return str;
    }
}
