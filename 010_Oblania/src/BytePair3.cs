/// <summary>
/// Holds two bytes and converts them to and from a fixed two-byte form, first byte then second.
/// WriteTo and ReadFrom take a buffer and a start offset and return the offset just past what they
/// handled, so callers can chain them inside larger messages. ToBytes and FromBytes wrap them for a
/// whole buffer starting at zero.
/// </summary>
public class BytePair3 {

    private byte firstByte;
    
    private byte secondByte;


    public byte FirstByte {

        get {
            return firstByte;
        }

        set {
            firstByte = value;
        }
    }

    public byte SecondByte {

        get {
            return secondByte;
        }

        set {
            secondByte = value;
        }
    }

    public BytePair3() {
    }

    public BytePair3(byte first, byte second) {
        this.firstByte = first;
        this.secondByte = second;
    }

    /// <summary>
    /// Sizes the buffer from GetSerializedLength, so that method must agree with what WriteTo
    /// emits; the result is two bytes.
    /// </summary>
    public byte[] ToBytes() {
        byte[] buffer1 = new byte[this.GetSerializedLength()];
        this.WriteTo(buffer1, 0);
        return buffer1;
    }

    public int WriteTo(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteByte(buffer, offset, this.FirstByte);

        offset = BigEndianCodec.WriteByte(buffer, offset, this.SecondByte);
        return offset;
    }

    public static BytePair3 FromBytes(byte[] buffer) {
        return BytePair3.FromBytesAt(buffer, 0);
    }

    public static BytePair3 FromBytesAt(byte[] buffer, int offset) {
        BytePair3 instance = new BytePair3();
        instance.ReadFrom(buffer,offset);
        return instance;
    }

    public int ReadFrom(byte[] buffer, int offset) {
        // Reads straight into the backing fields through out parameters, in the order WriteTo
        // writes them; e.g. bytes 0x12 0x34 at offset 5 give FirstByte 0x12 and SecondByte 0x34,
        // and the method returns 7.
        offset = BigEndianCodec.ReadByte(buffer, offset, out this.firstByte);

        offset = BigEndianCodec.ReadByte(buffer, offset, out this.secondByte);
        return offset;
    }

    public int GetSerializedLength() {
        int retval = 0;
        retval += 1;
        retval += 1;
        return retval;
    }

    public override string ToString() {
        string retval = StringLookup.GetString(23614);
        retval += StringLookup.GetString(28680);
        retval += (StringLookup.GetString(23326) + (this.FirstByte.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589)));
        retval += StringLookup.GetString(28921);
        retval += (StringLookup.GetString(23326) + (this.SecondByte.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(24020)));
        return retval;
    }
}
