using System;

/// <summary>
/// Wire layout is a 2-byte big-endian Sequence, then MessageType, then exactly one body chosen by
/// MessageType, then a 4-byte big-endian Checksum. Only the body that matches MessageType is ever
/// written or read; the others keep whatever they hold.
/// </summary>
public class FotaPacket {
    private UInt16 sequence;
    private FotaCodec.FotaMessage messageType;
    private UInt32 checksum;
    public UInt16 Sequence {
        get { return sequence; }
        set { sequence = value; }
    }

    public FotaCodec.FotaMessage MessageType {
        get { return messageType; }
        set { messageType = value; }
    }

    /// <summary>
    /// Each body defaults to a new, empty instance, so WriteTo, GetSize and ToString never meet
    /// null unless a caller assigns null here. A null body for the selected MessageType throws
    /// NullReferenceException.
    /// </summary>
    public RecordHeader BeginBody {
        get { return beginBody; }
        set { beginBody = value; }
    }

    public WrappedPacket ProgramChunkBody {
        get { return programChunkBody; }
        set { programChunkBody = value; }
    }

    public SequenceNumber FinishBody {
        get { return finishBody; }
        set { finishBody = value; }
    }

    public ExtendedHeader Begin2Body {
        get { return begin2Body; }
        set { begin2Body = value; }
    }

    public IndexPair EraseRegionBody {
        get { return eraseRegionBody; }
        set { eraseRegionBody = value; }
    }

    public Message5 RelayBody {
        get { return relayBody; }
        set { relayBody = value; }
    }

    public UInt32 Checksum {
        get { return checksum; }
        set { checksum = value; }
    }

    /// <summary>
    /// These initialisers run before any constructor body, so each constructor replaces only its
    /// own body and leaves the other five as fresh empty instances.
    /// </summary>
    private RecordHeader beginBody = new RecordHeader();
    private WrappedPacket programChunkBody = new WrappedPacket();
    private SequenceNumber finishBody = new SequenceNumber();
    private ExtendedHeader begin2Body = new ExtendedHeader();
    private IndexPair eraseRegionBody = new IndexPair();
    private Message5 relayBody = new Message5();
    public FotaPacket() { }
    /// <summary>
    /// There is one constructor per body type. MessageType is taken separately and is not checked
    /// against the body passed, so a mismatch serialises the body that MessageType selects.
    /// </summary>
    public  FotaPacket(UInt16 sequence_, FotaCodec.FotaMessage messageType_, RecordHeader beginBody_, UInt32 checksum_) {
        sequence = sequence_;
        messageType = messageType_;
        beginBody = beginBody_;
        checksum = checksum_;
    }

    public  FotaPacket(UInt16 sequence_, FotaCodec.FotaMessage messageType_, WrappedPacket programChunkBody_, UInt32 checksum_) {
        sequence = sequence_;
        messageType = messageType_;
        programChunkBody = programChunkBody_;
        checksum = checksum_;
    }

    public  FotaPacket(UInt16 sequence_, FotaCodec.FotaMessage messageType_, SequenceNumber finishBody_, UInt32 checksum_) {
        sequence = sequence_;
        messageType = messageType_;
        finishBody = finishBody_;
        checksum = checksum_;
    }

    public  FotaPacket(UInt16 sequence_, FotaCodec.FotaMessage messageType_, ExtendedHeader begin2Body_, UInt32 checksum_) {
        sequence = sequence_;
        messageType = messageType_;
        begin2Body = begin2Body_;
        checksum = checksum_;
    }

    public  FotaPacket(UInt16 sequence_, FotaCodec.FotaMessage messageType_, IndexPair eraseRegionBody_, UInt32 checksum_) {
        sequence = sequence_;
        messageType = messageType_;
        eraseRegionBody = eraseRegionBody_;
        checksum = checksum_;
    }

    public  FotaPacket(UInt16 sequence_, FotaCodec.FotaMessage messageType_, Message5 relayBody_, UInt32 checksum_) {
        sequence = sequence_;
        messageType = messageType_;
        relayBody = relayBody_;
        checksum = checksum_;
    }

