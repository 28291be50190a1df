/*
 * Wraps a single IdentifiedHandle as a message whose encoding is just the handle's own bytes.
 * ToBytes asks the handle for its size, allocates that much and has the handle write itself;
 * FromBytesAt reads into the handle made by the default constructor.
 */
using Oblania.Types;
public class HandleMessage : SerializableBase {
    private IdentifiedHandle handle;
    public IdentifiedHandle Handle {
        get {
            return handle;
        }
        set {
            handle = value;
        }
    }
    #region Constructors
    public HandleMessage() {
        // Needed because deserialize reads into this handle rather than creating one.
        handle = new IdentifiedHandle();
    }
    public HandleMessage(IdentifiedHandle handle) {
        this.handle = handle;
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
        return _cgen_offset;
    }
    public static HandleMessage FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static HandleMessage FromBytesAt(byte[] src, int offset) {
        HandleMessage output = new HandleMessage();
        output.deserialize(src, offset);
        return output;
    }
    /// <summary>
    /// Returns the offset after the handle, as reported by the handle's ReadFrom.
    /// </summary>
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Handle.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += this.Handle.GetSize();
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "handle: ";
        // The handle's text is nested inside this object's braces.
        output += this.Handle.ToString();
        output += "}\n";
        return output;
    }
    #endregion
}
