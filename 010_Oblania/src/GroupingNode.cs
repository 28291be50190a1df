/// <summary>
/// Encodes one node as its 16-bit id and three lists of 16-bit node ids (parents, children,
/// overlap): a five-byte header holding the id and the three counts, followed by the lists in that
/// order. Each list stores at most 32 entries, and WriteTo, ReadFrom, GetSize and ToString all
/// apply the same cap, so their byte counts agree. The count bytes themselves are written unchanged
/// even above 32, so a count of 40 reads back as 40 while only 32 entries are restored.
/// </summary>
public class GroupingNode {
    public const uint MaxParents = 32u;
    public const uint MaxChildren = 32u;
    public const uint MaxOverlap = 32u;
    private ushort nodeId;
    private byte numParents;
    private byte numChildren;
    private byte numOverlap;
    private ushort[] parents;
    private ushort[] children;
    private ushort[] overlap;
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
    public ushort[] Parents {
        get { return this.parents; }
        set {
            parents = value;
        }
    }
    public ushort[] Children {
        get { return this.children; }
        set {
            children = value;
        }
    }
    public ushort[] Overlap {
        get { return this.overlap; }
        set {
            overlap = value;
        }
    }
    /// <summary>
    /// Allocates full 32-slot arrays because ReadFrom stores entries into the existing arrays by
    /// index and never resizes them.
    /// </summary>
    public GroupingNode() {
        this.parents = new ushort[32];
        this.children = new ushort[32];
        this.overlap = new ushort[32];
    }
    /// <summary>
    /// Keeps the caller's arrays rather than copies. Each array must hold at least min(count, 32)
    /// entries for its list, or WriteTo and ReadFrom index past its end.
    /// </summary>
    public GroupingNode(ushort nodeId, byte numParents, byte numChildren, byte numOverlap, ushort[] parents, ushort[] children, ushort[] overlap) {
        this.nodeId = nodeId;
        this.numParents = numParents;
        this.numChildren = numChildren;
        this.numOverlap = numOverlap;
        this.parents = parents;
        this.children = children;
        this.overlap = overlap;
    }
    public byte[] ToBytes() {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.NodeId);
        // The three count bytes follow the id in a fixed order that both ReadFrom and
        // NodeHeader.ReadFrom rely on.
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.NumParents);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.NumChildren);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.NumOverlap);
        // These loops use the literal 32, which matches MaxParents, MaxChildren, MaxOverlap and
        // the default array length; change all of them together.
        for (int i = 0;
             i < this.NumParents && i < 32;
             i++) {
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Parents[i]);
        }
        for (int i = 0;
             i < this.NumChildren && i < 32;
             i++) {
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Children[i]);
        }
        for (int i = 0;
             i < this.NumOverlap && i < 32;
             i++) {
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Overlap[i]);
        }
        return offset;
    }
    public static GroupingNode FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }
    public static GroupingNode FromBytesAt(byte[] buffer, int offset) {
        GroupingNode result = new GroupingNode();
        result.ReadFrom(buffer, offset);
        return result;
    }
    /// <summary>
    /// Entries are overwritten in place. Slots past a list's new count keep whatever earlier reads
    /// or setters left there, but they are never written or counted.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out nodeId);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out numParents);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out numChildren);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out numOverlap);
        for (int i = 0;
             i < this.NumParents && i < 32;
             i++) {
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out parents[i]);
        }
        for (int i = 0;
             i < this.NumChildren && i < 32;
             i++) {
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out children[i]);
        }
        for (int i = 0;
             i < this.NumOverlap && i < 32;
             i++) {
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out overlap[i]);
        }
        return offset;
    }
    /// <summary>
    /// Worked size: NumParents 40, NumChildren 2 and NumOverlap 0 give 5 header bytes plus 32*2 +
    /// 2*2 + 0 = 73 bytes, which matches what WriteTo emits.
    /// </summary>
    public int GetSize() {
        int length = 0;
        length += 2;
        length += 1;
        length += 1;
        length += 1;
        length += System.Math.Min((int)this.NumParents, 32) * 2;
        length += System.Math.Min((int)this.NumChildren, 32) * 2;
        length += System.Math.Min((int)this.NumOverlap, 32) * 2;
        return length;
    }
    /// <summary>
    /// The id and every list entry print as four hex digits and each count as two, so a node with
    /// id 10 and one parent 3 shows me: 0x000a and parents: [0x0003.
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
        str += ", ";
        str += "parents: ";
        string parentsPrefix = "[";
        // This loop applies the same 32 cap as the codec.
        for (int i = 0; i < this.NumParents && i < 32; i++) {
            str += parentsPrefix;
            str = str + "0x" + this.Parents[i].ToString("x4");
            parentsPrefix = ", ";
        }
        str += "]";
        str += ", ";
        str += "children: ";
        string childrenPrefix = "[";
        for (int i = 0; i < this.NumChildren && i < 32; i++) {
            str += childrenPrefix;
            str = str + "0x" + this.Children[i].ToString("x4");
            childrenPrefix = ", ";
        }
        str += "]";
        str += ", ";
        str += "overlap: ";
        string overlapPrefix = "[";
        for (int i = 0; i < this.NumOverlap && i < 32; i++) {
            str += overlapPrefix;
            str = str + "0x" + this.Overlap[i].ToString("x4");
            overlapPrefix = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
}
