/// <summary>
/// Holds an enable byte and six 16-bit logging offsets, mapped to a fixed 13-byte layout. WriteTo
/// and ReadFrom move the byte first and then the six values in index order, passing the offset
/// through PrimitiveCodec and returning where they stopped. GetSize returns the same constant, so
/// ToBytes can allocate an exact buffer. ParseAt relies on the default constructor's six-element
/// array, which ReadFrom fills in place.
/// </summary>
public class CcTestLogConfig
{
    public const uint VfLoggingOffsetCount = 6u;
    private byte enableCcTestLog;
    private ushort[] vfLoggingOffsets;
    public byte EnableCcTestLog
    {
        get { return enableCcTestLog; }
        set { enableCcTestLog = value; }
    }
    public ushort[] VfLoggingOffsets
    {
        get { return vfLoggingOffsets; }
        set { vfLoggingOffsets = value; }
    }

    public CcTestLogConfig()
    {
        // ReadFrom stores into this array by index, so it must exist with at least six entries
        // before any read or write.
        vfLoggingOffsets = new ushort[VfLoggingOffsetCount];
    }

    public CcTestLogConfig(byte enableCcTestLogValue, ushort[] vfLoggingOffsetsValue)
    {
        enableCcTestLog = enableCcTestLogValue;
        // The caller's array is kept by reference; it needs at least VfLoggingOffsetCount entries,
        // or WriteTo and ToString run past its end.
        vfLoggingOffsets = vfLoggingOffsetsValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.WriteByte(buffer, offset, EnableCcTestLog);
        for (int i = 0; i < VfLoggingOffsetCount; i++)
        {
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, VfLoggingOffsets[i]);
        }

        return offset;
    }

    public static CcTestLogConfig Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static CcTestLogConfig ParseAt(byte[] buffer, int offset)
    {
        CcTestLogConfig result = new CcTestLogConfig();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.ReadByte(buffer, offset, out enableCcTestLog);
        for (int i = 0; i < VfLoggingOffsetCount; i++)
        {
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out vfLoggingOffsets[i]);
        }

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        size += 1;
        // 2 × 6 matches VfLoggingOffsetCount 16-bit values; with the enable byte the total is 1 +
        // 12 = 13.
        size += 2 * 6;

        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "enableCCTestLog: ";
        text += "0x" + EnableCcTestLog.ToString("x2");
        text += ", ";
        text += "VfLoggingOffsets: ";
        string separator = "[";
        for (int i = 0; i < VfLoggingOffsetCount; i++)
        {
            text += separator;
            text += "0x" + VfLoggingOffsets[i].ToString("x4");
            separator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
