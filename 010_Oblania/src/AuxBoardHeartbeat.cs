using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
using TAuxBoardHeartbeatVer = AuxBoardProtocol.TAuxBoardHeartbeatVer;
// End type imports
public class AuxBoardHeartbeat : IFrameCodec
{

    /* Begin record members */
    private TAuxBoardHeartbeatVer heartbeatVersion;
    /// <summary>
    /// The payload type depends on the heartbeat version read first; only version 0 maps to a
    /// concrete type here.
    /// </summary>
    private IFrameCodec boardTypes;
    public AuxBoardProtocol.TAuxBoardHeartbeatVer HeartbeatVersion { get { return heartbeatVersion; } set { heartbeatVersion = value; }}

    /// <summary>
    /// Any IFrameCodec can be set, and Serialize writes it as-is without checking that it matches
    /// the version.
    /// </summary>
    public IFrameCodec BoardTypes { get { return boardTypes; } set { boardTypes = value; }}

    /// <summary>
    /// Null unless the payload is a LedsMessage, so callers must check before use.
    /// </summary>
    public LedsMessage LedsPayload { get { return boardTypes as LedsMessage; }}
    /* End record members */

    public AuxBoardHeartbeat()
    {
    }

    /* Begin record constructor */
    public AuxBoardHeartbeat(TAuxBoardHeartbeatVer initialVersion, IFrameCodec initialBoardTypes) :
/* End record constructor */
    base()
    {
    // Begin constructor
    heartbeatVersion = initialVersion;
    // Version and payload are stored together without checking that they agree.
    boardTypes = initialBoardTypes;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize AuxBoardHeartbeat into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write AuxBoardHeartbeat
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = AuxBoardProtocol.WriteHeartbeatVersion(_cgen_dest, _cgen_offset, HeartbeatVersion);
        // The payload is written straight after the version, with no length field, so readers
        // learn its size only from the version.
        if (BoardTypes != null)
            _cgen_offset = BoardTypes.Serialize(_cgen_dest, _cgen_offset);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize AuxBoardHeartbeat object.
    /// </summary>
    public static AuxBoardHeartbeat FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize AuxBoardHeartbeat object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static AuxBoardHeartbeat FromBytesAt(byte[] bytes, int offset)
    {
        // The default constructor leaves the payload null; only Deserialize sets it, and only for
        // a known version.
        AuxBoardHeartbeat o = new AuxBoardHeartbeat();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read AuxBoardHeartbeat
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = AuxBoardProtocol.ReadHeartbeatVersion(_cgen_src, _cgen_offset, out heartbeatVersion);
        // An unknown version reads no payload and leaves the offset just past the version, so the
        // remaining bytes stay unread.
        switch(HeartbeatVersion)
        {
        case AuxBoardProtocol.TAuxBoardHeartbeatVer.kAuxBoardHeartbeatVer0:
        // A new payload object replaces any earlier one before reading into it.
        boardTypes = new LedsMessage();
        _cgen_offset = BoardTypes.Deserialize(_cgen_src, _cgen_offset);
        break;
        default:
        break;
        }
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized AuxBoardHeartbeat object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        int length = 0;
        // Begin length computation
        length += AuxBoardProtocol.HeartbeatVersionSize(HeartbeatVersion);
        // A null payload, as after reading an unknown version, adds nothing.
        if (BoardTypes != null)
            length += BoardTypes.SerialLength();
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "version: ";
        str += HeartbeatVersion.ToString();
        str += ", ";
        str += "aux_board_types: ";
        // A null payload prints as nothing.
        str += BoardTypes;
        // End ToString
        str += "}\n";
        return str;
    }
}
