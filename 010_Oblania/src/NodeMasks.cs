/// <summary>
/// Stores a node id with two fixed 128-byte masks and encodes them as the id, then every subset
/// byte, then every superset byte, for 258 bytes in all. Every method walks exactly 128 entries per
/// mask whatever the array length, so both arrays must hold at least 128 bytes. ReadFrom fills the
/// existing arrays in place, which is why the default constructor allocates them.
/// </summary>
public class NodeMasks {
    public const uint SubsetMaskSize = 128u;
    public const uint SupersetMaskSize = 128u;
    private ushort nodeId;
    private byte[] subsetMask;
    private byte[] supersetMask;
    public ushort NodeId {
        get { return this.nodeId; }
        set {
            nodeId = value;
        }
    }
    public byte[] SubsetMask {
        get { return this.subsetMask; }
        set {
            subsetMask = value;
        }
    }
    public byte[] SupersetMask {
        get { return this.supersetMask; }
        set {
            supersetMask = value;
        }
    }
    public NodeMasks() {
        this.subsetMask = new byte[128];
        this.supersetMask = new byte[128];
    }
    /// <summary>
    /// Keeps the caller's arrays rather than copies, so later reads overwrite their contents. An
    /// array shorter than 128 bytes makes WriteTo, ReadFrom and ToString throw
    /// IndexOutOfRangeException.
    /// </summary>
    public NodeMasks(ushort nodeId, byte[] subsetMask, byte[] supersetMask) {
        this.nodeId = nodeId;
        this.subsetMask = subsetMask;
        this.supersetMask = supersetMask;
    }
    public byte[] ToBytes() {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.NodeId);
        for (int i = 0; i < 128; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, this.SubsetMask[i]);
        }
        for (int i = 0; i < 128; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, this.SupersetMask[i]);
        }
        return offset;
    }
    public static NodeMasks FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }
    public static NodeMasks FromBytesAt(byte[] buffer, int offset) {
        NodeMasks result = new NodeMasks();
        result.ReadFrom(buffer, offset);
        return result;
    }
    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out nodeId);
        for (int i = 0; i < 128; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out subsetMask[i]);
        }
        for (int i = 0; i < 128; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out supersetMask[i]);
        }
        return offset;
    }
    /// <summary>
    /// The size is fixed at 2 + 128 + 128 = 258 bytes, because no part of the record varies in
    /// length.
    /// </summary>
    public int GetSize() {
        int length = 0;
        length += 2;
        length += 128;
        length += 128;
        return length;
    }
    /// <summary>
    /// Prints all 256 mask bytes as two-digit hex with separators, so the text runs to over 1500
    /// characters.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "me: ";
        str = str + "0x" + this.NodeId.ToString("x4");
        str += ", ";
        str += "subsetMask: ";
        string subsetPrefix = "[";
        for (int i = 0; i < 128; i++) {
            str += subsetPrefix;
            str = str + "0x" + this.SubsetMask[i].ToString("x2");
            subsetPrefix = ", ";
        }
        str += "]";
        str += ", ";
        str += "supersetMask: ";
        string supersetPrefix = "[";
        for (int i = 0; i < 128; i++) {
            str += supersetPrefix;
            str = str + "0x" + this.SupersetMask[i].ToString("x2");
            supersetPrefix = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
}
