/*
 * Encodes a reply as a response type, a response code and data that depends on the type: a bit
 * vector for chunk requests, a 32-bit version, a 32-bit position, or nothing for the beacon type.
 * WriteTo, ReadFrom, GetSize and ToString all switch on ResponseType in the same way. Only the
 * field matching the type is read or written, and the others keep whatever they hold. A type
 * outside the four listed cases carries nothing beyond type and code. Parse creates a default
 * instance and fills it through ReadFrom.
 */
using System;

public class FotaResponse
{
    private FotaProtocol.FotaRespType responseType;
    private FotaProtocol.FotaRespCode responseCode;
    /// <summary>
    /// Allocated up front so ReadFrom can fill it in place when a chunk-request reply arrives; for
    /// other types it is ignored.
    /// </summary>
    private BitVector chunkRequestData = new BitVector();
    private uint version;
    private uint position;

    public FotaProtocol.FotaRespType ResponseType
    {
        get { return responseType; }
        set { responseType = value; }
    }

    public FotaProtocol.FotaRespCode ResponseCode
    {
        get { return responseCode; }
        set { responseCode = value; }
    }

    public BitVector ChunkRequestData
    {
        get { return chunkRequestData; }
        set { chunkRequestData = value; }
    }

    public uint Version
    {
        get { return version; }
        set { version = value; }
    }

    public uint Position
    {
        get { return position; }
        set { position = value; }
    }

    public FotaResponse() {}

    /// <summary>
    /// Builds a reply carrying a bit vector; version and position stay 0.
    /// </summary>
    public FotaResponse(FotaProtocol.FotaRespType responseType, FotaProtocol.FotaRespCode responseCode, BitVector chunkRequestData) : this()
    {
        this.responseType = responseType;
        this.responseCode = responseCode;
        this.chunkRequestData = chunkRequestData;
    }

    /// <summary>
    /// Builds a reply carrying a version; the chunk vector stays a default-constructed BitVector
    /// and position stays 0. No constructor sets Position, so a relay reply sets it through the
    /// property.
    /// </summary>
    public FotaResponse(FotaProtocol.FotaRespType responseType, FotaProtocol.FotaRespCode responseCode, uint version) : this()
    {
        this.responseType = responseType;
        this.responseCode = responseCode;
        this.version = version;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSize()];
        WriteTo(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// Type and code come first because ReadFrom needs the type to know which data follows;
    /// position is written only for relay replies.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = FotaProtocol.WriteFotaRespType(buffer, offset, ResponseType);
        offset = FotaProtocol.WriteFotaRespCode(buffer, offset, ResponseCode);
        switch (ResponseType) {
            case FotaProtocol.FotaRespType.kMessageType_ChunkRequest:
                offset = ChunkRequestData.WriteTo(buffer, offset);
            break;
            case FotaProtocol.FotaRespType.kMessageType_VersionResponse:
                offset = PrimitiveCodec.WriteUInt32(buffer, offset, Version);
            break;
            case FotaProtocol.FotaRespType.kMessageType_RelayResponse:
                offset = PrimitiveCodec.WriteUInt32(buffer, offset, Position);
            break;
            case FotaProtocol.FotaRespType.kMessageType_Beacon_EFM32:
            break;
        }
        return offset;
    }

    public static FotaResponse Parse(byte[] buffer) {
        return Parse(buffer, 0);
    }

    public static FotaResponse Parse(byte[] buffer, int offset) {
        FotaResponse x = new FotaResponse();
        x.ReadFrom(buffer, offset);
        return x;
    }

    /// <summary>
    /// Reads type and code, then dispatches on the type just read; a beacon reply ends right after
    /// the code.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = FotaProtocol.ReadFotaRespType(buffer, offset, out responseType);
        offset = FotaProtocol.ReadFotaRespCode(buffer, offset, out responseCode);
        switch (ResponseType) {
            case FotaProtocol.FotaRespType.kMessageType_ChunkRequest:
                offset = ChunkRequestData.ReadFrom(buffer, offset);
            break;
            case FotaProtocol.FotaRespType.kMessageType_VersionResponse:
                offset = PrimitiveCodec.ReadUInt32(buffer, offset, out version);
            break;
            case FotaProtocol.FotaRespType.kMessageType_RelayResponse:
                offset = PrimitiveCodec.ReadUInt32(buffer, offset, out position);
            break;
            case FotaProtocol.FotaRespType.kMessageType_Beacon_EFM32:
            break;
        }
        return offset;
    }

    /// <summary>
    /// For example a version reply is the type's width plus the code's width plus 4; both widths
    /// come from FotaProtocol rather than fixed constants here.
    /// </summary>
    public int GetSize() {
        int sz = 0;
        sz += FotaProtocol.GetFotaRespTypeSize(ResponseType);
        sz += FotaProtocol.GetFotaRespCodeSize(ResponseCode);
        switch (ResponseType) {
            case FotaProtocol.FotaRespType.kMessageType_ChunkRequest:
                sz += ChunkRequestData.GetSize();
            break;
            case FotaProtocol.FotaRespType.kMessageType_VersionResponse:
                sz += 4; // version
            break;
            case FotaProtocol.FotaRespType.kMessageType_RelayResponse:
                sz += 4; // position
            break;
            case FotaProtocol.FotaRespType.kMessageType_Beacon_EFM32:
            break;
        }
        return sz;
    }

    /// <summary>
    /// Version and position print as 0x plus eight hex digits; a beacon reply prints only type and
    /// code, followed by a comma before the closing brace.
    /// </summary>
    public override string ToString() {
        string result = "{";
        result += "response_type: ";
        result += ResponseType;
        result += ", ";
        result += "response_code: ";
        result += ResponseCode;
        result += ", ";
        switch (ResponseType) {
            case FotaProtocol.FotaRespType.kMessageType_ChunkRequest:
                result += "chunk_bv: ";
                result += ChunkRequestData;
            break;
            case FotaProtocol.FotaRespType.kMessageType_VersionResponse:
                result += "version: ";
                result += "0x" + (Version.ToString("x8"));
            break;
            case FotaProtocol.FotaRespType.kMessageType_RelayResponse:
                result += "position: ";
                result += "0x" + (Position.ToString("x8"));
            break;
            case FotaProtocol.FotaRespType.kMessageType_Beacon_EFM32:
            break;
        }
        result += "}\n";

        return result;
    }
};
