using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports

// End type imports
public class InitResponsePayload : IFrameCodec
{

    /* Begin record members */
    private FirmwareVersion version;
    /// <summary>
    /// InitResponsePayload carries only a firmware version, so its wire form is exactly the bytes
    /// that FirmwareVersion writes and no more.
    /// </summary>
    public FirmwareVersion Version { get { return version; } set { version = value; }}
    /* End record members */

    public InitResponsePayload()
    {
    // Begin constructor
    version = new FirmwareVersion();
    // End constructor
    }

    public InitResponsePayload(FirmwareVersion initialVersion)
    {
    // Begin constructor
    version = initialVersion;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize InitResponsePayload into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // The buffer is sized by SerialLength before writing, so the length computation and
        // Serialize must cover the same fields or the write runs past the end.
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write InitResponsePayload
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = Version.Serialize(_cgen_dest, _cgen_offset);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize InitResponsePayload object.
    /// </summary>
    public static InitResponsePayload FromBytes(byte[] bytes)
    {
        // Reading from the start of the array; trailing bytes beyond the version are left unread
        // and not reported.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize InitResponsePayload object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static InitResponsePayload FromBytesAt(byte[] bytes, int offset)
    {
        // The parameterless constructor creates a version object first, which Deserialize then
        // fills in place rather than replacing.
        InitResponsePayload o = new InitResponsePayload();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read InitResponsePayload
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = Version.Deserialize(_cgen_src, _cgen_offset);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized InitResponsePayload object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        // The length depends entirely on the version object, so a null Version fails here as well
        // as in Serialize.
        int length = 0;
        // Begin length computation
        length += Version.SerialLength();
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "version: ";
        // ToString ends with a newline, so nested records print across several lines.
        str += Version.ToString();
        // End ToString
        str += "}\n";
        return str;
    }
}
