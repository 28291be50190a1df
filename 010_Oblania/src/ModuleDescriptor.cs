/// <summary>
/// Holds a fixed 12-byte description of one module: a 16-bit id and sub-id followed by a 32-bit
/// length and checksum, converted to and from little-endian bytes through PrimitiveCodec. WriteTo
/// and ReadFrom process the four fields in the same order and return the offset just past them,
/// which lets ModuleInfoList embed descriptors back to back in its own buffer. ToBytes sizes its
/// array from GetSize, and FromBytes or FromBytesAt create an empty descriptor and fill it through
/// ReadFrom.
/// </summary>
public class ModuleDescriptor {
    private ushort id = 0;
    private ushort subId = 0;
    private uint length = 0;
    private uint checksum = 0;
    public ushort Id {
        get { return id; }
        set { id = value; }
    }
    public ushort SubId {
        get { return subId; }
        set { subId = value; }
    }
    public uint Length {
        get { return length; }
        set { length = value; }
    }
    public uint Checksum {
        get { return checksum; }
        set { checksum = value; }
    }
    public ModuleDescriptor() { }
    public ModuleDescriptor(ushort id, ushort subId, uint length, uint checksum) : this() {
        this.id = id;
        this.subId = subId;
        this.length = length;
        this.checksum = checksum;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer,0);
        return buffer;
    }
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, Id);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, SubId);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, Length);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, Checksum);
        return offset;
    }
    public static ModuleDescriptor FromBytes(byte[] data) {
        return FromBytesAt(data,0);
    }
    public static ModuleDescriptor FromBytesAt(byte[] data, int offset) {
        ModuleDescriptor result = new ModuleDescriptor();
        result.ReadFrom(data, offset);
        return result;
    }
    /// <summary>
    /// Overwrites all four fields in place, which is how ModuleInfoList refills its preallocated
    /// descriptors.
    /// </summary>
    public int ReadFrom(byte[] data, int offset) {
        offset = PrimitiveCodec.ReadUInt16LittleEndian(data, offset, out id);
        offset = PrimitiveCodec.ReadUInt16LittleEndian(data, offset, out subId);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out length);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out checksum);
        return offset;
    }
    /// <summary>
    /// Always 2 + 2 + 4 + 4 = 12 bytes, with no variable part.
    /// </summary>
    public int GetSize() {
        int size = 0;
        size += 2;
        size += 2;
        size += 4;
        size += 4;
        return size;
    }
    public override string ToString() {
        string result = "{";
        result += "id: ";
        result += "0x" + Id.ToString("x4");
        result += ", ";
        result += "sub_id: ";
        result += "0x" + SubId.ToString("x4");
        result += ", ";
        result += "length: ";
        result += "0x" + Length.ToString("x8");
        result += ", ";
        result += "checksum: ";
        result += "0x" + Checksum.ToString("x8");
        result += "}\n";
        return result;
    }
}
