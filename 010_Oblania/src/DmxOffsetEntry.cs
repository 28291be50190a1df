/// <summary>
/// Pairs a packet number with a byte offset, both single bytes, serialized in that order as a fixed
/// two-byte record. WriteTo and ReadFrom return the offset after the second byte, so DmxChannelMap
/// can chain its twelve entries back to back.
/// </summary>
public class DmxOffsetEntry
{
    private byte packetNumber;
    private byte byteOffset;
    public byte PacketNumber
    {
        get { return packetNumber; }
        set { packetNumber = value; }
    }
    public byte ByteOffset
    {
        get { return byteOffset; }
        set { byteOffset = value; }
    }

    public DmxOffsetEntry()
    { }

    public DmxOffsetEntry(byte packetNumberValue, byte byteOffsetValue)
    {
        packetNumber = packetNumberValue;
        byteOffset = byteOffsetValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.WriteByte(buffer, offset, PacketNumber);
        offset = PrimitiveCodec.WriteByte(buffer, offset, ByteOffset);

        return offset;
    }

    public static DmxOffsetEntry Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static DmxOffsetEntry ParseAt(byte[] buffer, int offset)
    {
        DmxOffsetEntry result = new DmxOffsetEntry();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.ReadByte(buffer, offset, out packetNumber);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out byteOffset);

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        // One byte per field, so GetSize is always 2, and an entry starting at buffer offset n
        // ends at n + 2.
        size += 1;
        size += 1;

        return size;
    }

    public override string ToString()
    {
        // Example output: {packet_number: 0x03, byte_offset: 0x1a} followed by a newline.
        string text = "{";
        text += "packet_number: ";
        text += "0x" + PacketNumber.ToString("x2");
        text += ", ";
        text += "byte_offset: ";
        text += "0x" + ByteOffset.ToString("x2");
        text += "}\n";
        return text;
    }
}
