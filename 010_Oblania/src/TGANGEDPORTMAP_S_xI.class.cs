/// <summary>
/// Encodes and decodes up to four bytes as a 16-bit Count followed by min(Count, 4) single bytes,
/// mirroring UInt16ArrayMessage with one-byte elements. FromBytesAt decodes into a default instance
/// whose four-byte array receives the data. ToBytes sizes its buffer from serialLength before
/// serializing.
/// </summary>
public class ByteArrayMessage : IRecordSerializer {
    public const uint MaxCount = 4;

    private ushort count;
    private byte[] data;

    public ushort Count {
        get {
            return count;
        }
        set {
            count = value;
        }
    }

    public byte[] Data {
        get {
            return data;
        }
        set {
            data = value;
        }
    }

    public ByteArrayMessage() {
        // Four bytes match the loop cap used by serialize and deserialize.
        data = new byte[4];
    }

    public ByteArrayMessage(ushort count, byte[] data) {
        // The array must hold at least min(count, 4) bytes for serialize to read.
        this.count = count;
        this.data = data;
    }

    public byte[] ToBytes() {
        byte[] a = new byte[serialLength()];
        serialize(a, 0);
        return a;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
        // Count is written as given even above four, while at most four bytes follow it.
        for (int a = 0; a < Count && a < 4; a++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[a]);
        }
        return _cgen_offset;
    }

    public static ByteArrayMessage FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }

    public static ByteArrayMessage FromBytesAt(byte[] source, int offset) {
        ByteArrayMessage a = new ByteArrayMessage();
        a.deserialize(source, offset);
        return a;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
        for (int a = 0; a < Count && a < 4; a++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[a]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int a = 0;
        a += 2;
        // Example: Count 2 gives 2 + 2 = 4 bytes; Count 7 is capped, giving 2 + 4 = 6.
        a += (int)System.Math.Min((uint)Count, 4);
        return a;
    }

    public override string ToString() {
        string a = StringLookup.GetString(23614);
        a += StringLookup.GetString(17814);
        a = a + StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325));
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(17794);
        string b = StringLookup.GetString(23497);
        int c;
        // Capped at four like the wire loops, so a Count larger than the array stays in bounds here.
        for (c = 0; c < Count && c < 4; c++) {
            a += b;
            // Bytes use the same format lookup as BytePairMessage, which differs from the 16-bit
            // one used for Count.
            a = a + StringLookup.GetString(23326) + Data[c].ToString(StringLookup.GetString(23495));
            b = StringLookup.GetString(23589);
        }
        a += StringLookup.GetString(23479);
        a += StringLookup.GetString(24020);
        return a;
    }
}
