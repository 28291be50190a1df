/// <summary>
/// Prefixes a nested DmxMessage with a one-byte total and encodes the two back to back. The nested
/// message is handled through its own serialize, deserialize and serialLength, so this size is one
/// byte more than whatever that payload reports.
/// </summary>
public class SetupDmxMessage : SerializableBase {
    private byte total;
    private DmxMessage setupDmxPayload;
    public byte Total {
        get {
            return total;
        }
        set {
            total = value;
        }
    }
    public DmxMessage SetupDmxPayload {
        get {
            return setupDmxPayload;
        }
        set {
            setupDmxPayload = value;
        }
    }
    #region Constructors
    public SetupDmxMessage() {
        // deserialize reads into this payload object, so the default instance must exist before
        // FromBytesAt calls it.
        setupDmxPayload = new DmxMessage();
    }
    public SetupDmxMessage(byte total, DmxMessage setupDmxPayload) {
        this.total = total;
        this.setupDmxPayload = setupDmxPayload;
    }
    #endregion
    #region Serializacion/Deserializacion
    public byte[] ToBytes() {
        byte[] bytes = new byte [serialLength()];
        serialize(bytes, 0);
        return bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Total);
        // The payload starts right after the total byte and receives the current offset, e.g. a
        // start offset of 0 hands it offset 1.
        _cgen_offset = this.SetupDmxPayload.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static SetupDmxMessage FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static SetupDmxMessage FromBytesAt(byte[] src, int offset) {
        SetupDmxMessage output = new SetupDmxMessage();
        output.deserialize(src, offset);
        return output;
    }
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.total);
        // Order matches serialize: the total first, then the payload, which returns the final
        // offset.
        _cgen_offset = this.SetupDmxPayload.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += 1;
        length += this.SetupDmxPayload.serialLength();
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "total: ";
        output += "0x" + this.Total.ToString("x2");
        output += ", ";
        // The payload's own text, including its trailing newline, sits inside these braces.
        output += "setupDMXPayload: ";
        output += this.SetupDmxPayload.ToString();
        output += "}\n";
        return output;
    }
    #endregion
}
