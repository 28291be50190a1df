/*
 * Carries a variable-length slice of module data, tagged with a session, module index, id, sub-id
 * and an offset into the module, and converts it to and from little-endian bytes through
 * PrimitiveCodec. A 21-byte header is followed by DataLength payload bytes. The payload is capped
 * at MaxDataLength (1400) in WriteTo, ReadFrom, GetSize and ToString alike, so all four stay in
 * step. WriteTo and ReadFrom return the offset just past the record, letting callers chain it in a
 * larger buffer, and ToBytes relies on GetSize to size its array.
 */
using System;
public class ModuleDataChunk {
    /// <summary>
    /// Cap on payload bytes handled per chunk, and also the size of the default data buffer.
    /// </summary>
    public const uint MaxDataLength = 1400;
    private ushort structLength = 0;
    private uint reserved = 0;
    private uint sessionId = 0;
    private byte moduleIndex = 0;
    private ushort moduleId = 0;
    private ushort moduleSubId = 0;
    private ushort dataLength = 0;
    private uint offsetIntoModule = 0;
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
    public byte ModuleIndex {
        get { return moduleIndex; }
        set { moduleIndex = value; }
    }
    public ushort ModuleId {
        get { return moduleId; }
        set { moduleId = value; }
    }
    public ushort ModuleSubId {
        get { return moduleSubId; }
        set { moduleSubId = value; }
    }
    public ushort DataLength {
        get { return dataLength; }
        set { dataLength = value; }
    }
    public uint OffsetIntoModule {
        get { return offsetIntoModule; }
        set { offsetIntoModule = value; }
    }
    public byte[] Data {
        get { return data; }
        set { data = value; }
    }
    /// <summary>
    /// Preallocated at the cap so ReadFrom can store into it by index; on a fresh instance, bytes
    /// past DataLength stay zero.
    /// </summary>
    private byte[] data = new byte[1400];
    public ModuleDataChunk() { }
    /// <summary>
    /// Keeps the given data array by reference; it needs at least min(dataLength, 1400) entries,
    /// because WriteTo and ToString index it that far.
    /// </summary>
    public ModuleDataChunk(ushort structLength, uint reserved, uint sessionId, byte moduleIndex, ushort moduleId, ushort moduleSubId, ushort dataLength, uint offsetIntoModule, byte[] data) : this() {
        this.structLength = structLength;
        this.reserved = reserved;
        this.sessionId = sessionId;
        this.moduleIndex = moduleIndex;
        this.moduleId = moduleId;
        this.moduleSubId = moduleSubId;
        this.dataLength = dataLength;
        this.offsetIntoModule = offsetIntoModule;
        this.data = data;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer,0);
        return buffer;
    }
    /// <summary>
    /// The DataLength field is written as stored even when it exceeds 1400, but only 1400 payload
    /// bytes follow. For example, DataLength 2000 yields a 21-byte header holding 2000, then 1400
    /// bytes, for 1421 in total.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, StructLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, Reserved);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, SessionId);
        offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, ModuleIndex);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ModuleId);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ModuleSubId);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, DataLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, OffsetIntoModule);
        for (int i=0; i<DataLength && i<1400; i++)
            offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, Data[i]);
        return offset;
    }
    public static ModuleDataChunk FromBytes(byte[] source) {
        return FromBytesAt(source,0);
    }
    public static ModuleDataChunk FromBytesAt(byte[] source, int offset) {
        ModuleDataChunk result = new ModuleDataChunk();
        result.ReadFrom(source, offset);
        return result;
    }
    /// <summary>
    /// The length field is read before the payload loop, so the loop bound uses the value just
    /// decoded; bytes of data past that count keep whatever the array held before.
    /// </summary>
    public int ReadFrom(byte[] source, int offset) {
        offset = PrimitiveCodec.ReadUInt16LittleEndian(source, offset, out structLength);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(source, offset, out reserved);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(source, offset, out sessionId);
        offset = PrimitiveCodec.ReadByteLittleEndian(source, offset, out moduleIndex);
        offset = PrimitiveCodec.ReadUInt16LittleEndian(source, offset, out moduleId);
        offset = PrimitiveCodec.ReadUInt16LittleEndian(source, offset, out moduleSubId);
        offset = PrimitiveCodec.ReadUInt16LittleEndian(source, offset, out dataLength);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(source, offset, out offsetIntoModule);
        for (int i=0; i<DataLength && i<1400; i++)
            offset = PrimitiveCodec.ReadByteLittleEndian(source, offset, out data[i]);
        return offset;
    }
    public int GetSize() {
        int size = 0;
        size += 2;
        size += 4;
        size += 4;
        size += 1;
        size += 2;
        size += 2;
        size += 2;
        size += 4;
        // The header is 2+4+4+1+2+2+2+4 = 21 bytes, and the payload adds DataLength up to 1400, so
        // DataLength 100 gives 121 and DataLength 3000 gives 1421.
        size += (int)Math.Min(DataLength, MaxDataLength);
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
        result += "module_index: ";
        result += "0x" + ModuleIndex.ToString("x2");
        result += ", ";
        result += "module_id: ";
        result += "0x" + ModuleId.ToString("x4");
        result += ", ";
        result += "module_sub_id: ";
        result += "0x" + ModuleSubId.ToString("x4");
        result += ", ";
        result += "data_length: ";
        result += "0x" + DataLength.ToString("x4");
        result += ", ";
        result += "offset_into_module: ";
        result += "0x" + OffsetIntoModule.ToString("x8");
        result += ", ";
        result += "data: ";
        string separator = "[";
        // Lists only the payload bytes covered by DataLength, under the same 1400 cap used for
        // encoding.
        for (int i=0; i < DataLength && i < 1400; i++) {
            result += separator;
            result += "0x" + Data[i].ToString("x2");
            separator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
