/// <summary>
/// Frames a link command behind a CommandHeader: the header's bytes come first and the
/// LinkCommand's bytes follow directly after. Serialize and Deserialize pass the offset returned by
/// the header on to the link command, so the header has to be handled first in both directions.
/// SerialLength adds the header's GetSize to the command's length, which lets ToBytes allocate
/// exactly what Serialize writes. The default constructor allocates both parts because Deserialize,
/// and so FromBytesAt, fills the existing header and command in place instead of creating new ones.
/// ToString nests each part's text inside braces.
/// </summary>
public class SerialFramedCommand : IFieldCodec {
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
    public SerialFramedCommand() {
        serialHeader = new CommandHeader();
        linkCmd = new LinkCommand();
    }
    public SerialFramedCommand(CommandHeader serialHeader, LinkCommand linkCmd) {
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
    public static SerialFramedCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static SerialFramedCommand FromBytesAt(byte[] data, int offset) {
        SerialFramedCommand result = new SerialFramedCommand();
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
