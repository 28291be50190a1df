/*
 * Sends a handle followed by a 32-bit value named UseHash, encoded in that order, taking the
 * handle's own size plus four bytes. serialize and deserialize mirror each other step by step, and
 * FromBytesAt decodes into the handle allocated by the default constructor.
 */
using Oblania.Types;
public class HashedHandleMessage : SerializableBase {
    private IdentifiedHandle handle;
    private uint useHash;
    public IdentifiedHandle Handle {
        get {
            return handle;
        }
        set {
            handle = value;
        }
    }
    public uint UseHash {
        get {
            return useHash;
        }
        set {
            useHash = value;
        }
    }
    #region Constructors
    public HashedHandleMessage() {
        handle = new IdentifiedHandle();
    }
    /// <summary>
    /// serialize, deserialize and serialLength all call into the handle, so the one passed here
    /// must not be null.
    /// </summary>
    public HashedHandleMessage(IdentifiedHandle handle, uint useHash) {
        this.handle = handle;
        this.useHash = useHash;
    }
    #endregion
    #region Serializacion/Deserializacion
    public byte[] ToBytes() {
        byte[] bytes = new byte [serialLength()];
        serialize(bytes, 0);
        return bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Handle.WriteTo(_cgen_dest, _cgen_offset);
        // The 32-bit value comes right after the handle's last byte, so its position shifts with
        // the handle's size.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.UseHash);
        return _cgen_offset;
    }
    public static HashedHandleMessage FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static HashedHandleMessage FromBytesAt(byte[] src, int offset) {
        HashedHandleMessage output = new HashedHandleMessage();
        output.deserialize(src, offset);
        return output;
    }
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Handle.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.useHash);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += this.Handle.GetSize();
        // Four bytes for UseHash.
        length += 4;
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "handle: ";
        output += this.Handle.ToString();
        output += ", ";
        output += "useHash: ";
        // Printed as eight hex digits, e.g. 255 shows as 0x000000ff.
        output += "0x" + this.UseHash.ToString("x8");
        output += "}\n";
        return output;
    }
    #endregion
}
