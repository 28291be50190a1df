using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class LedsMessage : IFrameCodec
{

    /* Begin record members */
    private LedSequence leds;
    /// <summary>
    /// The payload of a version 0 heartbeat; its length follows the LED sequence it holds.
    /// </summary>
    public LedSequence Leds { get { return leds; } set { leds = value; }}
    /* End record members */

    public LedsMessage()
    {
    // Begin constructor
    leds = new LedSequence();
    // End constructor
    }

    /// <summary>
    /// Stores the sequence as given; a null value fails later in Serialize, SerialLength and
    /// ToString.
    /// </summary>
    public LedsMessage(LedSequence initialLeds) :
    base()
    {
    // Begin constructor
    leds = initialLeds;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize LedsMessage into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // The size comes from the LED sequence, so it varies with NumLeds.
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write LedsMessage
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = Leds.Serialize(_cgen_dest, _cgen_offset);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize LedsMessage object.
    /// </summary>
    public static LedsMessage FromBytes(byte[] bytes)
    {
        // Reads from the start of the array; the default constructor supplies the sequence to
        // fill.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize LedsMessage object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static LedsMessage FromBytesAt(byte[] bytes, int offset)
    {
        // Construction creates a fresh LED sequence, which Deserialize fills in place.
        LedsMessage o = new LedsMessage();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read LedsMessage
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = Leds.Deserialize(_cgen_src, _cgen_offset);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized LedsMessage object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        int length = 0;
        // Begin length computation
        length += Leds.SerialLength();
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "leds: ";
        // The nested record adds its own braces and newline.
        str += Leds.ToString();
        // End ToString
        str += "}\n";
        return str;
    }
}
