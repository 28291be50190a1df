/*
 * Carries a block of content bytes for a handle, together with the content type, an overall size,
 * the start position of the block and how many bytes it holds. The header fields are encoded first
 * in a fixed order, then the data bytes follow; NumBytes decides how many are written or read,
 * capped at the 200 set by MaxDataBytes. serialLength applies the same cap, so the buffer made by
 * ToBytes matches what serialize writes. Decoding goes into the 200-byte buffer the default
 * constructor allocates.
 */
using Oblania.Types;
public class DataBlockMessage : SerializableBase {
    /// <summary>
    /// Cap on the data bytes a single block encodes; serialLength and ToString use this constant,
    /// and both loops use the same limit of 200.
    /// </summary>
    public const uint MaxDataBytes = 200;
    private IdentifiedHandle handle;
    private EnumCodec.ContentType contentType;
    private ushort size;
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
    public EnumCodec.ContentType ContentType {
        get {
            return contentType;
        }
        set {
            contentType = value;
        }
    }
    public ushort Size {
        get {
            return size;
        }
        set {
            size = value;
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
    public DataBlockMessage() {
        handle = new IdentifiedHandle();
        // Sized to the cap so deserialize can fill up to 200 bytes without reallocating.
        data = new byte[200];
    }
    /// <summary>
    /// The supplied data array is stored as given; serialize reads its first min(numBytes, 200)
    /// entries.
    /// </summary>
    public DataBlockMessage(IdentifiedHandle handle, EnumCodec.ContentType contentType, ushort size, ushort startByte, ushort numBytes, byte[] data) {
        this.handle = handle;
        this.contentType = contentType;
        this.size = size;
        this.startByte = startByte;
        this.numBytes = numBytes;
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
        _cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, this.ContentType);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Size);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.StartByte);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.NumBytes);
        // NumBytes is written as stored even when it exceeds 200, but only 200 data bytes follow;
        // a reader applies the same cap, so both sides stay aligned.
        for (int i = 0; (i) < (this.NumBytes) && i < 200; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }
        return _cgen_offset;
    }
    public static DataBlockMessage FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static DataBlockMessage FromBytesAt(byte[] src, int offset) {
        DataBlockMessage output = new DataBlockMessage();
        output.deserialize(src, offset);
        return output;
    }
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Handle.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out this.contentType);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.size);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.startByte);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.numBytes);
        // Bytes are stored into the existing data array, so only the first min(NumBytes, 200)
        // positions are replaced by each call.
        for (int i = 0; (i) < (this.NumBytes) && i < 200; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += this.Handle.GetSize();
        length += EnumCodec.ContentTypeSize(this.ContentType);
        length += 2;
        length += 2;
        length += 2;
        // Example: with NumBytes 50 the total is the handle size plus the content type size plus 6
        // plus 50; with NumBytes 300 the data part stops at 200.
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
        output += "type: ";
        output += this.ContentType.ToString();
        output += ", ";
        output += "size: ";
        output += "0x" + this.Size.ToString("x4");
        output += ", ";
        output += "startByte: ";
        output += "0x" + this.StartByte.ToString("x4");
        output += ", ";
        output += "numBytes: ";
        output += "0x" + this.NumBytes.ToString("x4");
        output += ", ";
        output += "data: ";
        string _cgen_sep1 = "[";
        // Prints the same min(NumBytes, 200) bytes serialize would encode, each as two hex digits
        // such as 0x0a.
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
