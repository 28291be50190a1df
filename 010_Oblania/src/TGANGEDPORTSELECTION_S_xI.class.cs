/// <summary>
/// Encodes two bytes, First then Second, as a fixed two-byte record with no prefix. serialize and
/// deserialize use the same order, and serialLength counts one byte for each. ToBytes and
/// FromBytesAt wrap them for a whole buffer or for a record at a given offset.
/// </summary>
public class BytePairMessage : IRecordSerializer {
    private byte first;
    private byte second;

    public byte First {
        get {
            return first;
        }
        set {
            first = value;
        }
    }

    public byte Second {
        get {
            return second;
        }
        set {
            second = value;
        }
    }

    public BytePairMessage() {
    }

    public BytePairMessage(byte first, byte second) {
        this.first = first;
        this.second = second;
    }

    public byte[] ToBytes() {
        byte[] a = new byte[serialLength()];
        serialize(a, 0);
        return a;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Writing First before Second defines the layout; deserialize reads them back in the same
        // order.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, First);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Second);
        return _cgen_offset;
    }

    public static BytePairMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static BytePairMessage FromBytesAt(byte[] data, int offset) {
        BytePairMessage a = new BytePairMessage();
        a.deserialize(data, offset);
        return a;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out first);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out second);
        return _cgen_offset;
    }

    public int serialLength() {
        int a = 0;
        // One increment per byte field: the record is always 2 bytes, whatever the values.
        a++;
        a++;
        return a;
    }

    public override string ToString() {
        string a = StringLookup.GetString(23614);
        a += StringLookup.GetString(17819);
        // Both values use the same format lookup as the bytes in ByteArrayMessage.
        a = a + StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23495));
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(22406);
        a = a + StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23495));
        a += StringLookup.GetString(24020);
        return a;
    }
}
