/// <summary>
/// Reports the status of up to ten modules for a session. It is encoded as an 11-byte little-endian
/// header (length, reserved, session id, count byte) followed by one 4-byte status entry per
/// module. NumModules bounds every loop and is capped at MaxModules, so encoding, decoding, sizing
/// and ToString all cover the same min(NumModules, 10) entries. Entries read and write themselves
/// at the running offset, each returning where the next begins, and ToBytes sizes its array with
/// GetSize before writing.
/// </summary>
public class ModuleStatusList {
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
    public ModuleStatusEntry[] ModuleStatuses {
        get { return moduleStatuses; }
        set { moduleStatuses = value; }
    }
    /// <summary>
    /// Ten entries are always allocated by default, so decoding can fill them in place.
    /// </summary>
    private ModuleStatusEntry[] moduleStatuses = new ModuleStatusEntry[10];
    public ModuleStatusList() {
        for (int i = 0; i < ModuleStatuses.Length; i++)
            ModuleStatuses[i] = new ModuleStatusEntry();
    }
    /// <summary>
    /// The caller's array replaces the one filled by this() and is held by reference; its first
    /// min(numModules, 10) elements must be non-null.
    /// </summary>
    public ModuleStatusList(ushort structLength, uint reserved, uint sessionId, byte numModules, ModuleStatusEntry[] moduleStatuses) : this() {
        this.structLength = structLength;
        this.reserved = reserved;
        this.sessionId = sessionId;
        this.numModules = numModules;
        this.moduleStatuses = moduleStatuses;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer,0);
        return buffer;
    }
    /// <summary>
    /// A count above 10 is still written into the count byte, yet at most ten entries follow it.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, StructLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, Reserved);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, SessionId);
        offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, NumModules);
        for (int i=0; i<NumModules && i<10; i++)
            offset = ModuleStatuses[i].WriteTo(buffer, offset);
        return offset;
    }
    public static ModuleStatusList FromBytes(byte[] data) {
        return FromBytesAt(data,0);
    }
    public static ModuleStatusList FromBytesAt(byte[] data, int offset) {
        ModuleStatusList result = new ModuleStatusList();
        result.ReadFrom(data, offset);
        return result;
    }
    /// <summary>
    /// Reads the count before the loop, then overwrites entries in place; entries beyond the count
    /// keep their previous values.
    /// </summary>
    public int ReadFrom(byte[] data, int offset) {
        offset = PrimitiveCodec.ReadUInt16LittleEndian(data, offset, out structLength);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out reserved);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(data, offset, out sessionId);
        offset = PrimitiveCodec.ReadByteLittleEndian(data, offset, out numModules);
        for (int i=0; i<NumModules && i<10; i++)
            offset = ModuleStatuses[i].ReadFrom(data, offset);
        return offset;
    }
    public int GetSize() {
        int size = 0;
        size += 2;
        size += 4;
        size += 4;
        size += 1;
        // For NumModules 5 this is 11 + 5 * 4 = 31 bytes; counts above 10 stop at 11 + 40 = 51.
        for (int i=0; i<NumModules && i<10; i++)
            size += ModuleStatuses[i].GetSize();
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
        result += "module_status: ";
        string separator = "[";
        // Each entry's own text ends with a newline, so the printed list spans several lines.
        for (int i=0; i < NumModules && i < 10; i++) {
            result += separator;
            result += ModuleStatuses[i].ToString();
            separator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
