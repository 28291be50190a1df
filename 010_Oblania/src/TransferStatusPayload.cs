/// <summary>
/// Carries six fields in a fixed eight-byte layout: two 16-bit values, Address then TransactionId,
/// followed by four single bytes, TransferStatus, WriteStatus, Length and WriteIndex. serialize,
/// deserialize and serialLength walk the fields in this same order. The sum in serialLength,
/// 2+2+1+1+1+1, gives the eight bytes that ToBytes allocates. FromBytesAt parses into a fresh
/// instance and drops the end offset.
/// </summary>
public class TransferStatusPayload : SerializableBase {
    private ushort address;
    private ushort transactionId;
    private byte transferStatus;
    private byte writeStatus;
    private byte length;
    private byte writeIndex;
    public ushort Address {
        get {
            return address;
        }
        set {
            address = value;
        }
    }
    public ushort TransactionId {
        get {
            return transactionId;
        }
        set {
            transactionId = value;
        }
    }
    public byte TransferStatus {
        get {
            return transferStatus;
        }
        set {
            transferStatus = value;
        }
    }
    public byte WriteStatus {
        get {
            return writeStatus;
        }
        set {
            writeStatus = value;
        }
    }
    public byte Length {
        get {
            return length;
        }
        set {
            length = value;
        }
    }
    public byte WriteIndex {
        get {
            return writeIndex;
        }
        set {
            writeIndex = value;
        }
    }
    public TransferStatusPayload() {
    }
    /// <summary>
    /// Takes the fields in wire order, so the argument list reads like the layout.
    /// </summary>
    public TransferStatusPayload(ushort address, ushort transactionId, byte transferStatus, byte writeStatus, byte length, byte writeIndex) {
        this.address = address;
        this.transactionId = transactionId;
        this.transferStatus = transferStatus;
        this.writeStatus = writeStatus;
        this.length = length;
        this.writeIndex = writeIndex;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Each PrimitiveCodec call writes one field and returns the next free offset, which is passed
    /// into the following call. Starting at offset 10, Address goes to 10–11, TransactionId to
    /// 12–13 and the four single-byte fields to 14 through 17, and the method returns 18.
    /// Reordering these calls changes the layout and must be matched in deserialize.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Address);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TransactionId);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, TransferStatus);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, WriteStatus);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Length);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, WriteIndex);
        return _cgen_offset;
    }
    public static TransferStatusPayload FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    public static TransferStatusPayload FromBytesAt(byte[] source, int offset) {
        TransferStatusPayload result = new TransferStatusPayload();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    /// Reads back in exactly the order serialize writes, assigning straight into the backing fields
    /// through out parameters. It returns the offset just past the eighth byte so a caller can keep
    /// parsing.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out address);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out transactionId);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out transferStatus);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out writeStatus);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out length);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out writeIndex);
        return _cgen_offset;
    }
    /// <summary>
    /// The result is a constant eight bytes whatever the field values are: 2 for each 16-bit field
    /// and 1 for each byte field.
    /// </summary>
    public int serialLength() {
        int size = 0;
        size += 2;
        size += 2;
        size++;
        size++;
        size++;
        size++;
        return size;
    }
    /// <summary>
    /// Shows the 16-bit fields as four hex digits and the byte fields as two, each with a 0x
    /// prefix. The string ends with a closing brace and a newline.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text += "address: ";
        text = text + "0x" + Address.ToString("x4");
        text += ", ";
        text += "transaction_id: ";
        text = text + "0x" + TransactionId.ToString("x4");
        text += ", ";
        text += "transferStatus: ";
        text = text + "0x" + TransferStatus.ToString("x2");
        text += ", ";
        text += "writeStatus: ";
        text = text + "0x" + WriteStatus.ToString("x2");
        text += ", ";
        text += "length: ";
        text = text + "0x" + Length.ToString("x2");
        text += ", ";
        text += "writeIndex: ";
        text = text + "0x" + WriteIndex.ToString("x2");
        text += "}\n";
        return text;
    }
}
