using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class ButtonsState : IFrameCodec
{

    /* Begin record members */
    private byte buttonsStateBits;
    /// <summary>
    /// One byte of button state bits, sent as-is with no masking or range check.
    /// </summary>
    public byte ButtonsStateBits { get { return buttonsStateBits; } set { buttonsStateBits = value; }}
    /* End record members */

    public ButtonsState()
    {
    }

    /// <summary>
    /// Sets the bits directly; no meaning is given to individual bits here.
    /// </summary>
    public ButtonsState(byte initialButtonsStateBits) :
    base()
    {
    // Begin constructor
    buttonsStateBits = initialButtonsStateBits;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize ButtonsState into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // Always a single byte, since SerialLength is fixed at 1.
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write ButtonsState
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ButtonsStateBits);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize ButtonsState object.
    /// </summary>
    public static ButtonsState FromBytes(byte[] bytes)
    {
        // Only the first byte of the array is read; extra bytes are ignored.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize ButtonsState object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static ButtonsState FromBytesAt(byte[] bytes, int offset)
    {
        ButtonsState o = new ButtonsState();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read ButtonsState
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out buttonsStateBits);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized ButtonsState object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        int length = 0;
        // Begin length computation
        length++;
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "buttonsStateBitMask: ";
        // Prints two hex digits, so bits 0 and 3 set show as 0x09.
        str += "0x" + buttonsStateBits.ToString("x2");
        // End ToString
        str += "}\n";
        return str;
    }
}
