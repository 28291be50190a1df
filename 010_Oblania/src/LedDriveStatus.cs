/// <summary>
/// Groups two 16-bit buffer averages with a ColorChannels block and an EmitterDetectorSettings
/// block, serialized in that order. WriteTo and ReadFrom handle the two averages with
/// PrimitiveCodec and pass the rest to the nested objects, which advance the offset themselves.
/// GetSize adds 4 to the nested sizes in the same sequence. The default constructor creates both
/// nested objects because ReadFrom reads into them in place, which ParseAt depends on.
/// </summary>
public class LedDriveStatus
{
    private ushort redBufferAvg;
    private ushort greenBufferAvg;
    private ColorChannels buckDuty;
    private EmitterDetectorSettings forwardVoltage;
    public ushort RedBufferAvg
    {
        get { return redBufferAvg; }
        set { redBufferAvg = value; }
    }
    public ushort GreenBufferAvg
    {
        get { return greenBufferAvg; }
        set { greenBufferAvg = value; }
    }
    public ColorChannels BuckDuty
    {
        get { return buckDuty; }
        set { buckDuty = value; }
    }
    public EmitterDetectorSettings ForwardVoltage
    {
        get { return forwardVoltage; }
        set { forwardVoltage = value; }
    }

    public LedDriveStatus()
    {
        buckDuty = new ColorChannels();
        forwardVoltage = new EmitterDetectorSettings();
    }

    public LedDriveStatus(ushort redBufferAvgValue, ushort greenBufferAvgValue, ColorChannels buckDutyValue, EmitterDetectorSettings forwardVoltageValue)
    {
        redBufferAvg = redBufferAvgValue;
        greenBufferAvg = greenBufferAvgValue;
        buckDuty = buckDutyValue;
        // Nested objects are kept by reference; WriteTo, ReadFrom and GetSize call into them, so
        // neither may be null.
        forwardVoltage = forwardVoltageValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, RedBufferAvg);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, GreenBufferAvg);
        offset = BuckDuty.WriteTo(buffer, offset);
        offset = ForwardVoltage.WriteTo(buffer, offset);

        return offset;
    }

    public static LedDriveStatus Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static LedDriveStatus ParseAt(byte[] buffer, int offset)
    {
        LedDriveStatus result = new LedDriveStatus();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out redBufferAvg);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out greenBufferAvg);
        // The ColorChannels block must be read before the forward-voltage block, as in WriteTo, or
        // every value after it would be misaligned.
        offset = BuckDuty.ReadFrom(buffer, offset);
        offset = ForwardVoltage.ReadFrom(buffer, offset);

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        size += 2;
        size += 2;
        size += BuckDuty.GetSize();
        // Example: the forward-voltage block always adds 12 bytes, so the total is 2 + 2 +
        // BuckDuty size + 12.
        size += ForwardVoltage.GetSize();

        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "red_buffer_avg: ";
        text += "0x" + RedBufferAvg.ToString("x4");
        text += ", ";
        text += "green_buffer_avg: ";
        text += "0x" + GreenBufferAvg.ToString("x4");
        text += ", ";
        text += "buck_duty: ";
        text += BuckDuty.ToString();
        text += ", ";
        text += "vf: ";
        text += ForwardVoltage.ToString();
        text += "}\n";
        return text;
    }
}
