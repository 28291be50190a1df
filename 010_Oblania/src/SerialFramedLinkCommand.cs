/// <summary>
/// Puts a CommandHeader in front of a LinkCommand, with the same layout and steps as
/// SerialFramedCommand. Serialize writes the header with WriteTo and passes the returned offset to
/// the command's SerializeInto, and Deserialize mirrors this with ReadFrom and then
/// DeserializeFrom, so the header always comes first. SerialLength is the header's GetSize plus the
/// command's GetSerialLength, which is the buffer size ToBytes allocates. The default constructor
/// creates both parts because decoding fills them in place, and FromBytesAt relies on that.
/// ToString nests the two parts' text inside braces.
/// </summary>
public class SerialFramedLinkCommand : IFieldCodec {
    private CommandHeader serialHeader;
    private LinkCommand linkCmd;
    public CommandHeader SerialHeader  {
        get {
            return serialHeader;
        }
        set {
            serialHeader = value;
        }
    }
    public LinkCommand LinkCmd  {
        get {
            return linkCmd;
        }
        set {
            linkCmd = value;
        }
    }
    public SerialFramedLinkCommand() {
        serialHeader = new CommandHeader();
        linkCmd = new LinkCommand();
    }
    public SerialFramedLinkCommand(CommandHeader serialHeader, LinkCommand linkCmd) {
        this.serialHeader = serialHeader;
        this.linkCmd = linkCmd;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }
    public int Serialize(byte[] buffer, int offset) {
        offset = SerialHeader.WriteTo(buffer, offset);
        offset = LinkCmd.SerializeInto(buffer, offset);
        return offset;
    }
    public static SerialFramedLinkCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static SerialFramedLinkCommand FromBytesAt(byte[] data, int offset) {
        SerialFramedLinkCommand result = new SerialFramedLinkCommand();
        result.Deserialize(data, offset);
        return result;
    }
    public int Deserialize(byte[] buffer, int offset) {
        offset = SerialHeader.ReadFrom(buffer, offset);
        offset = LinkCmd.DeserializeFrom(buffer, offset);
        return offset;
    }
    public int SerialLength() {
        int size = 0;
        size += SerialHeader.GetSize();
        size += LinkCmd.GetSerialLength();
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "serialHeader: ";
        text += SerialHeader.ToString();
        text += ", ";
        text += "linkCmd: ";
        text += LinkCmd.ToString();
        text += "}\n";
        return text;
    }
}
