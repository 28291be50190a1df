/// <summary>
/// Prefixes a link command with an options value of type EnumCodec.TVerifiedInterpanOptions,
/// writing the options through EnumCodec and the LinkCommand's bytes right after them. Deserialize
/// reads the options first and hands the next offset to the link command, which then chooses its
/// payload type from its own opcode. SerialLength adds the size EnumCodec reports for the current
/// options to the command's length, so ToBytes allocates exactly what Serialize writes. The default
/// constructor creates only the LinkCommand, which Deserialize fills in place, while the options
/// are read straight into their field. ToString shows the options through the enum's ToString,
/// followed by the command's text.
/// </summary>
public class VerifiedInterpanCommand : IFieldCodec {
    private EnumCodec.TVerifiedInterpanOptions options;
    private LinkCommand linkCmd;
    public EnumCodec.TVerifiedInterpanOptions Options  {
        get {
            return options;
        }
        set {
            options = value;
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
    public VerifiedInterpanCommand() {
        linkCmd = new LinkCommand();
    }
    public VerifiedInterpanCommand(EnumCodec.TVerifiedInterpanOptions options, LinkCommand linkCmd) {
        this.options = options;
        this.linkCmd = linkCmd;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }
    public int Serialize(byte[] buffer, int offset) {
        offset = EnumCodec.WriteVerifiedInterpanOptions(buffer, offset, Options);
        offset = LinkCmd.SerializeInto(buffer, offset);
        return offset;
    }
    public static VerifiedInterpanCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static VerifiedInterpanCommand FromBytesAt(byte[] data, int offset) {
        VerifiedInterpanCommand result = new VerifiedInterpanCommand();
        result.Deserialize(data, offset);
        return result;
    }
    public int Deserialize(byte[] buffer, int offset) {
        offset = EnumCodec.ReadVerifiedInterpanOptions(buffer, offset, out options);
        offset = LinkCmd.DeserializeFrom(buffer, offset);
        return offset;
    }
    public int SerialLength() {
        int size = 0;
        size += EnumCodec.SizeOfVerifiedInterpanOptions(Options);
        size += LinkCmd.GetSerialLength();
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "options: ";
        text += Options.ToString();
        text += ", ";
        text += "linkCmd: ";
        text += LinkCmd.ToString();
        text += "}\n";
        return text;
    }
}
