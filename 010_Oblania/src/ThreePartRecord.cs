/// <summary>
/// Concatenates two Descriptor parts and an OffsetValue into bytes and reads them back in the same
/// order, passing the running offset from part to part. There is no count or length prefix, so the
/// record's length is whatever the three parts report through GetSize. serialLength must match
/// serialize for ToBytes to allocate an exact buffer. The default constructor creates all three
/// parts because deserialize fills existing parts through ReadFrom. ToString joins each part's text
/// with looked-up fragments.
/// </summary>
public class ThreePartRecord : IRecordSerializer {
    private Descriptor first;
    private Descriptor second;
    private OffsetValue third;
    public Descriptor First {
        get { return first; }
        set { first = value; }

    }
    public Descriptor Second {
        get { return second; }
        set { second = value; }

    }
    public OffsetValue Third {
        get { return third; }
        set { third = value; }

    }
    public ThreePartRecord() {
        first = new Descriptor();
        second = new Descriptor();
        third = new OffsetValue();
    }
    /// <summary>
    /// Parts are kept as given; a null part makes the codec, serialLength and ToString throw
    /// NullReferenceException.
    /// </summary>
    public ThreePartRecord(Descriptor first, Descriptor second, OffsetValue third) {
        this.first = first;
        this.second = second;
        this.third = third;

    }

    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = First.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = Second.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = Third.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ThreePartRecord FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    public static ThreePartRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        ThreePartRecord record = new ThreePartRecord();
        record.deserialize(_cgen_src, _cgen_offset);
        return record;
    }
    /// <summary>
    /// Returns the offset just past the third part, so several records can be read back to back.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = First.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = Second.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = Third.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        int size = 0;
        size += First.GetSize();
        size += Second.GetSize();
        size += Third.GetSize();
        return size;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(32653);
        result += First.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30833);
        result += Second.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30823);
        result += Third.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
