/// <summary>
/// Holds a threshold and an offset, each 16 bits, serialized threshold-first as a fixed four-byte
/// record. WriteTo and ReadFrom return the buffer position after the second value, so the record
/// can be chained with others.
/// </summary>
public class ThresholdOffset
{
    private ushort threshold;
    private ushort offset;
    public ushort Threshold
    {
        get { return threshold; }
        set { threshold = value; }
    }
    public ushort Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    public ThresholdOffset()
    { }

    public ThresholdOffset(ushort thresholdValue, ushort offsetValue)
    {
        threshold = thresholdValue;
        offset = offsetValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int position)
    {
        position = PrimitiveCodec.WriteUInt16(buffer, position, Threshold);
        position = PrimitiveCodec.WriteUInt16(buffer, position, Offset);

        return position;
    }

    public static ThresholdOffset Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static ThresholdOffset ParseAt(byte[] buffer, int position)
    {
        ThresholdOffset result = new ThresholdOffset();
        result.ReadFrom(buffer, position);
        return result;
    }

    /// <summary>
    /// The buffer index is named position because the field is named offset; a parameter called
    /// offset would make the out argument below fill the parameter instead of the field.
    /// </summary>
    public int ReadFrom(byte[] buffer, int position)
    {
        position = PrimitiveCodec.ReadUInt16(buffer, position, out threshold);
        position = PrimitiveCodec.ReadUInt16(buffer, position, out offset);

        return position;
    }

    public int GetSize()
    {
        int size = 0;

        // 2 + 2 = 4 bytes, whatever the values.
        size += 2;
        size += 2;

        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "threshold: ";
        text += "0x" + Threshold.ToString("x4");
        text += ", ";
        text += "offset: ";
        text += "0x" + Offset.ToString("x4");
        text += "}\n";
        return text;
    }
}
