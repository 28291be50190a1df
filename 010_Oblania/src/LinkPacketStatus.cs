/// <summary>
/// Encodes a link status record as a 2-byte link id followed by the bytes of an OblaniaStatus
/// object. Serialize and Deserialize handle the id through PrimitiveCodec and pass the following
/// offset to the status object's own serialize and deserialize, returning where that ends.
/// SerialLength is therefore 2 plus the status object's serialLength. The default constructor
/// creates a fresh OblaniaStatus because Deserialize decodes into the existing Status object rather
/// than replacing it. ToString shows the id as 0x plus four hex digits, so 42 appears as 0x002a.
/// </summary>
public class LinkPacketStatus : ITrailerCodec {
    private ushort linkId;
    private Oblania.Generated.OblaniaStatus status;
    public ushort LinkId  {
        get {
            return linkId;
        }
        set {
            linkId = value;
        }
    }
    public Oblania.Generated.OblaniaStatus Status  {
        get {
            return status;
        }
        set {
            status = value;
        }
    }
    public LinkPacketStatus() {
        status = new Oblania.Generated.OblaniaStatus();
    }
    public LinkPacketStatus(ushort linkId, Oblania.Generated.OblaniaStatus status) {
        this.linkId = linkId;
        this.status = status;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }
    public int Serialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, LinkId);
        offset = Status.serialize(buffer, offset);
        return offset;
    }
    public static LinkPacketStatus FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static LinkPacketStatus FromBytesAt(byte[] data, int offset) {
        LinkPacketStatus result = new LinkPacketStatus();
        result.Deserialize(data, offset);
        return result;
    }
    public int Deserialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out linkId);
        offset = Status.deserialize(buffer, offset);
        return offset;
    }
    public int SerialLength() {
        int size = 0;
        size += 2;
        size += Status.serialLength();
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "link_id: ";
        text = text + "0x" + LinkId.ToString("x4");
        text += ", ";
        text += "status: ";
        text += Status.ToString();
        text += "}\n";
        return text;
    }
}
