/// <summary>
/// Encodes a link command as an opcode followed by a payload whose type depends on that opcode.
/// SerializeInto writes the opcode through EnumCodec and then lets the payload write itself, and
/// GetSerialLength adds the two sizes, so ToBytes gets a buffer of exactly the right length.
/// DeserializeFrom reads the opcode first and only then creates a LinkSendPacket,
/// LinkPacketReceived or LinkPacketStatus to decode the rest; for any other opcode no payload is
/// read and the returned offset stops just past the opcode. The As properties give the payload as
/// one concrete type, or null when it holds another type. Opcode and Payload are set independently,
/// so a caller building a command must keep them matched for decoding to recreate the same payload
/// type.
/// </summary>
public class LinkCommand {
    private EnumCodec.LinkOpcode opcode;
    private ITrailerCodec payload;
    public EnumCodec.LinkOpcode Opcode  {
        get {
            return opcode;
        }
        set {
            opcode = value;
        }
    }
    public ITrailerCodec Payload  {
        get {
            return payload;
        }
        set {
            payload = value;
        }
    }
    public LinkSendPacket AsSendPacket  {
        get {
            return payload as LinkSendPacket;
        }
    }
    public LinkPacketReceived AsPacketReceived  {
        get {
            return payload as LinkPacketReceived;
        }
    }
    public LinkPacketStatus AsPacketStatus  {
        get {
            return payload as LinkPacketStatus;
        }
    }
    public LinkCommand() {
    }
    public LinkCommand(EnumCodec.LinkOpcode opcode, ITrailerCodec payload) {
        this.opcode = opcode;
        this.payload = payload;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSerialLength()];
        SerializeInto(bytes, 0);
        return bytes;
    }
    public int SerializeInto(byte[] buffer, int offset) {
        offset = EnumCodec.WriteLinkOpcode(buffer, offset, Opcode);
        offset = Payload.Serialize(buffer, offset);
        return offset;
    }
    public static LinkCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static LinkCommand FromBytesAt(byte[] data, int offset) {
        LinkCommand result = new LinkCommand();
        result.DeserializeFrom(data, offset);
        return result;
    }
    public int DeserializeFrom(byte[] buffer, int offset) {
        offset = EnumCodec.ReadLinkOpcode(buffer, offset, out opcode);
        switch (Opcode) {
            case EnumCodec.LinkOpcode.kLinkOpcode_SendPacket:
                payload = new LinkSendPacket();
                offset = Payload.Deserialize(buffer, offset);
                break;
            case EnumCodec.LinkOpcode.kLinkOpcode_PacketReceived:
                payload = new LinkPacketReceived();
                offset = Payload.Deserialize(buffer, offset);
                break;
            case EnumCodec.LinkOpcode.kLinkOpcode_PacketStatus:
                payload = new LinkPacketStatus();
                offset = Payload.Deserialize(buffer, offset);
                break;
        }
        return offset;
    }
    public int GetSerialLength() {
        int size = 0;
        size += EnumCodec.LinkOpcodeSize(Opcode);
        size += Payload.SerialLength();
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "opcode: ";
        text += Opcode.ToString();
        text += ", ";
        text += "link_payload: ";
        text += Payload.ToString();
        text += "}\n";
        return text;
    }
}
