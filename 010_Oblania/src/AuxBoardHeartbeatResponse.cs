using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
using TAuxBoardHeartbeatResponseVer = AuxBoardProtocol.TAuxBoardHeartbeatResponseVer;
// End type imports
public class AuxBoardHeartbeatResponse : IFrameCodec
{

    /* Begin record members */
    private TAuxBoardHeartbeatResponseVer responseVersion;
    /// <summary>
    /// The response payload type depends on the response version read first; only version 0 maps to
    /// a sensor report here.
    /// </summary>
    private IFrameCodec responseBoardTypes;
    public AuxBoardProtocol.TAuxBoardHeartbeatResponseVer ResponseVersion { get { return responseVersion; } set { responseVersion = value; }}

    /// <summary>
    /// Any IFrameCodec can be set, and Serialize writes it as-is without checking that it matches
    /// the version.
    /// </summary>
    public IFrameCodec ResponseBoardTypes { get { return responseBoardTypes; } set { responseBoardTypes = value; }}

    /// <summary>
    /// Null unless the payload is a SensorReport, so callers must check before use.
    /// </summary>
    public SensorReport SensorPayload { get { return responseBoardTypes as SensorReport; }}
    /* End record members */

    public AuxBoardHeartbeatResponse()
    {
    }

    /* Begin record constructor */
    public AuxBoardHeartbeatResponse(TAuxBoardHeartbeatResponseVer initialVersion, IFrameCodec initialBoardTypes) :
/* End record constructor */
    base()
    {
    // Begin constructor
    responseVersion = initialVersion;
    // Version and payload are stored together without checking that they agree.
    responseBoardTypes = initialBoardTypes;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize AuxBoardHeartbeatResponse into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // With a version 0 sensor report this is the version size plus six bytes.
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write AuxBoardHeartbeatResponse
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = AuxBoardProtocol.WriteHeartbeatResponseVersion(_cgen_dest, _cgen_offset, ResponseVersion);
        // The payload follows the version with no length field, so its size is known only from the
        // version.
        if (ResponseBoardTypes != null)
            _cgen_offset = ResponseBoardTypes.Serialize(_cgen_dest, _cgen_offset);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize AuxBoardHeartbeatResponse object.
    /// </summary>
    public static AuxBoardHeartbeatResponse FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize AuxBoardHeartbeatResponse object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static AuxBoardHeartbeatResponse FromBytesAt(byte[] bytes, int offset)
    {
        // The default constructor leaves the payload null; only Deserialize sets it, and only for
        // a known version.
        AuxBoardHeartbeatResponse o = new AuxBoardHeartbeatResponse();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read AuxBoardHeartbeatResponse
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = AuxBoardProtocol.ReadHeartbeatResponseVersion(_cgen_src, _cgen_offset, out responseVersion);
        // An unknown response version reads no payload and leaves the offset just past the
        // version.
        switch(ResponseVersion)
        {
        case AuxBoardProtocol.TAuxBoardHeartbeatResponseVer.kAuxBoardHeartbeatResponseVer0:
        // A new report object replaces any earlier one before reading into it.
        responseBoardTypes = new SensorReport();
        _cgen_offset = ResponseBoardTypes.Deserialize(_cgen_src, _cgen_offset);
        break;
        default:
        break;
        }
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized AuxBoardHeartbeatResponse object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        int length = 0;
        // Begin length computation
        length += AuxBoardProtocol.HeartbeatResponseVersionSize(ResponseVersion);
        // A null payload, as after reading an unknown version, adds nothing.
        if (ResponseBoardTypes != null)
            length += ResponseBoardTypes.SerialLength();
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "version: ";
        str += ResponseVersion.ToString();
        str += ", ";
        str += "aux_board_types: ";
        // A null payload prints as nothing.
        str += ResponseBoardTypes;
        // End ToString
        str += "}\n";
        return str;
    }
}
