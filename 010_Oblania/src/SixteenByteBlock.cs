/// <summary>
/// Wraps a 16-byte array and copies it byte by byte to and from a buffer, returning the offset
/// after the block. GetSize is always 16, so ToBytes returns a 16-byte copy.
/// </summary>
public class SixteenByteBlock {
/// file: ket_structs.h v67
/// uint8_t val[kFactoryGUIDKeypadNameLengthWithTerminator]; = 16
private byte[] data;
public const uint BlockSize = 16;
    public byte[] Data {
        get {
            return data;
        }
        set {
            data = value;
        }
    }
    public SixteenByteBlock() {
        data = new byte[16];
    }
    /// <summary>
    /// Keeps the given array by reference. It needs at least 16 bytes, or Write and ToString throw
    /// IndexOutOfRangeException.
    /// </summary>
    public SixteenByteBlock(
        byte[] dataValue
        ) {
        data = dataValue;
    }
    /// file: ket_structs.h v67
    /// struct {
    /// uint8_t val[kFactoryGUIDKeypadNameLengthWithTerminator]; = 16
    /// } 
    public byte [] ToBytes () {
        byte [] b = new byte [GetSize ()];
        Write (b, 0);
        return b;
    }
    public int Write (byte [] buffer, int offset) {
        { // val
            int c = 16;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.WriteByte (buffer, offset, Data[i]);
            }
        } // val
        return offset;
    }
    public static SixteenByteBlock FromBytes (byte [] bytes) {
        return FromBytesAt (bytes, 0);
    }
    public static SixteenByteBlock FromBytesAt (byte [] bytes, int offset) {
        var r = new SixteenByteBlock ();
        r.Read (bytes, offset);
        return r;
    }
    /// <summary>
    /// Fills the existing data array in place; from offset 4 it reads bytes 4 to 19 and returns 20.
    /// </summary>
    public int Read (byte [] buffer, int offset) {
        { // val
            int c = 16;
            for (int i = 0; i < c; ++i) {
                offset = PrimitiveCodec.ReadByte (buffer, offset, out data[i]);
            }
        } // val
        return offset;
    }
    public int GetSize () {
        int sizeNeeded = 0;
        {
            uint len = 16;
            sizeNeeded += (int)len * 1;
        }
        return sizeNeeded;
    }
    public override string ToString () {
        string s = "{";
        s += "val: ";
        {
            string l = "[";
            for (int i = 0; i < 16; ++i) {
                s += l;
                s += "0x" + data [i].ToString ("x2");
                l = ", ";
            }
            s += "]";
        }
        s += "}\n";
        return s;
    }
}
