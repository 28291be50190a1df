/// <summary>
/// Wraps one TPCAL status enum value as a payload whose wire form is handled entirely by EnumCodec.
/// WritePcalStatus and ReadPcalStatus do the encoding, and SizeOfPcalStatus gives the byte count,
/// so serialLength depends on the current Status value rather than on a fixed number. ToBytes sizes
/// a buffer first and then serializes into it, while FromBytesAt deserializes into a fresh
/// instance. TpcalCommandFrame embeds it as the payload of its PCALStatus command.
/// </summary>
public class StatusPayload : SerializableBase {
    private EnumCodec.TPCALStatus status;
    public EnumCodec.TPCALStatus Status {
        get {
            return status;
        }
        set {
            status = value;
        }
    }
    public StatusPayload() {
    }
    public StatusPayload(EnumCodec.TPCALStatus status) {
        this.status = status;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WritePcalStatus(_cgen_dest, _cgen_offset, Status);
        return _cgen_offset;
    }
    public static StatusPayload FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    public static StatusPayload FromBytesAt(byte[] source, int offset) {
        StatusPayload result = new StatusPayload();
        result.deserialize(source, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadPcalStatus(_cgen_src, _cgen_offset, out status);
        return _cgen_offset;
    }
    public int serialLength() {
        int size = 0;
        size += EnumCodec.SizeOfPcalStatus(Status);
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "value: ";
        text += Status.ToString();
        text += "}\n";
        return text;
    }
}
