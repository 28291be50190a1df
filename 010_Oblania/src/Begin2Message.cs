/// <summary>
/// Holds six 32-bit fields and a nested VectorTable, and converts them to and from a flat byte
/// layout. WriteTo and ReadFrom walk the fields in the same fixed order. Each step takes the
/// current offset and passes on the offset just past what it handled, so reading mirrors writing
/// only while the two orders match. GetSize sums the same widths, and ToBytes relies on it to
/// allocate a buffer of exactly the right length before writing. Parse builds a default instance
/// and fills it through ReadFrom.
/// </summary>
public class Begin2Message
{
    private uint numChunks;
    private uint programEntry;
    private uint appTextBegin;
    private uint appTextEnd;
    private uint eraseStart;
    private uint eraseEnd;
    /// <summary>
    /// Created up front so WriteTo, ReadFrom, GetSize and ToString can call into it on a
    /// default-built instance; ReadFrom fills this existing object rather than replacing it.
    /// </summary>
    private VectorTable vectorTable = new VectorTable();

    public uint NumChunks
    {
        get { return numChunks; }
        set { numChunks = value; }
    }

    public uint ProgramEntry
    {
        get { return programEntry; }
        set { programEntry = value; }
    }

    public uint AppTextBegin
    {
        get { return appTextBegin; }
        set { appTextBegin = value; }
    }

    public uint AppTextEnd
    {
        get { return appTextEnd; }
        set { appTextEnd = value; }
    }

    public uint EraseStart
    {
        get { return eraseStart; }
        set { eraseStart = value; }
    }

    public uint EraseEnd
    {
        get { return eraseEnd; }
        set { eraseEnd = value; }
    }

    public VectorTable VectorTable
    {
        get { return vectorTable; }
        set { vectorTable = value; }
    }

    public Begin2Message() {}

    public Begin2Message(uint numChunks, uint programEntry, uint appTextBegin, uint appTextEnd, uint eraseStart, uint eraseEnd, VectorTable vectorTable) : this()
    {
        this.numChunks = numChunks;
        this.programEntry = programEntry;
        this.appTextBegin = appTextBegin;
        this.appTextEnd = appTextEnd;
        this.eraseStart = eraseStart;
        this.eraseEnd = eraseEnd;
        this.vectorTable = vectorTable;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSize()];
        WriteTo(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// Returns the offset after the last byte written, so an enclosing message can chain its next
    /// field. The caller must supply a buffer with at least GetSize() bytes free from offset.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, NumChunks);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, ProgramEntry);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, AppTextBegin);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, AppTextEnd);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, EraseStart);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, EraseEnd);
        offset = VectorTable.WriteTo(buffer, offset);
        return offset;
    }

    public static Begin2Message Parse(byte[] buffer) {
        return Parse(buffer, 0);
    }

    public static Begin2Message Parse(byte[] buffer, int offset) {
        Begin2Message x = new Begin2Message();
        x.ReadFrom(buffer, offset);
        return x;
    }

    /// <summary>
    /// Overwrites every field of this instance, including the VectorTable in place, and returns the
    /// offset just past the consumed bytes.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out numChunks);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out programEntry);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out appTextBegin);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out appTextEnd);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out eraseStart);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out eraseEnd);
        offset = VectorTable.ReadFrom(buffer, offset);
        return offset;
    }

    /// <summary>
    /// Six 4-byte fields give 24 bytes, plus whatever the VectorTable reports; for example a
    /// 64-byte table would give 88.
    /// </summary>
    public int GetSize() {
        int sz = 0;
        sz += 4; // num_chunks
        sz += 4; // program_entry
        sz += 4; // app_text_begin
        sz += 4; // app_text_end
        sz += 4; // erase_start
        sz += 4; // erase_end
        sz += VectorTable.GetSize();
        return sz;
    }

    /// <summary>
    /// Prints each numeric field as 0x followed by eight lowercase hex digits, so 16 prints as
    /// 0x00000010; the nested table's own ToString is appended as it stands.
    /// </summary>
    public override string ToString() {
        string result = "{";
        result += "num_chunks: ";
        result += "0x" + (NumChunks.ToString("x8"));
        result += ", ";
        result += "program_entry: ";
        result += "0x" + (ProgramEntry.ToString("x8"));
        result += ", ";
        result += "app_text_begin: ";
        result += "0x" + (AppTextBegin.ToString("x8"));
        result += ", ";
        result += "app_text_end: ";
        result += "0x" + (AppTextEnd.ToString("x8"));
        result += ", ";
        result += "erase_start: ";
        result += "0x" + (EraseStart.ToString("x8"));
        result += ", ";
        result += "erase_end: ";
        result += "0x" + (EraseEnd.ToString("x8"));
        result += ", ";
        result += "vector_table: ";
        result += VectorTable;
        result += "}\n";

        return result;
    }
};
