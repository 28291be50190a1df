/// <summary>
/// Frames one protocol message as a 16-bit length, a message type, one payload chosen by that type,
/// and a 32-bit checksum. Six payload objects of different kinds are held side by side. WriteTo,
/// ReadFrom, GetSize and ToString each switch on MessageType and touch only the matching payload,
/// so changing MessageType changes which payload goes on the wire. Length and Checksum are stored
/// and sent as given; nothing in this class derives them from the payload. The four switches must
/// list the same cases, or the computed size and the written bytes no longer agree.
/// </summary>
public class FotaPacket
{
    /// <summary>
    /// Serialized verbatim as the first two bytes; GetSize does not consult it, so the caller
    /// decides what value it carries.
    /// </summary>
    private ushort length;
    private FotaProtocol.FotaMessage messageType;
    /// <summary>
    /// Every payload field starts as a default object, so the switch in ReadFrom can fill whichever
    /// one the type selects without a null check; the other five keep their defaults.
    /// </summary>
    private ProgramImage beginPayload = new ProgramImage();
    private ProgramChunkMessage chunkPayload = new ProgramChunkMessage();
    private FinishMessage finishPayload = new FinishMessage();
    private Begin2Message begin2Payload = new Begin2Message();
    private EraseRegionMessage eraseRegionPayload = new EraseRegionMessage();
    private RelayMessage relayPayload = new RelayMessage();
    private uint checksum;

    public ushort Length
    {
        get { return length; }
        set { length = value; }
    }

    public FotaProtocol.FotaMessage MessageType
    {
        get { return messageType; }
        set { messageType = value; }
    }

    public ProgramImage BeginPayload
    {
        get { return beginPayload; }
        set { beginPayload = value; }
    }

    public ProgramChunkMessage ChunkPayload
    {
        get { return chunkPayload; }
        set { chunkPayload = value; }
    }

    public FinishMessage FinishPayload
    {
        get { return finishPayload; }
        set { finishPayload = value; }
    }

    public Begin2Message Begin2Payload
    {
        get { return begin2Payload; }
        set { begin2Payload = value; }
    }

    public EraseRegionMessage EraseRegionPayload
    {
        get { return eraseRegionPayload; }
        set { eraseRegionPayload = value; }
    }

    public RelayMessage RelayPayload
    {
        get { return relayPayload; }
        set { relayPayload = value; }
    }

    public uint Checksum
    {
        get { return checksum; }
        set { checksum = value; }
    }

    public FotaPacket() {}

    /// <summary>
    /// Each overload sets one payload plus the header and checksum. The caller must pass a
    /// messageType that selects that same payload, since serialization looks only at MessageType,
    /// not at which constructor was used.
    /// </summary>
    public FotaPacket(ushort length, FotaProtocol.FotaMessage messageType, ProgramImage payload, uint checksum) : this()
    {
        this.length = length;
        this.messageType = messageType;
        beginPayload = payload;
        this.checksum = checksum;
    }

    public FotaPacket(ushort length, FotaProtocol.FotaMessage messageType, ProgramChunkMessage payload, uint checksum) : this()
    {
        this.length = length;
        this.messageType = messageType;
        chunkPayload = payload;
        this.checksum = checksum;
    }

    public FotaPacket(ushort length, FotaProtocol.FotaMessage messageType, FinishMessage payload, uint checksum) : this()
    {
        this.length = length;
        this.messageType = messageType;
        finishPayload = payload;
        this.checksum = checksum;
    }

    public FotaPacket(ushort length, FotaProtocol.FotaMessage messageType, Begin2Message payload, uint checksum) : this()
    {
        this.length = length;
        this.messageType = messageType;
        begin2Payload = payload;
        this.checksum = checksum;
    }

    public FotaPacket(ushort length, FotaProtocol.FotaMessage messageType, EraseRegionMessage payload, uint checksum) : this()
    {
        this.length = length;
        this.messageType = messageType;
        eraseRegionPayload = payload;
        this.checksum = checksum;
    }

    public FotaPacket(ushort length, FotaProtocol.FotaMessage messageType, RelayMessage payload, uint checksum) : this()
    {
        this.length = length;
        this.messageType = messageType;
        relayPayload = payload;
        this.checksum = checksum;
    }

