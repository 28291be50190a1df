using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class AnalogIoStatus : SerializableBase
{

    /* Begin record members */
    public const UInt32 AnalogChannelCount = 4;
    /// <summary>
    /// Exactly four 16-bit analog values are written, followed by the fade settings.
    /// </summary>
    private UInt16[] analogIoData;
    /// <summary>
    /// The fade settings always add eight bytes, so the whole record is 16 bytes.
    /// </summary>
    private FadeTimeSet fadeSettings;
    /// <summary>
    /// The array is exposed directly; fewer than four entries makes serialising and reading throw.
    /// </summary>
    public UInt16[] AnalogIoData { get { return analogIoData; } set { analogIoData = value; }}

    /// <summary>
    /// Replacing the fade settings with null makes serialising, reading and printing fail.
    /// </summary>
    public FadeTimeSet FadeSettings { get { return fadeSettings; } set { fadeSettings = value; }}
    /* End record members */

    public AnalogIoStatus()
    {
    // Begin constructor
    analogIoData = new UInt16[4];
    // The default constructor creates both parts so Deserialize can fill them in place.
    fadeSettings = new FadeTimeSet();
    // End constructor
    }

    /// <summary>
    /// Both parts are stored as given, not copied or checked.
    /// </summary>
    public AnalogIoStatus(UInt16[] initialAnalogIoData, FadeTimeSet initialFadeSettings)
    {
    // Begin constructor
    analogIoData = initialAnalogIoData;
    fadeSettings = initialFadeSettings;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize AnalogIoStatus into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // Always 16 bytes: eight for the analog values plus eight for the fade times.
        byte[] cgen_result = new byte[serialLength()];
        serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write AnalogIoStatus
     * data into the specified array.
     */
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        for(int cgen_i_1 = 0; cgen_i_1 < 4; cgen_i_1++)
        {
        // The analog values come first and the fade settings follow; the reader relies on this
        // order.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, AnalogIoData[cgen_i_1]);
        }
        _cgen_offset = FadeSettings.serialize(_cgen_dest, _cgen_offset);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize AnalogIoStatus object.
    /// </summary>
    public static AnalogIoStatus FromBytes(byte[] bytes)
    {
        // Sixteen bytes are needed from the start of the array.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize AnalogIoStatus object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static AnalogIoStatus FromBytesAt(byte[] bytes, int offset)
    {
        // Construction creates the array and fade settings before they are filled.
        AnalogIoStatus o = new AnalogIoStatus();
        o.deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read AnalogIoStatus
     * data from the specified array.
     */
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        for(int cgen_i_1 = 0; cgen_i_1 < 4; cgen_i_1++)
        {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out analogIoData[cgen_i_1]);
        }
        // The fade settings begin right after the eighth byte of analog data.
        _cgen_offset = FadeSettings.deserialize(_cgen_src, _cgen_offset);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized AnalogIoStatus object.  This can be
     * used by callers of serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int serialLength()
    {
        int length = 0;
        // Begin length computation
        length += 8;
        // Adds the fade settings' fixed eight, for a total of 8 + 8 = 16.
        length += FadeSettings.serialLength();
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "analogIOData: ";
        string cgen_currentDelimiter_1 = "[";
        for(int cgen_itemLength_1 = 0; cgen_itemLength_1 < 4; 
            cgen_itemLength_1++)
        {
        str += cgen_currentDelimiter_1;
        // Each analog value prints as four hex digits, so 4095 shows as 0x0fff.
        str += "0x" + AnalogIoData[cgen_itemLength_1].ToString("x4");
        cgen_currentDelimiter_1 = ", ";
        }
        str += "]";
        str += ", ";
        str += "analogFadeSettings: ";
        str += FadeSettings.ToString();
        // End ToString
        str += "}\n";
        return str;
    }
}
