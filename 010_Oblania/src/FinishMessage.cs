/// <summary>
/// Wraps a single 32-bit image CRC and serializes it as one 4-byte field; WriteTo and ReadFrom
/// return the offset after it, and Parse builds a default instance and reads into it.
/// </summary>
public class FinishMessage
{
    private uint imageCrc;

    public uint ImageCrc
    {
        get { return imageCrc; }
        set { imageCrc = value; }
    }

    public FinishMessage() {}

    public FinishMessage(uint imageCrc) : this()
    {
        this.imageCrc = imageCrc;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSize()];
        WriteTo(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// The CRC is written as stored; nothing here computes it from image data.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, ImageCrc);
        return offset;
    }

    public static FinishMessage Parse(byte[] buffer) {
        return Parse(buffer, 0);
    }

    public static FinishMessage Parse(byte[] buffer, int offset) {
        FinishMessage x = new FinishMessage();
        x.ReadFrom(buffer, offset);
        return x;
    }

    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out imageCrc);
        return offset;
    }

    /// <summary>
    /// Always 4 bytes, whatever value is stored.
    /// </summary>
    public int GetSize() {
        int sz = 0;
        sz += 4; // image_crc
        return sz;
    }

    public override string ToString() {
        string result = "{";
        result += "image_crc: ";
        result += "0x" + (ImageCrc.ToString("x8"));
        result += "}\n";

        return result;
    }
};