    /// <summary>
    /// Allocates exactly GetSize() bytes, so MessageType and the selected payload must not change
    /// between sizing and writing.
    /// </summary>
    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSize()];
        WriteTo(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// Order on the wire is length, type, selected payload, checksum. A type outside the six
    /// handled cases writes no payload, so the checksum follows the type directly.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, Length);
        offset = FotaProtocol.WriteFotaMessage(buffer, offset, MessageType);
        switch (MessageType) {
            case FotaProtocol.FotaMessage.kMessageType_Begin:
                offset = BeginPayload.WriteTo(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_ProgramChunk:
                offset = ChunkPayload.WriteTo(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_Finish:
                offset = FinishPayload.WriteTo(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_Begin2:
                offset = Begin2Payload.WriteTo(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_EraseRegion:
                offset = EraseRegionPayload.WriteTo(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_Relay:
                offset = RelayPayload.WriteTo(buffer, offset);
            break;
        }
        // The checksum is appended after the payload as stored; it is not recomputed over the
        // bytes just written.
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, Checksum);
        return offset;
    }

    public static FotaPacket Parse(byte[] buffer) {
        return Parse(buffer, 0);
    }

    public static FotaPacket Parse(byte[] buffer, int offset) {
        FotaPacket x = new FotaPacket();
        x.ReadFrom(buffer, offset);
        return x;
    }

    /// <summary>
    /// Reads the type first because it decides which payload parser runs next. That payload object
    /// is filled in place, so on a reused packet the non-selected payloads keep their earlier
    /// contents.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out length);
        offset = FotaProtocol.ReadFotaMessage(buffer, offset, out messageType);
        switch (MessageType) {
            case FotaProtocol.FotaMessage.kMessageType_Begin:
                offset = BeginPayload.ReadFrom(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_ProgramChunk:
                offset = ChunkPayload.ReadFrom(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_Finish:
                offset = FinishPayload.ReadFrom(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_Begin2:
                offset = Begin2Payload.ReadFrom(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_EraseRegion:
                offset = EraseRegionPayload.ReadFrom(buffer, offset);
            break;
            case FotaProtocol.FotaMessage.kMessageType_Relay:
                offset = RelayPayload.ReadFrom(buffer, offset);
            break;
        }
        // Returns the offset after the checksum, which lets a caller find a following packet in
        // the same buffer.
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out checksum);
        return offset;
    }

    /// <summary>
    /// Sums 2 for length, the type's encoded width, the selected payload's size and 4 for the
    /// checksum; for example a Finish message with a 1-byte type would be 2 + 1 + 4 + 4 = 11 bytes.
    /// </summary>
    public int GetSize() {
        int sz = 0;
        sz += 2; // length
        // The type's width is taken from FotaProtocol rather than written here as a constant.
        sz += FotaProtocol.GetFotaMessageSize(MessageType);
        switch (MessageType) {
            case FotaProtocol.FotaMessage.kMessageType_Begin:
                sz += BeginPayload.GetSize();
            break;
            case FotaProtocol.FotaMessage.kMessageType_ProgramChunk:
                sz += ChunkPayload.GetSize();
            break;
            case FotaProtocol.FotaMessage.kMessageType_Finish:
                sz += FinishPayload.GetSize();
            break;
            case FotaProtocol.FotaMessage.kMessageType_Begin2:
                sz += Begin2Payload.GetSize();
            break;
            case FotaProtocol.FotaMessage.kMessageType_EraseRegion:
                sz += EraseRegionPayload.GetSize();
            break;
            case FotaProtocol.FotaMessage.kMessageType_Relay:
                sz += RelayPayload.GetSize();
            break;
        }
        sz += 4; // checksum
        return sz;
    }

    /// <summary>
    /// The payload label depends on the type. A type outside the six cases prints no payload but
    /// still emits the comma before the checksum, and nested payloads add their own trailing
    /// newline.
    /// </summary>
    public override string ToString() {
        string result = "{";
        result += "length: ";
        result += "0x" + (Length.ToString("x4"));
        result += ", ";
        result += "message_type: ";
        result += MessageType;
        result += ", ";
        switch (MessageType) {
            case FotaProtocol.FotaMessage.kMessageType_Begin:
                result += "begin_msg: ";
                result += BeginPayload;
            break;
            case FotaProtocol.FotaMessage.kMessageType_ProgramChunk:
                result += "program_chunk_msg: ";
                result += ChunkPayload;
            break;
            case FotaProtocol.FotaMessage.kMessageType_Finish:
                result += "finish_msg: ";
                result += FinishPayload;
            break;
            case FotaProtocol.FotaMessage.kMessageType_Begin2:
                result += "begin_msg2: ";
                result += Begin2Payload;
            break;
            case FotaProtocol.FotaMessage.kMessageType_EraseRegion:
                result += "erase_msg: ";
                result += EraseRegionPayload;
            break;
            case FotaProtocol.FotaMessage.kMessageType_Relay:
                result += "relay_msg: ";
                result += RelayPayload;
            break;
        }
        result += ", ";
        result += "checksum: ";
        result += "0x" + (Checksum.ToString("x8"));
        result += "}\n";

        return result;
    }
};
