using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
using TAuxBoardLEDColorMask = AuxBoardProtocol.TAuxBoardLEDColorMask;
// End type imports
public class LedPeriodStruct : IFrameCodec
{

    /* Begin record members */
    private UInt16 periodMs;
    /// <summary>
    /// The colour mask is written through AuxBoardProtocol, and its size comes from
    /// LedColorMaskSize, so this struct has no fixed width.
    /// </summary>
    private TAuxBoardLEDColorMask color;
    public UInt16 PeriodMs { get { return periodMs; } set { periodMs = value; }}

    /// <summary>
    /// Changing Color can change SerialLength, so buffers sized before the change may no longer
    /// fit.
    /// </summary>
    public AuxBoardProtocol.TAuxBoardLEDColorMask Color { get { return color; } set { color = value; }}
    /* End record members */

    public LedPeriodStruct()
    {
    }

    /* Begin record constructor */
    public LedPeriodStruct(UInt16 initialPeriodMs, TAuxBoardLEDColorMask initialColor) :
/* End record constructor */
    base()
    {
    // Begin constructor
    periodMs = initialPeriodMs;
    color = initialColor;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize LedPeriodStruct into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write LedPeriodStruct
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, PeriodMs);
        // The period goes first and the colour mask second; the reader expects this order, so
        // swapping them breaks decoding.
        _cgen_offset = AuxBoardProtocol.WriteLedColorMask(_cgen_dest, _cgen_offset, Color);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize LedPeriodStruct object.
    /// </summary>
    public static LedPeriodStruct FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize LedPeriodStruct object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static LedPeriodStruct FromBytesAt(byte[] bytes, int offset)
    {
        LedPeriodStruct o = new LedPeriodStruct();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read LedPeriodStruct
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out periodMs);
        // Reads into the fields directly, so properties are bypassed and the same instance is
        // overwritten in place.
        _cgen_offset = AuxBoardProtocol.ReadLedColorMask(_cgen_src, _cgen_offset, out color);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized LedPeriodStruct object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        int length = 0;
        // Begin length computation
        length += 2;
        // Two bytes for the 16-bit period plus whatever the colour mask needs; for example a
        // one-byte mask gives 3.
        length += AuxBoardProtocol.LedColorMaskSize(Color);
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "periodMS: ";
        // The period prints as four hex digits, so 500 ms shows as 0x01f4.
        str += "0x" + PeriodMs.ToString("x4");
        str += ", ";
        str += "color: ";
        str += Color.ToString();
        // End ToString
        str += "}\n";
        return str;
    }
}