    /// <summary>
    /// The buffer is sized by GetSize, so GetSize must count exactly the bytes WriteTo emits. If
    /// the switches in the two methods drift apart, WriteTo either runs past the array or leaves
    /// trailing zero bytes.
    /// </summary>
    public byte[] ToBytes() {
        byte[] __FotaPacket__msg = new byte[GetSize()];
        WriteTo( __FotaPacket__msg, 0);
        return __FotaPacket__msg;
    }

    /// <summary>
    /// Writes at __offset and returns the offset just past the last byte written. The caller must
    /// supply an array with at least GetSize() bytes free from __offset, or an
    /// IndexOutOfRangeException is thrown partway through.
    /// </summary>
    public int WriteTo(byte[] __input, int __offset) {
        __offset = BigEndianCodec.WriteUInt16( __input,  __offset, Sequence);
        __offset = FotaCodec.WriteFotaMessage( __input,  __offset, MessageType);
        // A MessageType with no matching case writes no body, so the Checksum follows the type
        // bytes directly. GetSize and ReadFrom treat it the same way, which keeps all three in
        // step.
        switch (MessageType){
            case FotaCodec.FotaMessage.kMessageType_Begin:
                __offset = BeginBody.WriteTo( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_ProgramChunk:
                __offset = ProgramChunkBody.WriteTo( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_Finish:
                __offset = FinishBody.WriteTo( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_Begin2:
                __offset = Begin2Body.WriteTo( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_EraseRegion:
                __offset = EraseRegionBody.WriteTo( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_Relay:
                __offset = RelayBody.WriteTo( __input,  __offset);
                break;
        }
        // The Checksum is written as stored. Nothing here computes or verifies it.
        __offset = BigEndianCodec.WriteUInt32( __input,  __offset, Checksum);
        return __offset;
    }

    /// <summary>
    /// No length check is done. A truncated array throws IndexOutOfRangeException from the codec
    /// reads rather than returning a partial packet.
    /// </summary>
    public static FotaPacket FromBytes(byte[] __input) {
        return Parse(__input, 0);
    }

    /// <summary>
    /// The end offset from ReadFrom is discarded. Callers that need to know where the packet ended
    /// must call ReadFrom themselves.
    /// </summary>
    public static FotaPacket Parse(byte[] __input, int __offset) {
        FotaPacket __FotaPacket__ = new FotaPacket();
        __FotaPacket__.ReadFrom( __input,  __offset);
        return __FotaPacket__;
    }

    /// <summary>
    /// Reads into this instance: the fields are overwritten and the selected body object is filled
    /// in place rather than replaced. The return value is the offset just past the Checksum.
    /// </summary>
    public int ReadFrom(byte[] __input, int __offset) {
        __offset = BigEndianCodec.ReadUInt16( __input,  __offset, out sequence);
        __offset = FotaCodec.ReadFotaMessage( __input,  __offset, out messageType);
        // The switch uses the MessageType just read, so the body choice always follows the bytes
        // and never a value set earlier.
        switch (MessageType){
            case FotaCodec.FotaMessage.kMessageType_Begin:
                __offset = BeginBody.ReadFrom( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_ProgramChunk:
                __offset = ProgramChunkBody.ReadFrom( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_Finish:
                __offset = FinishBody.ReadFrom( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_Begin2:
                __offset = Begin2Body.ReadFrom( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_EraseRegion:
                __offset = EraseRegionBody.ReadFrom( __input,  __offset);
                break;
            case FotaCodec.FotaMessage.kMessageType_Relay:
                __offset = RelayBody.ReadFrom( __input,  __offset);
                break;
        }
        __offset = BigEndianCodec.ReadUInt32( __input,  __offset, out checksum);
        return __offset;
    }

    /// <summary>
    /// For example, a packet whose type field is 1 byte and whose body is 8 bytes comes to 2 + 1 +
    /// 8 + 4 = 15 bytes.
    /// </summary>
    public int GetSize() {
        int __length = 0;
        __length += 2; // Sequence
        __length += FotaCodec.FotaMessageSize(MessageType); // MessageType
        switch (MessageType){
            case FotaCodec.FotaMessage.kMessageType_Begin:
                __length += BeginBody.GetSize(); // BeginBody
                break;
            case FotaCodec.FotaMessage.kMessageType_ProgramChunk:
                __length += ProgramChunkBody.GetSize(); // ProgramChunkBody
                break;
            case FotaCodec.FotaMessage.kMessageType_Finish:
                __length += FinishBody.GetSize(); // FinishBody
                break;
            case FotaCodec.FotaMessage.kMessageType_Begin2:
                __length += Begin2Body.GetSize(); // Begin2Body
                break;
            case FotaCodec.FotaMessage.kMessageType_EraseRegion:
                __length += EraseRegionBody.GetSize(); // EraseRegionBody
                break;
            case FotaCodec.FotaMessage.kMessageType_Relay:
                __length += RelayBody.GetSize(); // RelayBody
                break;
        }
        __length += 4; // Checksum
        return __length;
    }

    /// <summary>
    /// The text labels differ from the property names. SyncToken is Sequence, Type is MessageType
    /// and Crc is Checksum. The body label depends on the type, and Begin and Begin2 share the
    /// label Contents.
    /// </summary>
    public override string ToString() {
        String __output = "{";
        __output += "\"" + "SyncToken" + "\"" + ": ";
        __output = __output + "\"0x" + Sequence.ToString("x");
        __output += ", ";
        __output += "\"" + "Type" + "\"" + ": " + "\"";
        __output += MessageType.ToString();
        __output += ", ";
        switch (MessageType){
            case FotaCodec.FotaMessage.kMessageType_Begin:
                __output += "\"" + "Contents" + "\"" + ": ";
                __output += BeginBody.ToString();
                break;
            case FotaCodec.FotaMessage.kMessageType_ProgramChunk:
                __output += "\"" + "ProgramChunk" + "\"" + ": ";
                __output += ProgramChunkBody.ToString();
                break;
            case FotaCodec.FotaMessage.kMessageType_Finish:
                __output += "\"" + "MessageIndex" + "\"" + ": ";
                __output += FinishBody.ToString();
                break;
            case FotaCodec.FotaMessage.kMessageType_Begin2:
                __output += "\"" + "Contents" + "\"" + ": ";
                __output += Begin2Body.ToString();
                break;
            case FotaCodec.FotaMessage.kMessageType_EraseRegion:
                __output += "\"" + "EraseRegion" + "\"" + ": ";
                __output += EraseRegionBody.ToString();
                break;
            case FotaCodec.FotaMessage.kMessageType_Relay:
                __output += "\"" + "fota" + "\"" + ": ";
                __output += RelayBody.ToString();
                break;
        }
        __output += ", ";
        __output += "\"" + "Crc" + "\"" + ": ";
        __output = __output + "\"0x" + Checksum.ToString("x");
        __output += "}";
        return __output;
    }
} // class FotaPacket

/// <summary>
/// Wire layout is ResponseType, then ResponseCode, then a payload chosen by ResponseType. The
/// Beacon_EFM32 type and any type without a case carry no payload.
/// </summary>
public class FotaResponse {
    private FotaCodec.FotaRespType responseType;
    private FotaCodec.FotaRespCode responseCode;
    private UInt32 version;
    private UInt32 relayResult;
    public FotaCodec.FotaRespType ResponseType {
        get { return responseType; }
        set { responseType = value; }
    }

    public FotaCodec.FotaRespCode ResponseCode {
        get { return responseCode; }
        set { responseCode = value; }
    }

    public Calibration ChunkRequest {
        get { return chunkRequest; }
        set { chunkRequest = value; }
    }

    public UInt32 Version {
        get { return version; }
        set { version = value; }
    }

    /// <summary>
    /// No constructor takes RelayResult, so a RelayResponse has to be built with the default
    /// constructor and set through the properties.
    /// </summary>
    public UInt32 RelayResult {
        get { return relayResult; }
        set { relayResult = value; }
    }

    private Calibration chunkRequest = new Calibration();
    public FotaResponse() { }
    public  FotaResponse(FotaCodec.FotaRespType responseType_, FotaCodec.FotaRespCode responseCode_, Calibration chunkRequest_) {
        responseType = responseType_;
        responseCode = responseCode_;
        chunkRequest = chunkRequest_;
    }

    public  FotaResponse(FotaCodec.FotaRespType responseType_, FotaCodec.FotaRespCode responseCode_, UInt32 version_) {
        responseType = responseType_;
        responseCode = responseCode_;
        version = version_;
    }

    public byte[] ToBytes() {
        byte[] __FotaResponse__msg = new byte[GetSize()];
        WriteTo( __FotaResponse__msg, 0);
        return __FotaResponse__msg;
    }

    public int WriteTo(byte[] __input, int __offset) {
        __offset = FotaCodec.WriteFotaRespType( __input,  __offset, ResponseType);
        __offset = FotaCodec.WriteFotaRespCode( __input,  __offset, ResponseCode);
        // Version and RelayResult both go out as 4-byte big-endian values. Only the field that
        // matches ResponseType is written, even when the other one is set.
        switch (ResponseType){
            case FotaCodec.FotaRespType.kMessageType_ChunkRequest:
                __offset = ChunkRequest.WriteTo( __input,  __offset);
                break;
            case FotaCodec.FotaRespType.kMessageType_VersionResponse:
                __offset = BigEndianCodec.WriteUInt32( __input,  __offset, Version);
                break;
            case FotaCodec.FotaRespType.kMessageType_RelayResponse:
                __offset = BigEndianCodec.WriteUInt32( __input,  __offset, RelayResult);
                break;
            case FotaCodec.FotaRespType.kMessageType_Beacon_EFM32:
                break;
        }
        return __offset;
    }

    public static FotaResponse FromBytes(byte[] __input) {
        return Parse(__input, 0);
    }

    public static FotaResponse Parse(byte[] __input, int __offset) {
        FotaResponse __FotaResponse__ = new FotaResponse();
        __FotaResponse__.ReadFrom( __input,  __offset);
        return __FotaResponse__;
    }

    public int ReadFrom(byte[] __input, int __offset) {
        __offset = FotaCodec.ReadFotaRespType( __input,  __offset, out responseType);
        __offset = FotaCodec.ReadFotaRespCode( __input,  __offset, out responseCode);
        switch (ResponseType){
            case FotaCodec.FotaRespType.kMessageType_ChunkRequest:
                // ChunkRequest is read with ReadFromAt, written with WriteTo and sized with
                // SerializedSize. These three must agree on its byte count or the offsets drift.
                __offset = ChunkRequest.ReadFromAt( __input,  __offset);
                break;
            case FotaCodec.FotaRespType.kMessageType_VersionResponse:
                __offset = BigEndianCodec.ReadUInt32( __input,  __offset, out version);
                break;
            case FotaCodec.FotaRespType.kMessageType_RelayResponse:
                __offset = BigEndianCodec.ReadUInt32( __input,  __offset, out relayResult);
                break;
            case FotaCodec.FotaRespType.kMessageType_Beacon_EFM32:
                break;
        }
        return __offset;
    }

    /// <summary>
    /// For example, a VersionResponse whose type and code fields are 1 byte each is 1 + 1 + 4 = 6
    /// bytes long, and a Beacon_EFM32 response is just 1 + 1 = 2 bytes.
    /// </summary>
    public int GetSize() {
        int __length = 0;
        __length += FotaCodec.FotaRespTypeSize(ResponseType); // ResponseType
        __length += FotaCodec.FotaRespCodeSize(ResponseCode); // ResponseCode
        switch (ResponseType){
            case FotaCodec.FotaRespType.kMessageType_ChunkRequest:
                __length += ChunkRequest.SerializedSize(); // ChunkRequest
                break;
            case FotaCodec.FotaRespType.kMessageType_VersionResponse:
                __length += 4; // Version
                break;
            case FotaCodec.FotaRespType.kMessageType_RelayResponse:
                __length += 4; // RelayResult
                break;
            case FotaCodec.FotaRespType.kMessageType_Beacon_EFM32:
                break;
        }
        return __length;
    }

    public override string ToString() {
        String __output = "{";
        __output += "\"" + "Type" + "\"" + ": " + "\"";
        __output += ResponseType.ToString();
        __output += ", ";
        __output += "\"" + "Code" + "\"" + ": " + "\"";
        __output += ResponseCode.ToString();
        __output += ", ";
        switch (ResponseType){
            case FotaCodec.FotaRespType.kMessageType_ChunkRequest:
                __output += "\"" + "ChunkRequest" + "\"" + ": ";
                __output += ChunkRequest.ToString();
                break;
            case FotaCodec.FotaRespType.kMessageType_VersionResponse:
                // The labels Begin_crc and Relay_crc print Version and RelayResult in lowercase
                // hexadecimal with a 0x prefix.
                __output += "\"" + "Begin_crc" + "\"" + ": ";
                __output = __output + "\"0x" + Version.ToString("x");
                break;
            case FotaCodec.FotaRespType.kMessageType_RelayResponse:
                __output += "\"" + "Relay_crc" + "\"" + ": ";
                __output = __output + "\"0x" + RelayResult.ToString("x");
                break;
            case FotaCodec.FotaRespType.kMessageType_Beacon_EFM32:
                break;
        }
        __output += "}";
        return __output;
    }
} // class FotaResponse

public class LpMessageCodec {
    /// <summary>
    /// The gaps in these values are fixed on the wire and must not be renumbered. 9, 10 and 11 go
    /// out as the bytes 09, 0A and 0B.
    /// </summary>
    public enum LPMessage {
        LP_WhosOutThere = 0,
        LP_WhosOutThereResp = 1,
        LP_NetworkJoinNotify = 9,
        LP_SilenceNotifies = 10,
        LP_RequestRepeaterState = 11
    }
    /// <summary>
    /// Only the low 8 bits are kept. Every defined value fits, but a cast value above 255 would be
    /// silently truncated.
    /// </summary>
    public static int WriteMessageType( byte[] __input,  int __offset, LPMessage e) {
        var __i = (UInt32)e;
        __input[__offset] = (byte)(__i & 0xFF);
        return __offset + 1;
    }

    /// <summary>
    /// Any byte is accepted. Casting to an enum does not validate, so an undefined code such as 5
    /// comes back as (LPMessage)5. Shifting the zero accumulator leaves just the single byte read.
    /// </summary>
    public static int ReadMessageType( byte[] __input,  int __offset, out LPMessage e) {
        UInt32 __i = 0;
        __i = (__i << 8) | __input[__offset];
        e = (LPMessage)__i;
        return __offset + 1;
    }

    public static int GetMessageTypeSize( LPMessage e) {
        return 1;
    }

    /// <summary>
    /// Undefined codes map to kLPEnumCodeInvalid here. The enum's own ToString, which the packet
    /// classes use, prints the number instead.
    /// </summary>
    public static string GetMessageTypeName( LPMessage e) {
        switch ( e) {
            case  LPMessage.LP_WhosOutThere:
                return "LP_WhosOutThere";
            case  LPMessage.LP_WhosOutThereResp:
                return "LP_WhosOutThereResp";
            case  LPMessage.LP_NetworkJoinNotify:
                return "LP_NetworkJoinNotify";
            case  LPMessage.LP_SilenceNotifies:
                return "LP_SilenceNotifies";
            case  LPMessage.LP_RequestRepeaterState:
                return "LP_RequestRepeaterState";
            default:
                return "kLPEnumCodeInvalid";
        }
    }

    public enum LPSilenceEnum {
        kLPSilenceEnum_unsilence = 0,
        kLPSilenceEnum_silence = 1,
        kLPSilenceEnum_silenceAndSignalDuplicatePositionError = 2
    }
    /// <summary>
    /// One byte on the wire, with the same truncation rule as WriteMessageType.
    /// </summary>
    public static int WriteSilenceMode( byte[] __input,  int __offset, LPSilenceEnum e) {
        var __i = (UInt32)e;
        __input[__offset] = (byte)(__i & 0xFF);
        return __offset + 1;
    }

    /// <summary>
    /// Undefined bytes are kept as unnamed enum values, with the same behaviour as ReadMessageType.
    /// </summary>
    public static int ReadSilenceMode( byte[] __input,  int __offset, out LPSilenceEnum e) {
        UInt32 __i = 0;
        __i = (__i << 8) | __input[__offset];
        e = (LPSilenceEnum)__i;
        return __offset + 1;
    }

    public static int GetSilenceModeSize( LPSilenceEnum e) {
        return 1;
    }

    public static string GetSilenceModeName( LPSilenceEnum e) {
        switch ( e) {
            case  LPSilenceEnum.kLPSilenceEnum_unsilence:
                return "kLPSilenceEnum_unsilence";
            case  LPSilenceEnum.kLPSilenceEnum_silence:
                return "kLPSilenceEnum_silence";
            case  LPSilenceEnum.kLPSilenceEnum_silenceAndSignalDuplicatePositionError:
                return "kLPSilenceEnum_silenceAndSignalDuplicatePositionError";
            default:
                return "kLPEnumCodeInvalid";
        }
    }

} // class LpMessageCodec

/// <summary>
/// The whole message is the single SilenceMode byte. For example, kLPSilenceEnum_silence serialises
/// to 01.
/// </summary>
public class LpSilenceNotify {
    private LpMessageCodec.LPSilenceEnum silenceMode;
    public LpMessageCodec.LPSilenceEnum SilenceMode {
        get { return silenceMode; }
        set { silenceMode = value; }
    }

    public byte[] ToBytes() {
        byte[] __LpSilenceNotify__msg = new byte[GetSize()];
        WriteTo( __LpSilenceNotify__msg, 0);
        return __LpSilenceNotify__msg;
    }

    public int WriteTo(byte[] __input, int __offset) {
        __offset = LpMessageCodec.WriteSilenceMode( __input,  __offset, SilenceMode);
        return __offset;
    }

    /// <summary>
    /// Reads from offset 0 with no length check, so an empty array throws IndexOutOfRangeException.
    /// </summary>
    public static LpSilenceNotify FromBytes(byte[] __input) {
        LpSilenceNotify __LpSilenceNotify__ = new LpSilenceNotify();
        __LpSilenceNotify__.ReadFrom( __input,  0);
        return __LpSilenceNotify__;
    }

    public int ReadFrom(byte[] __input, int __offset) {
        __offset = LpMessageCodec.ReadSilenceMode( __input,  __offset, out silenceMode);
        return __offset;
    }

    public int GetSize() {
        int __length = 0;
        __length += LpMessageCodec.GetSilenceModeSize(SilenceMode); // SilenceMode
        return __length;
    }

    public override string ToString() {
        String __output = "{";
        __output += "\"" + "Status" + "\"" + ": " + "\"";
        __output += SilenceMode.ToString();
        __output += "}";
        return __output;
    }
} // class LpSilenceNotify

/// <summary>
/// Wire layout is one type byte, followed by a payload only for NetworkJoinNotify (one byte) or
/// SilenceNotifies (one byte). For example, NetworkJoinNotify with id 5 is 09 05, SilenceNotifies
/// with silence is 0A 01, and every other type is the type byte alone.
/// </summary>
public class LpPacket {
    private LpMessageCodec.LPMessage messageType;
    private byte networkJoinId;
    public LpMessageCodec.LPMessage MessageType {
        get { return messageType; }
        set { messageType = value; }
    }

    public byte NetworkJoinId {
        get { return networkJoinId; }
        set { networkJoinId = value; }
    }

    public LpSilenceNotify SilenceNotify {
        get { return silenceNotify; }
        set { silenceNotify = value; }
    }

    /// <summary>
    /// Starts as an empty instance so a packet built without setting it still serialises. Assigning
    /// null breaks WriteTo and GetSize for SilenceNotifies.
    /// </summary>
    private LpSilenceNotify silenceNotify = new LpSilenceNotify();
    public byte[] ToBytes() {
        byte[] __LpPacket__msg = new byte[GetSize()];
        WriteTo( __LpPacket__msg, 0);
        return __LpPacket__msg;
    }

    public int WriteTo(byte[] __input, int __offset) {
        __offset = LpMessageCodec.WriteMessageType( __input,  __offset, MessageType);
        switch (MessageType){
            case LpMessageCodec.LPMessage.LP_NetworkJoinNotify:
                __offset = BigEndianCodec.WriteByte( __input,  __offset, NetworkJoinId);
                break;
            case LpMessageCodec.LPMessage.LP_SilenceNotifies:
                __offset = SilenceNotify.WriteTo( __input,  __offset);
                break;
        }
        return __offset;
    }

    public static LpPacket FromBytes(byte[] __input) {
        LpPacket __LpPacket__ = new LpPacket();
        __LpPacket__.ReadFrom( __input,  0);
        return __LpPacket__;
    }

    /// <summary>
    /// NetworkJoinId and SilenceNotify are only touched for their own type, so for other types they
    /// keep their earlier values and are not cleared.
    /// </summary>
    public int ReadFrom(byte[] __input, int __offset) {
        __offset = LpMessageCodec.ReadMessageType( __input,  __offset, out messageType);
        switch (MessageType){
            case LpMessageCodec.LPMessage.LP_NetworkJoinNotify:
                __offset = BigEndianCodec.ReadByte( __input,  __offset, out networkJoinId);
                break;
            case LpMessageCodec.LPMessage.LP_SilenceNotifies:
                __offset = SilenceNotify.ReadFrom( __input,  __offset);
                break;
        }
        return __offset;
    }

    /// <summary>
    /// Must mirror the switch in WriteTo, because ToBytes allocates exactly this many bytes.
    /// </summary>
    public int GetSize() {
        int __length = 0;
        __length += LpMessageCodec.GetMessageTypeSize(MessageType); // MessageType
        switch (MessageType){
            case LpMessageCodec.LPMessage.LP_NetworkJoinNotify:
                __length += 1; // NetworkJoinId
                break;
            case LpMessageCodec.LPMessage.LP_SilenceNotifies:
                __length += SilenceNotify.GetSize(); // SilenceNotify
                break;
        }
        return __length;
    }

    public override string ToString() {
        String __output = "{";
        __output += "\"" + "Type" + "\"" + ": " + "\"";
        __output += MessageType.ToString();
        __output += ", ";
        switch (MessageType){
            case LpMessageCodec.LPMessage.LP_NetworkJoinNotify:
                // The key here, NetworkJoinResult_, is what NetworkJoinId prints under, as a
                // decimal number.
                __output += "\"" + "NetworkJoinResult_" + "\"" + ": ";
                __output += NetworkJoinId.ToString();
                break;
            case LpMessageCodec.LPMessage.LP_SilenceNotifies:
                __output += "\"" + "LowPowerUnion" + "\"" + ": ";
                __output += SilenceNotify.ToString();
                break;
        }
        __output += "}";
        return __output;
    }
} // class LpPacket

/// <summary>
/// Holds both byte orders. Methods without a suffix are big-endian and the LE ones are
/// little-endian. Every method writes or reads at __offset and returns the offset just past the
/// field, so calls can be chained.
/// </summary>
public class BigEndianCodec {
    static public int WriteByte( byte[] __input,  int __offset, byte __value) {
        __input[__offset] = __value;
        return __offset+1;
    }

    /// <summary>
    /// The cast keeps the two's-complement bit pattern, so -1 is written as FF.
    /// </summary>
    static public int WriteSByte( byte[] __input,  int __offset, sbyte __value) {
        return WriteByte( __input,  __offset, (byte)__value);
    }

    /// <summary>
    /// The most significant byte goes first. For example, 0x1234 is written as 12 34.
    /// </summary>
    static public int WriteUInt16( byte[] __input,  int __offset, UInt16 __value) {
        __input[__offset+0] = (byte)((__value>>8) & 0xFF);
        __input[__offset+1] = (byte)((__value>>0) & 0xFF);
        return __offset+2;
    }

    static public int WriteInt16( byte[] __input,  int __offset, Int16 __value) {
        return WriteUInt16( __input,  __offset, (UInt16)__value);
    }

    /// <summary>
    /// For example, 0x12345678 is written as 12 34 56 78.
    /// </summary>
    static public int WriteUInt32( byte[] __input,  int __offset, UInt32 __value) {
        __input[__offset+0] = (byte)((__value>>24) & 0xFF);
        __input[__offset+1] = (byte)((__value>>16) & 0xFF);
        __input[__offset+2] = (byte)((__value>>8) & 0xFF);
        __input[__offset+3] = (byte)((__value>>0) & 0xFF);
        return __offset+4;
    }

    static public int WriteInt32( byte[] __input,  int __offset, Int32 __value) {
        return WriteUInt32( __input,  __offset, (UInt32)__value);
    }

    static public int ReadByte( byte[] __input,  int __offset, out byte __value) {
        __value = __input[__offset];
        return __offset+1;
    }

    static public int ReadSByte( byte[] __input,  int __offset, out sbyte __value) {
        __value = (sbyte)__input[__offset];
        return __offset+1;
    }

    /// <summary>
    /// The first byte ends up in the high half. For example, 12 34 reads back as 0x1234.
    /// </summary>
    static public int ReadUInt16( byte[] __input,  int __offset, out UInt16 __value) {
        __value = __input[__offset];
        __value = (UInt16)((__value<<8) | __input[__offset+1]);
        return __offset+2;
    }

    /// <summary>
    /// The shift widens the value to int. The cast back to Int16 then restores the sign in an
    /// unchecked context, so FF FE reads as -2.
    /// </summary>
    static public int ReadInt16( byte[] __input,  int __offset, out Int16 __value) {
        __value = __input[__offset];
        __value = (Int16)((__value<<8) | __input[__offset+1]);
        return __offset+2;
    }

    static public int ReadUInt32( byte[] __input,  int __offset, out UInt32 __value) {
        __value = __input[__offset];
        __value = (__value<<8) | __input[__offset+1];
        __value = (__value<<8) | __input[__offset+2];
        __value = (__value<<8) | __input[__offset+3];
        return __offset+4;
    }

    /// <summary>
    /// The top byte shifts into the sign bit, so FF FF FF FE reads as -2. This depends on the
    /// default unchecked arithmetic.
    /// </summary>
    static public int ReadInt32( byte[] __input,  int __offset, out Int32 __value) {
        __value = __input[__offset];
        __value = (__value<<8) | __input[__offset+1];
        __value = (__value<<8) | __input[__offset+2];
        __value = (__value<<8) | __input[__offset+3];
        return __offset+4;
    }

    static public int WriteByteLE( byte[] __input,  int __offset, byte __value) {
        __input[__offset] = __value;
        return __offset+1;
    }

    static public int WriteSByteLE( byte[] __input,  int __offset, sbyte __value) {
        return WriteByteLE( __input,  __offset, (byte)__value);
    }

    /// <summary>
    /// The low byte goes first. For example, 0x1234 is written as 34 12.
    /// </summary>
    static public int WriteUInt16LE( byte[] __input,  int __offset, UInt16 __value) {
        __input[__offset+1] = (byte)((__value>>8) & 0xFF);
        __input[__offset+0] = (byte)((__value>>0) & 0xFF);
        return __offset+2;
    }

    static public int WriteInt16LE( byte[] __input,  int __offset, Int16 __value) {
        return WriteUInt16LE( __input,  __offset, (UInt16)__value);
    }

    /// <summary>
    /// For example, 0x12345678 is written as 78 56 34 12.
    /// </summary>
    static public int WriteUInt32LE( byte[] __input,  int __offset, UInt32 __value) {
        __input[__offset+3] = (byte)((__value>>24) & 0xFF);
        __input[__offset+2] = (byte)((__value>>16) & 0xFF);
        __input[__offset+1] = (byte)((__value>>8) & 0xFF);
        __input[__offset+0] = (byte)((__value>>0) & 0xFF);
        return __offset+4;
    }

    static public int WriteInt32LE( byte[] __input,  int __offset, Int32 __value) {
        return WriteUInt32LE( __input,  __offset, (UInt32)__value);
    }

    static public int ReadByteLE( byte[] __input,  int __offset, out byte __value) {
        __value = __input[__offset];
        return __offset+1;
    }

    static public int ReadSByteLE( byte[] __input,  int __offset, out sbyte __value) {
        __value = (sbyte)__input[__offset];
        return __offset+1;
    }

    /// <summary>
    /// The byte at __offset+1 is the high byte. For example, 34 12 reads back as 0x1234.
    /// </summary>
    static public int ReadUInt16LE( byte[] __input,  int __offset, out UInt16 __value) {
        __value = __input[__offset+1];
        __value = (UInt16)((__value<<8) | __input[__offset]);
        return __offset+2;
    }

    static public int ReadInt16LE( byte[] __input,  int __offset, out Int16 __value) {
        __value = __input[__offset+1];
        __value = (Int16)((__value<<8) | __input[__offset]);
        return __offset+2;
    }

    static public int ReadUInt32LE( byte[] __input,  int __offset, out UInt32 __value) {
        __value = __input[__offset+3];
        __value = (__value<<8) | __input[__offset+2];
        __value = (__value<<8) | __input[__offset+1];
        __value = (__value<<8) | __input[__offset];
        return __offset+4;
    }

    /// <summary>
    /// The byte at __offset+3 supplies the sign, so FE FF FF FF reads as -2.
    /// </summary>
    static public int ReadInt32LE( byte[] __input,  int __offset, out Int32 __value) {
        __value = __input[__offset+3];
        __value = (__value<<8) | __input[__offset+2];
        __value = (__value<<8) | __input[__offset+1];
        __value = (__value<<8) | __input[__offset];
        return __offset+4;
    }

} // class BigEndianCodec
