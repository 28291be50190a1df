/// <summary>
/// Encodes three unsigned 16-bit values back to back, First then Second then Third, each as two
/// bytes through BigEndianCodec, for a fixed six-byte record. serialize and deserialize move the
/// offset through the same three fields in the same order. serialLength returns the constant 6,
/// which ToByteArray uses to size its buffer. FromBytesAt reads six bytes starting at the given
/// offset into a new instance.
/// </summary>
public class UShortTriplet : IRecordSerializer {
    private ushort first;
    private ushort second;
    private ushort third;
    public ushort First {
        get {
            return first;
        }
        set {
            first = value;
        }
    }
    public ushort Second {
        get {
            return second;
        }
        set {
            second = value;
        }
    }
    public ushort Third {
        get {
            return third;
        }
        set {
            third = value;
        }
    }
    public UShortTriplet() {
    }
    public UShortTriplet(ushort first, ushort second, ushort third) {
        this.first = first;
        this.second = second;
        this.third = third;
    }
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Example: writing at offset 10 fills bytes 10 through 15 and returns 16, where the next
    /// record can start.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, First);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Second);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Third);
        return _cgen_offset;
    }
    public static UShortTriplet FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static UShortTriplet FromBytesAt(byte[] bytes, int offset) {
        UShortTriplet result = new UShortTriplet();
        result.deserialize(bytes, offset);
        return result;
    }
    /// <summary>
    /// Reads go straight into the backing fields through out parameters, bypassing the properties.
    /// Swapping any two of these lines would swap the decoded values.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out first);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out second);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out third);
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += 2;
        length += 2;
        length += 2;
        return length;
    }
    /// <summary>
    /// Each value is formatted with the same looked-up format string, and the fields are separated
    /// by another looked-up string.
    /// </summary>
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22042);
        text = text + StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22024);
        text = text + StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22269);
        text = text + StringLookup.GetString(23326) + Third.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(24020);
        return text;
    }
}
