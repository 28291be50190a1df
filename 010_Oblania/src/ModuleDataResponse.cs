/*
 * Describes a slice of module data by id, sub-id, length and offset into the module, with no
 * session id or module index, and converts it to and from little-endian bytes through
 * PrimitiveCodec. A 16-byte header is followed by DataLength payload bytes capped at MaxDataLength
 * (1400). The same cap applies in WriteTo, ReadFrom, GetSize and ToString. The write and read
 * methods return the offset past the record, so several can be packed back to back, and ToBytes
 * sizes its buffer with GetSize.
 */
using System;
public class ModuleDataResponse {
    public const uint MaxDataLength = 1400;
    private ushort structLength = 0;
    private uint reserved = 0;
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
    /// Default 1400-byte buffer that ReadFrom fills in place; bytes beyond DataLength are left
    /// untouched.
    /// </summary>
    private byte[] data = new byte[1400];
    public ModuleDataResponse() { }
    /// <summary>
    /// The data array is stored by reference, not copied. WriteTo indexes it up to min(dataLength,
    /// 1400) - 1, so it needs at least that many entries.
    /// </summary>
    public ModuleDataResponse(ushort structLength, uint reserved, ushort moduleId, ushort moduleSubId, ushort dataLength, uint offsetIntoModule, byte[] data) : this() {
        this.structLength = structLength;
        this.reserved = reserved;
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
    /// Field order here must match ReadFrom and the widths counted in GetSize. An oversized
    /// DataLength is still written as-is, while the payload stops after 1400 bytes.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, StructLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, Reserved);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ModuleId);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ModuleSubId);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, DataLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, OffsetIntoModule);
        for (int i=0; i<DataLength && i<1400; i++)
            offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, Data[i]);
        return offset;
    }
    public static ModuleDataResponse FromBytes(byte[] source) {
        return FromBytesAt(source,0);
    }
    public static ModuleDataResponse FromBytesAt(byte[] source, int offset) {
        ModuleDataResponse result = new ModuleDataResponse();
        result.ReadFrom(source, offset);
        return result;
    }
    /// <summary>
    /// dataLength is decoded before the loop, which then copies min(DataLength, 1400) bytes into
    /// the existing data array starting at index 0.
    /// </summary>
    public int ReadFrom(byte[] source, int offset) {
        offset = PrimitiveCodec.ReadUInt16LittleEndian(source, offset, out structLength);
        offset = PrimitiveCodec.ReadUInt32LittleEndian(source, offset, out reserved);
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
        size += 2;
        size += 2;
        size += 2;
        size += 4;
        // 2+4+2+2+2+4 = 16 header bytes plus the capped payload: DataLength 100 gives 116, and
        // DataLength 5000 gives 1416.
        size += (int)Math.Min(DataLength,MaxDataLength);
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
