/// <summary>
/// Holds one fixed-size 34-byte record made of a 16-bit length, three 32-bit values and a 20-byte
/// block, and converts it to and from little-endian bytes through PrimitiveCodec. WriteTo and
/// ReadFrom walk the fields in the same order. Each codec call hands back the offset for the next
/// field, so both methods return the offset just past the record and can be chained inside a larger
/// buffer. ToBytes sizes a new array with GetSize before writing, while FromBytes and FromBytesAt
/// build a fresh instance and fill it through ReadFrom.
/// </summary>
public class CommitRequest {
    public const uint CommitBlobLength = 20;
    private ushort structLength = 0;
    private uint reserved = 0;
    private uint sessionId = 0;
    private uint commitCode = 0;
    public ushort StructLength {
        get { return structLength; }
        set { structLength = value; }
    }
    public uint Reserved {
        get { return reserved; }
        set { reserved = value; }
    }
    public uint SessionId {
        get { return sessionId; }
        set { sessionId = value; }
    }
    public uint CommitCode {
        get { return commitCode; }
        set { commitCode = value; }
    }
    public byte[] Reserved2 {
        get { return reserved2; }
        set { reserved2 = value; }
    }
    /// <summary>
    /// Fixed 20-byte block: WriteTo, ReadFrom and ToString always touch exactly indices 0 to 19, so
    /// any array assigned through Reserved2 or the constructor needs at least 20 bytes.
    /// </summary>
    private byte[] reserved2 = new byte[20];
    public CommitRequest() { }
    /// <summary>
    /// The reserved2 array is stored by reference, not copied, so later changes to that array show
    /// up in this record and in what WriteTo emits.
    /// </summary>
    public CommitRequest(ushort structLength, uint reserved, uint sessionId, uint commitCode, byte[] reserved2) : this() {
        this.structLength = structLength;
        this.reserved = reserved;
        this.sessionId = sessionId;
        this.commitCode = commitCode;
        this.reserved2 = reserved2;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer,0);
        return buffer;
    }
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, StructLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, Reserved);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, SessionId);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, CommitCode);
        for (int i=0; i<20; i++)
            offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, Reserved2[i]);
        return offset;
    }
    public static CommitRequest FromBytes(byte[] data) {
        return FromBytesAt(data,0);
    }
    public static CommitRequest FromBytesAt(byte[] data, int offset) {
        CommitRequest result = new CommitRequest();
        result.ReadFrom(data, offset);
        return result;
    }
    /// <summary>
    /// Fills the existing fields in place, writing into whatever array reserved2 currently points
    /// at, and returns the offset after the last byte read; it expects 34 bytes from offset on.
    /// </summary>
    public int ReadFrom(byte[] data, int offset) {
        offset = PrimitiveCodec.ReadUInt16LittleEndian(data, offset, out structLength);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out reserved);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out sessionId);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out commitCode);
        for (int i=0; i<20; i++)
            offset = PrimitiveCodec.ReadByteLittleEndian(data, offset, out reserved2[i]);
        return offset;
    }
    /// <summary>
    /// Always 2 + 4 + 4 + 4 + 20 = 34 bytes, matching the widths WriteTo emits; the actual length
    /// of the Reserved2 array plays no part.
    /// </summary>
    public int GetSize() {
        int size = 0;
        size += 2;
        size += 4;
        size += 4;
        size += 4;
        size += 20;
        return size;
    }
    /// <summary>
    /// Prints every field as zero-padded lower-case hex, so a StructLength of 34 appears as 0x0022,
    /// and ends with a newline.
    /// </summary>
    public override string ToString() {
        string result = "{";
        result += "struct_length: ";
        result += "0x" + StructLength.ToString("x4");
        result += ", ";
        result += "rsvd: ";
        result += "0x" + Reserved.ToString("x8");
        result += ", ";
        result += "session_id: ";
        result += "0x" + SessionId.ToString("x8");
        result += ", ";
        result += "commit_code: ";
        result += "0x" + CommitCode.ToString("x8");
        result += ", ";
        result += "rsvd2: ";
        string separator = "[";
        for (int i=0; i < 20; i++) {
            result += separator;
            result += "0x" + Reserved2[i].ToString("x2");
            separator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
