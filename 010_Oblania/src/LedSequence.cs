using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class LedSequence : IFrameCodec
{

    /* Begin record members */
    public const UInt32 MaxLedStructs = 1;
    /// <summary>
    /// NumLeds is a count sent on the wire, but at most one LED struct is ever written, read or
    /// counted.
    /// </summary>
    private byte numLeds;
    private LedPeriodStruct[] ledStructs;
    public byte NumLeds { get { return numLeds; } set { numLeds = value; }}

    /// <summary>
    /// The array is exposed directly, so callers can replace or shorten it; a shorter array than
    /// the loop expects throws.
    /// </summary>
    public LedPeriodStruct[] LedStructs { get { return ledStructs; } set { ledStructs = value; }}
    /* End record members */

    public LedSequence()
    {
    // Begin constructor
    ledStructs = new LedPeriodStruct[1];
    // The default constructor fills the single slot so Deserialize has an object to read into.
    for(int cgen_i_1 = 0; cgen_i_1 < LedStructs.Length; cgen_i_1++)
    {
    LedStructs[cgen_i_1] = new LedPeriodStruct();
    }
    // End constructor
    }

    /// <summary>
    /// The array is stored as given, without copying or checking its length against NumLeds.
    /// </summary>
    public LedSequence(byte initialNumLeds, LedPeriodStruct[] initialLedStructs)
    {
    // Begin constructor
    numLeds = initialNumLeds;
    ledStructs = initialLedStructs;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize LedSequence into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write LedSequence
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, NumLeds);
        // The loop stops at the smaller of NumLeds and one, so a count of 0 writes only the count
        // byte and a count of 5 still writes one struct.
        for(int cgen_i_1 = 0; cgen_i_1 < NumLeds && cgen_i_1 < 1; cgen_i_1++)
        {
        _cgen_offset = LedStructs[cgen_i_1].Serialize(_cgen_dest, _cgen_offset);
        }
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize LedSequence object.
    /// </summary>
    public static LedSequence FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize LedSequence object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static LedSequence FromBytesAt(byte[] bytes, int offset)
    {
        LedSequence o = new LedSequence();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read LedSequence
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out numLeds);
        // The count byte is kept as read even when it exceeds one; only one struct is consumed, so
        // any further structs stay in the buffer.
        for(int cgen_i_1 = 0; cgen_i_1 < NumLeds && cgen_i_1 < 1; cgen_i_1++)
        {
        _cgen_offset = LedStructs[cgen_i_1].Deserialize(_cgen_src, _cgen_offset);
        }
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized LedSequence object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        int length = 0;
        // Begin length computation
        length++;
        // One count byte plus at most one struct; with NumLeds 0 the length is 1.
        for(int cgen_i_1 = 0; cgen_i_1 < NumLeds && cgen_i_1 < 1; cgen_i_1++)
        {
        length += LedStructs[cgen_i_1].SerialLength();
        }
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "numLeds: ";
        str += "0x" + NumLeds.ToString("x2");
        str += ", ";
        str += "ledStructs: ";
        string cgen_currentDelimiter_1 = "[";
        int cgen_itemLength_1;
        // The printed list shows at most one entry, matching what is serialised, even if NumLeds
        // is larger.
        for(cgen_itemLength_1 = 0; cgen_itemLength_1 < NumLeds && cgen_itemLength_1 < 1; 
            cgen_itemLength_1++)
        {
        str += cgen_currentDelimiter_1;
        str += LedStructs[cgen_itemLength_1].ToString();
        cgen_currentDelimiter_1 = ", ";
        }
        str += "]";
        // End ToString
        str += "}\n";
        return str;
    }
}
