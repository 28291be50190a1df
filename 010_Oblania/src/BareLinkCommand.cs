/// <summary>
/// Wraps a single LinkCommand and adds no bytes of its own, so its wire form, length and text are
/// exactly those of the inner command. Each codec method forwards to LinkCmd with the same buffer
/// and offset and returns the offset it gets back. The default constructor creates an empty
/// LinkCommand so that FromBytesAt has an instance to deserialize into. ToString only wraps the
/// inner text in braces.
/// </summary>
public class BareLinkCommand : IFieldCodec {
    private LinkCommand linkCmd;
    public LinkCommand LinkCmd  {
        get {
            return linkCmd;
        }
        set {
            linkCmd = value;
        }
    }
    public BareLinkCommand() {
        linkCmd = new LinkCommand();
    }
    public BareLinkCommand(LinkCommand linkCmd) {
        this.linkCmd = linkCmd;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }
    public int Serialize(byte[] buffer, int offset) {
        offset = LinkCmd.SerializeInto(buffer, offset);
        return offset;
    }
    public static BareLinkCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static BareLinkCommand FromBytesAt(byte[] data, int offset) {
        BareLinkCommand result = new BareLinkCommand();
        result.Deserialize(data, offset);
        return result;
    }
    public int Deserialize(byte[] buffer, int offset) {
        offset = LinkCmd.DeserializeFrom(buffer, offset);
        return offset;
    }
    public int SerialLength() {
        int size = 0;
        size += LinkCmd.GetSerialLength();
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "linkCmd: ";
        text += LinkCmd.ToString();
        text += "}\n";
        return text;
    }
}
