/// <summary>
/// Holds one 4-byte module status record, a 16-bit status and a 16-bit code, and converts it to and
/// from little-endian bytes through PrimitiveCodec. WriteTo and ReadFrom return the offset just
/// past the record, so ModuleStatusList can place entries back to back. ToBytes sizes its array
/// from GetSize, and FromBytes and FromBytesAt fill a new entry through ReadFrom.
/// </summary>
public class ModuleStatusEntry {
    private ushort modStatus = 0;
    private ushort errRecCode = 0;
    public ushort ModStatus {
        get { return modStatus; }
        set { modStatus = value; }
    }
    public ushort ErrRecCode {
        get { return errRecCode; }
        set { errRecCode = value; }
    }
    public ModuleStatusEntry() { }
    public ModuleStatusEntry(ushort modStatus, ushort errRecCode) : this() {
        this.modStatus = modStatus;
        this.errRecCode = errRecCode;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer,0);
        return buffer;
    }
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ModStatus);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ErrRecCode);
        return offset;
    }
    public static ModuleStatusEntry FromBytes(byte[] data) {
        return FromBytesAt(data,0);
    }
    public static ModuleStatusEntry FromBytesAt(byte[] data, int offset) {
        ModuleStatusEntry result = new ModuleStatusEntry();
        result.ReadFrom(data, offset);
        return result;
    }
    public int ReadFrom(byte[] data, int offset) {
        offset = PrimitiveCodec.ReadUInt16LittleEndian(data, offset, out modStatus);
        offset = PrimitiveCodec.ReadUInt16LittleEndian(data, offset, out errRecCode);
        return offset;
    }
    public int GetSize() {
        int size = 0;
        size += 2;
        size += 2;
        return size;
    }
    /// <summary>
    /// Gives both fields as four-digit hex, so a status of 1 prints as 0x0001, and ends with a
    /// newline; that newline appears between entries when ModuleStatusList prints them.
    /// </summary>
    public override string ToString() {
        string result = "{";
        result += "mod_status: ";
        result += "0x" + ModStatus.ToString("x4");
        result += ", ";
        result += "err_rec_code: ";
        result += "0x" + ErrRecCode.ToString("x4");
        result += "}\n";
        return result;
    }
}
