/// <summary>
/// Carries a start and an end address as two 32-bit values and serializes them in that order, so
/// every instance occupies exactly 8 bytes. WriteTo and ReadFrom chain the offset through both
/// fields and return the position just past them, letting an enclosing packet continue from there;
/// Parse fills a fresh default instance via ReadFrom.
/// </summary>
public class EraseRegionMessage
{
    private uint startAddress;
    private uint endAddress;

    public uint StartAddress
    {
        get { return startAddress; }
        set { startAddress = value; }
    }

    public uint EndAddress
    {
        get { return endAddress; }
        set { endAddress = value; }
    }

    public EraseRegionMessage() {}

    public EraseRegionMessage(uint startAddress, uint endAddress) : this()
    {
        this.startAddress = startAddress;
        this.endAddress = endAddress;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSize()];
        WriteTo(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// Writes the addresses as given; no ordering between start and end is checked, so an end below
    /// the start is serialized unchanged.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, StartAddress);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, EndAddress);
        return offset;
    }

    public static EraseRegionMessage Parse(byte[] buffer) {
        return Parse(buffer, 0);
    }

    public static EraseRegionMessage Parse(byte[] buffer, int offset) {
        EraseRegionMessage x = new EraseRegionMessage();
        x.ReadFrom(buffer, offset);
        return x;
    }

    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out startAddress);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out endAddress);
        return offset;
    }

    public int GetSize() {
        int sz = 0;
        sz += 4; // start_address
        sz += 4; // end_address
        return sz;
    }

    /// <summary>
    /// Both addresses print as 0x plus eight hex digits, for example 0x00001000.
    /// </summary>
    public override string ToString() {
        string result = "{";
        result += "start_address: ";
        result += "0x" + (StartAddress.ToString("x8"));
        result += ", ";
        result += "end_address: ";
        result += "0x" + (EndAddress.ToString("x8"));
        result += "}\n";

        return result;
    }
};
