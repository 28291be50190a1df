/// <summary>
/// Encodes a list of up to 255 GroupingNode records as one count byte followed by that many nodes
/// back to back. There is no per-node length, so each node's own header must be read to find where
/// the next node begins. The default constructor preallocates all 255 nodes so that Deserialize can
/// fill them in place.
/// </summary>
public class GroupingTree : IRegionCodec, IStreamSerializer {
    public const uint MaxNodes = 255u;
    private byte count;
    private GroupingNode[] nodes;
    public byte Count {
        get { return this.count; }
        set {
            count = value;
        }
    }
    public GroupingNode[] Nodes {
        get { return this.nodes; }
        set {
            nodes = value;
        }
    }
    /// <summary>
    /// Every node is preallocated with its own 32-slot lists, because Deserialize calls ReadFrom on
    /// existing nodes and never creates new ones.
    /// </summary>
    public GroupingTree() {
        this.nodes = new GroupingNode[255];
        for (int i = 0; i < Nodes.Length; i++) {
            Nodes[i] = new GroupingNode();
        }
    }
    /// <summary>
    /// Keeps the caller's array, which must hold a non-null node at every index below count for
    /// serialization and sizing to work.
    /// </summary>
    public GroupingTree(byte count, GroupingNode[] nodes) {
        this.count = count;
        this.nodes = nodes;
    }
    public byte[] ToBytes() {
        byte[] data = new byte[SerialLength()];
        Serialize(data, 0);
        return data;
    }
    public int Serialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Count);
        // Because Count is a byte, its largest value is 255, so the i < 255 test never ends the
        // loop before Count does.
        for (int i = 0;
             i < this.Count && i < 255;
             i++) {
            offset = this.Nodes[i].WriteTo(buffer, offset);
        }
        return offset;
    }
    public static GroupingTree FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }
    public static GroupingTree FromBytesAt(byte[] buffer, int offset) {
        GroupingTree result = new GroupingTree();
        result.Deserialize(buffer, offset);
        return result;
    }
    /// <summary>
    /// Nodes past the new count keep data from earlier reads, but they are neither written nor
    /// sized.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadByte(buffer, offset, out count);
        for (int i = 0;
             i < this.Count && i < 255;
             i++) {
            offset = this.Nodes[i].ReadFrom(buffer, offset);
        }
        return offset;
    }
    /// <summary>
    /// Worked size: two nodes, each with one parent and no other entries, give 1 + 2 * (5 + 2) = 15
    /// bytes.
    /// </summary>
    public int SerialLength() {
        int length = 0;
        length += 1;
        for (int i = 0;
             i < this.Count && i < 255;
             i++) {
            length += this.Nodes[i].GetSize();
        }
        return length;
    }
    public override string ToString() {
        string str = "{";
        str += "count: ";
        str = str + "0x" + this.Count.ToString("x2");
        str += ", ";
        str += "list: ";
        string prefix = "[";
        for (int i = 0; i < this.Count; i++) {
            str += prefix;
            str += this.Nodes[i].ToString();
            prefix = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }

    // IStreamSerializer's write, length and read: the same as Serialize, SerialLength and Deserialize.
    public int WriteStream(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int StreamLength() { return SerialLength(); }
    public int ReadStream(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
}
