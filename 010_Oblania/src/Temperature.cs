using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class Temperature : IFrameCodec
{

    /* Begin record members */
    private UInt32 celsius;
    /// <summary>
    /// Held as an unsigned 32-bit value even though readings are called Celsius, so a negative
    /// reading has no direct form here.
    /// </summary>
    public UInt32 Celsius { get { return celsius; } set { celsius = value; }}
    /* End record members */

    public Temperature()
    {
    }

    /// <summary>
    /// Stores the value unchecked; the whole 32-bit range is accepted.
    /// </summary>
    public Temperature(UInt32 initialCelsius) :
    base()
    {
    // Begin constructor
    celsius = initialCelsius;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize Temperature into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // Always four bytes, matching the fixed length below.
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write Temperature
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Celsius);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize Temperature object.
    /// </summary>
    public static Temperature FromBytes(byte[] bytes)
    {
        // Only the first four bytes are read; a shorter array fails in the reader.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize Temperature object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static Temperature FromBytesAt(byte[] bytes, int offset)
    {
        Temperature o = new Temperature();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read Temperature
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out celsius);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized Temperature object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        int length = 0;
        // Begin length computation
        length += 4;
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "i32Celsius: ";
        // Printed in hex, not decimal, so 25 degrees shows as 0x00000019.
        str += "0x" + celsius.ToString("x8");
        // End ToString
        str += "}\n";
        return str;
    }
}
