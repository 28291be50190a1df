/// <summary>
/// Encodes and decodes a list of up to four 16-bit values as a 16-bit Count followed by min(Count,
/// 4) values. ToBytes sizes a buffer with serialLength before calling serialize at offset 0, so the
/// two must agree. FromBytesAt builds a default instance, whose four-slot array receives the
/// values, and then calls deserialize. Each step takes an offset and returns the advanced one.
/// </summary>
public class UInt16ArrayMessage : IRecordSerializer {
    public const uint MaxCount = 4;

    private ushort count;
    private ushort[] values;

    public ushort Count {
        get {
            return count;
        }
        set {
            count = value;
        }
    }

    public ushort[] Values {
        get {
            return values;
        }
        set {
            values = value;
        }
    }

    public UInt16ArrayMessage() {
        // Four slots match the loop cap, so deserialize can fill indexes 0 to 3.
        values = new ushort[4];
    }

    /// <summary>
    /// The array must hold at least min(count, 4) elements for serialize to index it.
    /// </summary>
    public UInt16ArrayMessage(ushort count, ushort[] values) {
        this.count = count;
        this.values = values;
    }

    public byte[] ToBytes() {
        byte[] a = new byte[serialLength()];
        serialize(a, 0);
        return a;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
        for (int a = 0; a < Count && a < 4; a++) {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Values[a]);
        }
        return _cgen_offset;
    }

    public static UInt16ArrayMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static UInt16ArrayMessage FromBytesAt(byte[] data, int offset) {
        UInt16ArrayMessage a = new UInt16ArrayMessage();
        a.deserialize(data, offset);
        return a;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
        // Values are written into the existing array, and a Count above four reads only four of
        // them.
        for (int a = 0; a < Count && a < 4; a++) {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out values[a]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int a = 0;
        a += 2;
        // Example: Count 3 gives 2 + 6 = 8 bytes; Count 9 is capped to 4, giving 2 + 8 = 10.
        a += (int)System.Math.Min((uint)Count, 4) * 2;
        return a;
    }

    public override string ToString() {
        string a = StringLookup.GetString(23614);
        a += StringLookup.GetString(17814);
        a = a + StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325));
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(21939);
        string b = StringLookup.GetString(23497);
        int c;
        // This loop is capped at four, like serialize, so a larger Count lists only the values sent.
        for (c = 0; c < Count && c < 4; c++) {
            a += b;
            a = a + StringLookup.GetString(23326) + Values[c].ToString(StringLookup.GetString(23325));
            b = StringLookup.GetString(23589);
        }
        a += StringLookup.GetString(23479);
        a += StringLookup.GetString(24020);
        return a;
    }
}
