using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class BoardUid : IFrameCodec
{

    /* Begin record members */
    private UInt32 uid;
    /// <summary>
    /// A 32-bit board identifier sent as a fixed four-byte field.
    /// </summary>
    public UInt32 Uid { get { return uid; } set { uid = value; }}
    /* End record members */

    public BoardUid()
    {
    }

    /// <summary>
    /// Stores the identifier unchecked; any 32-bit value is accepted.
    /// </summary>
    public BoardUid(UInt32 initialUid) :
    base()
    {
    // Begin constructor
    uid = initialUid;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize BoardUid into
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
     * This function can be used to write BoardUid
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Uid);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize BoardUid object.
    /// </summary>
    public static BoardUid FromBytes(byte[] bytes)
    {
        // Only the first four bytes are read; extra bytes are ignored.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize BoardUid object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static BoardUid FromBytesAt(byte[] bytes, int offset)
    {
        BoardUid o = new BoardUid();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read BoardUid
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out uid);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized BoardUid object.  This can be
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
        str += "uid: ";
        // Prints eight hex digits with leading zeros, so 255 shows as 0x000000ff.
        str += "0x" + uid.ToString("x8");
        // End ToString
        str += "}\n";
        return str;
    }
}
