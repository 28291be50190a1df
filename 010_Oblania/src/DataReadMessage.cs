/*
 * Pairs a handle with a start position, a byte count and up to 64 data bytes, and encodes them as
 * the handle, two 16-bit fields, then the data. NumBytes sets how many data bytes travel, capped
 * at the 64 of MaxDataBytes in serialize, deserialize, serialLength and ToString alike. Decoding
 * fills the 64-byte array the default constructor allocates.
 */
using Oblania.Types;
public class DataReadMessage : SerializableBase {
    public const uint MaxDataBytes = 64;
    private IdentifiedHandle handle;
    private ushort startByte;
    private ushort numBytes;
    private byte[] data;
    public IdentifiedHandle Handle {
        get {
            return handle;
        }
        set {
            handle = value;
        }
    }
    public ushort StartByte {
        get {
            return startByte;
        }
        set {
            startByte = value;
        }
    }
    public ushort NumBytes {
        get {
            return numBytes;
        }
        set {
            numBytes = value;
        }
    }
    public byte[] Data {
        get {
            return data;
        }
        set {
            data = value;
        }
    }
    #region Constructors
    public DataReadMessage() {
        handle = new IdentifiedHandle();
        // Sized to the 64-byte cap that deserialize honours.
        data = new byte[64];
    }
    public DataReadMessage(IdentifiedHandle handle, ushort startByte, ushort numBytes, byte[] data) {
        this.handle = handle;
        this.startByte = startByte;
        this.numBytes = numBytes;
        // The caller's array is kept by reference, not copied.
        this.data = data;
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
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.StartByte);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.NumBytes);
        // At most 64 data bytes are written even if NumBytes is larger; the 16-bit count already
        // written still holds the uncapped value.
        for (int i = 0; (i) < (this.NumBytes) && i < 64; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }
        return _cgen_offset;
    }
    public static DataReadMessage FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static DataReadMessage FromBytesAt(byte[] src, int offset) {
        DataReadMessage output = new DataReadMessage();
        output.deserialize(src, offset);
        return output;
    }
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Handle.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.startByte);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.numBytes);
        // The same cap keeps reads within the 64-byte buffer and keeps the returned offset
        // consistent with serialLength.
        for (int i = 0; (i) < (this.NumBytes) && i < 64; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += this.Handle.GetSize();
        length += 2;
        length += 2;
        // Example: with NumBytes 10 the size is the handle size plus 4 plus 10; with NumBytes 100
        // it is the handle size plus 4 plus 64.
        length += (int)System.Math.Min((uint)NumBytes, MaxDataBytes);
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "handle: ";
        output += this.Handle.ToString();
        output += ", ";
        // Keys here use underscores, and the data list is labelled show_data, unlike the field
        // names.
        output += "start_byte: ";
        output += "0x" + this.StartByte.ToString("x4");
        output += ", ";
        output += "num_bytes: ";
        output += "0x" + this.NumBytes.ToString("x4");
        output += ", ";
        output += "show_data: ";
        string _cgen_sep1 = "[";
        for (int i = 0; (i) < (this.NumBytes) && i < MaxDataBytes; i++) {
            output += _cgen_sep1;
            output += "0x" + this.Data[i].ToString("x2");
            _cgen_sep1 = ", ";
        }
        output += "]";
        output += "}\n";
        return output;
    }
    #endregion
}
