using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class ScaleSettings : SerializableBase
{

    /* Begin record members */
    private Byte scaleFactor;
    /// <summary>
    /// Both fields are single raw bytes with no range check; any value from 0 to 255 is kept.
    /// </summary>
    private Byte active;
    public Byte ScaleFactor { get { return scaleFactor; } set { scaleFactor = value; }}

    /// <summary>
    /// Active is a whole byte, not a bool, so values other than 0 and 1 pass through unchanged.
    /// </summary>
    public Byte Active { get { return active; } set { active = value; }}
    /* End record members */

    public ScaleSettings()
    {
    }

    /// <summary>
    /// Stores both bytes as given.
    /// </summary>
    public ScaleSettings(byte initialScaleFactor, byte initialActive) :
    base()
    {
    // Begin constructor
    scaleFactor = initialScaleFactor;
    active = initialActive;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize ScaleSettings into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // Always two bytes: the scale factor, then the active flag.
        byte[] cgen_result = new byte[serialLength()];
        serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write ScaleSettings
     * data into the specified array.
     */
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ScaleFactor);
        // The active byte follows the scale factor; the reader uses the same order.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Active);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize ScaleSettings object.
    /// </summary>
    public static ScaleSettings FromBytes(byte[] bytes)
    {
        // Only the first two bytes are read.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize ScaleSettings object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static ScaleSettings FromBytesAt(byte[] bytes, int offset)
    {
        ScaleSettings o = new ScaleSettings();
        o.deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read ScaleSettings
     * data from the specified array.
     */
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out scaleFactor);
        // Reads into the fields directly, overwriting this instance.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out active);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized ScaleSettings object.  This can be
     * used by callers of serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int serialLength()
    {
        int length = 0;
        // Begin length computation
        length++;
        // One byte for each field, for a fixed total of 2.
        length++;
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "scaleFactor: ";
        // Both values print as two hex digits, so 10 shows as 0x0a.
        str += "0x" + ScaleFactor.ToString("x2");
        str += ", ";
        str += "active: ";
        str += "0x" + Active.ToString("x2");
        // End ToString
        str += "}\n";
        return str;
    }
}
