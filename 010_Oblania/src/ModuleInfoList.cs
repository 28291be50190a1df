/// <summary>
/// Lists up to ten module descriptors under a session id. They are encoded as an 11-byte
/// little-endian header (length, reserved, session id, count byte) followed by one 12-byte
/// descriptor per module. NumModules drives every loop but is capped at MaxModules, so WriteTo,
/// ReadFrom, GetSize and ToString all handle the same min(NumModules, 10) entries. Each descriptor
/// writes or reads itself at the running offset and returns where the next one starts; ToBytes
/// sizes its buffer with GetSize first.
/// </summary>
public class ModuleInfoList {
    public const uint MaxModules = 10;
    private ushort structLength = 0;
    private uint reserved = 0;
    private uint sessionId = 0;
    private byte numModules = 0;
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
    public byte NumModules {
        get { return numModules; }
        set { numModules = value; }
    }
    public ModuleDescriptor[] Modules {
        get { return modules; }
        set { modules = value; }
    }
    /// <summary>
    /// Ten slots are always allocated by default; only the first min(NumModules, 10) are encoded.
    /// </summary>
    private ModuleDescriptor[] modules = new ModuleDescriptor[10];
    /// <summary>
    /// Fills every slot with an empty descriptor, so ReadFrom can call ReadFrom on each entry
    /// without creating it first.
    /// </summary>
    public ModuleInfoList() {
        for (int i = 0; i < Modules.Length; i++)
            Modules[i] = new ModuleDescriptor();
    }
    /// <summary>
    /// this() first fills the default array, which the caller's array then replaces. That array is
    /// kept by reference and needs non-null entries for its first min(numModules, 10) indices.
    /// </summary>
    public ModuleInfoList(ushort structLength, uint reserved, uint sessionId, byte numModules, ModuleDescriptor[] modules) : this() {
        this.structLength = structLength;
        this.reserved = reserved;
        this.sessionId = sessionId;
        this.numModules = numModules;
        this.modules = modules;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer,0);
        return buffer;
    }
    /// <summary>
    /// The count byte is written as stored even when it is above 10, while at most ten descriptors
    /// follow it.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, StructLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, Reserved);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, SessionId);
        offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, NumModules);
        for (int i=0; i<NumModules && i<10; i++)
            offset = Modules[i].WriteTo(buffer, offset);
        return offset;
    }
    public static ModuleInfoList FromBytes(byte[] data) {
        return FromBytesAt(data,0);
    }
    public static ModuleInfoList FromBytesAt(byte[] data, int offset) {
        ModuleInfoList result = new ModuleInfoList();
        result.ReadFrom(data, offset);
        return result;
    }
    /// <summary>
    /// The count byte is read first and bounds the loop. Each descriptor is filled in place, and
    /// slots past the count keep their earlier contents.
    /// </summary>
    public int ReadFrom(byte[] data, int offset) {
        offset = PrimitiveCodec.ReadUInt16LittleEndian(data, offset, out structLength);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out reserved);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out sessionId);
        offset = PrimitiveCodec.ReadByteLittleEndian(data, offset, out numModules);
        for (int i=0; i<NumModules && i<10; i++)
            offset = Modules[i].ReadFrom(data, offset);
        return offset;
    }
    public int GetSize() {
        int size = 0;
        size += 2;
        size += 4;
        size += 4;
        size += 1;
        // For NumModules 3 this gives 11 + 3 * 12 = 47 bytes; any count above 10 gives 11 + 120 =
        // 131.
        for (int i=0; i<NumModules && i<10; i++)
            size += Modules[i].GetSize();
        return size;
    }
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
        result += "num_modules: ";
        result += "0x" + NumModules.ToString("x2");
        result += ", ";
        result += "modules: ";
        string separator = "[";
        for (int i=0; i < NumModules && i < 10; i++) {
            result += separator;
            result += Modules[i].ToString();
            separator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
