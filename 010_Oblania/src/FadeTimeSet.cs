using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class FadeTimeSet : SerializableBase
{

    /* Begin record members */
    public const UInt32 FadeTimeCount = 4;
    /// <summary>
    /// The wire form always holds exactly four 16-bit values, whatever the array length.
    /// </summary>
    private UInt16[] fadeTimes;
    /// <summary>
    /// The array is exposed directly; replacing it with fewer than four entries makes serialising
    /// and reading throw.
    /// </summary>
    public UInt16[] FadeTimes { get { return fadeTimes; } set { fadeTimes = value; }}
    /* End record members */

    public FadeTimeSet()
    {
    // Begin constructor
    fadeTimes = new UInt16[4];
    // End constructor
    }

    /// <summary>
    /// The array is stored as given, not copied, and its length is not checked.
    /// </summary>
    public FadeTimeSet(UInt16[] initialFadeTimes)
    {
    // Begin constructor
    fadeTimes = initialFadeTimes;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize FadeTimeSet into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // Always eight bytes: four values of two bytes each.
        byte[] cgen_result = new byte[serialLength()];
        serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write FadeTimeSet
     * data into the specified array.
     */
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        for(int cgen_i_1 = 0; cgen_i_1 < 4; cgen_i_1++)
        {
        // The loop count is fixed at four, so extra array entries are never written.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, FadeTimes[cgen_i_1]);
        }
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize FadeTimeSet object.
    /// </summary>
    public static FadeTimeSet FromBytes(byte[] bytes)
    {
        // Eight bytes are needed from the start of the array.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize FadeTimeSet object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static FadeTimeSet FromBytesAt(byte[] bytes, int offset)
    {
        // The default constructor supplies the four-slot array that Deserialize fills.
        FadeTimeSet o = new FadeTimeSet();
        o.deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read FadeTimeSet
     * data from the specified array.
     */
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        for(int cgen_i_1 = 0; cgen_i_1 < 4; cgen_i_1++)
        {
        // Reads straight into the array slots, so an array shorter than four throws partway
        // through.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out fadeTimes[cgen_i_1]);
        }
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized FadeTimeSet object.  This can be
     * used by callers of serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int serialLength()
    {
        // Four values of two bytes give 4 × 2 = 8.
        int length = 0;
        // Begin length computation
        length += 8;
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "u16FadeTimeValues: ";
        string cgen_currentDelimiter_1 = "[";
        for(int cgen_itemLength_1 = 0; cgen_itemLength_1 < 4; 
            cgen_itemLength_1++)
        {
        str += cgen_currentDelimiter_1;
        // Each value prints as four hex digits, so 1000 shows as 0x03e8.
        str += "0x" + FadeTimes[cgen_itemLength_1].ToString("x4");
        cgen_currentDelimiter_1 = ", ";
        }
        str += "]";
        // End ToString
        str += "}\n";
        return str;
    }
}
