using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class SwitchesState : IFrameCodec
{

    /* Begin record members */
    private byte switchesStateBits;
    /// <summary>
    /// One byte of switch state bits, sent as-is without masking or checking.
    /// </summary>
    public byte SwitchesStateBits { get { return switchesStateBits; } set { switchesStateBits = value; }}
    /* End record members */

    public SwitchesState()
    {
    }

    /// <summary>
    /// Sets the bits directly; no meaning is given to individual bits here.
    /// </summary>
    public SwitchesState(byte initialSwitchesStateBits) :
    base()
    {
    // Begin constructor
    switchesStateBits = initialSwitchesStateBits;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize SwitchesState into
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
     * This function can be used to write SwitchesState
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, SwitchesStateBits);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize SwitchesState object.
    /// </summary>
    public static SwitchesState FromBytes(byte[] bytes)
    {
        // Only the first byte of the array is read; extra bytes are ignored.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize SwitchesState object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static SwitchesState FromBytesAt(byte[] bytes, int offset)
    {
        SwitchesState o = new SwitchesState();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read SwitchesState
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out switchesStateBits);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized SwitchesState object.  This can be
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
        str += "switchStateBitMask: ";
        // Prints two hex digits, so a value of 16 shows as 0x10.
        str += "0x" + switchesStateBits.ToString("x2");
        // End ToString
        str += "}\n";
        return str;
    }
}
