/// <summary>
/// Holds a single byte count and encodes it as exactly one byte through PrimitiveCodec, so
/// SerialLength is always 1 and both Serialize and Deserialize return the offset advanced by one.
/// ToBytes sizes a one-byte array from SerialLength and serializes into it, and FromBytesAt decodes
/// into a new instance. ToString prints the count as two hex digits, so a count of 12 appears as
/// 0x0c.
/// </summary>
public class CountRecord : IRegionCodec {
    private byte count;
    public byte Count {
        get { return this.count; }
        set {
            count = value;
        }
    }
    public CountRecord() {
    }
    public CountRecord(byte count) {
        this.count = count;
    }
    public byte[] ToBytes() {
        byte[] data = new byte[SerialLength()];
        Serialize(data, 0);
        return data;
    }
    public int Serialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Count);
        return offset;
    }
    public static CountRecord FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }
    public static CountRecord FromBytesAt(byte[] buffer, int offset) {
        CountRecord result = new CountRecord();
        result.Deserialize(buffer, offset);
        return result;
    }
    public int Deserialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadByte(buffer, offset, out count);
        return offset;
    }
    public int SerialLength() {
        int length = 0;
        length += 1;
        return length;
    }
    public override string ToString() {
        string str = "{";
        str += "count: ";
        str = str + "0x" + this.Count.ToString("x2");
        str += "}\n";
        return str;
    }
}
