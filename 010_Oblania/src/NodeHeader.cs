/// <summary>
/// Holds only the fixed five-byte head of a grouping node, a 16-bit id and three count bytes, which
/// are written and read in that order through PrimitiveCodec. The layout matches the start of
/// GroupingNode's encoding, so reading a NodeHeader at a node's offset yields that node's id and
/// counts without touching its lists. GetSize is always 5, whatever the field values.
/// </summary>
public class NodeHeader {
    private ushort nodeId;
    private byte numParents;
    private byte numChildren;
    private byte numOverlap;
    public ushort NodeId {
        get { return this.nodeId; }
        set {
            nodeId = value;
        }
    }
    public byte NumParents {
        get { return this.numParents; }
        set {
            numParents = value;
        }
    }
    public byte NumChildren {
        get { return this.numChildren; }
        set {
            numChildren = value;
        }
    }
    public byte NumOverlap {
        get { return this.numOverlap; }
        set {
            numOverlap = value;
        }
    }
    public NodeHeader() {
    }
    public NodeHeader(ushort nodeId, byte numParents, byte numChildren, byte numOverlap) {
        this.nodeId = nodeId;
        this.numParents = numParents;
        this.numChildren = numChildren;
        this.numOverlap = numOverlap;
    }
    public byte[] ToBytes() {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    /// <summary>
    /// Returns the offset advanced by 5. The list entries that GroupingNode writes after these
    /// fields are not part of this record, so a caller stepping over a whole node must also add
    /// min(count, 32) * 2 bytes for each list.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.NodeId);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.NumParents);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.NumChildren);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.NumOverlap);
        return offset;
    }
    public static NodeHeader FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }
    public static NodeHeader FromBytesAt(byte[] buffer, int offset) {
        NodeHeader result = new NodeHeader();
        result.ReadFrom(buffer, offset);
        return result;
    }
    /// <summary>
    /// The counts are read exactly as stored, with no cap at 32, so a stored count of 40 comes back
    /// as 40.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out nodeId);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out numParents);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out numChildren);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out numOverlap);
        return offset;
    }
    public int GetSize() {
        int length = 0;
        length += 2;
        length += 1;
        length += 1;
        length += 1;
        return length;
    }
    /// <summary>
    /// Prints the same labels and hex widths as the head of GroupingNode's text, so id 10 appears
    /// as me: 0x000a.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "me: ";
        str = str + "0x" + this.NodeId.ToString("x4");
        str += ", ";
        str += "numParents: ";
        str = str + "0x" + this.NumParents.ToString("x2");
        str += ", ";
        str += "numChildren: ";
        str = str + "0x" + this.NumChildren.ToString("x2");
        str += ", ";
        str += "numOverlap: ";
        str = str + "0x" + this.NumOverlap.ToString("x2");
        str += "}\n";
        return str;
    }
}
