/// <summary>
/// Carries one NodeMasks record as a tagged-content payload and adds no bytes of its own:
/// Serialize, Deserialize and SerialLength all hand off to the masks, so the encoded form is the
/// masks' 258 bytes.
/// </summary>
public class GroupingBitVector : IRegionCodec {
    private NodeMasks masks;
    public NodeMasks Masks {
        get { return this.masks; }
        set {
            masks = value;
        }
    }
    /// <summary>
    /// The default constructor allocates the masks so that Deserialize has arrays to read into. The
    /// second constructor keeps the caller's object, which must be non-null and hold masks of at
    /// least 128 bytes each.
    /// </summary>
    public GroupingBitVector() {
        this.masks = new NodeMasks();
    }
    public GroupingBitVector(NodeMasks masks) {
        this.masks = masks;
    }
    public byte[] ToBytes() {
        byte[] data = new byte[SerialLength()];
        Serialize(data, 0);
        return data;
    }
    public int Serialize(byte[] buffer, int offset) {
        offset = Masks.
               WriteTo(buffer, offset);
        return offset;
    }
    public static GroupingBitVector FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }
    public static GroupingBitVector FromBytesAt(byte[] buffer, int offset) {
        GroupingBitVector result = new GroupingBitVector();
        result.Deserialize(buffer, offset);
        return result;
    }
    /// <summary>
    /// Reads into the existing Masks object in place rather than replacing it, so any other holder
    /// of that NodeMasks sees the new values.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset) {
        offset = Masks.
               ReadFrom(buffer, offset);
        return offset;
    }
    public int SerialLength() {
        int length = 0;
        length += Masks.
                   GetSize();
        return length;
    }
    public override string ToString() {
        string str = "{";
        str += "data: ";
        str += this.Masks.ToString();
        str += "}\n";
        return str;
    }
}
