/// <summary>
/// Chains one ExtendedByteRecord and three OffsetValue parts into a fixed sequence of bytes and
/// back, leaving each part's encoding to its own WriteTo and ReadFrom. serialize and deserialize
/// pass the running offset from part to part in the same order, so reordering one side breaks the
/// other. serialLength adds up the parts' sizes so that ToBytes can allocate an exact buffer. The
/// default constructor creates all four parts, which FromBytesAt relies on because deserialize
/// fills existing parts rather than making new ones. ToString joins the parts' own text with
/// looked-up fragments.
/// </summary>
public class FourPartRecord2 : IRecordSerializer {
    private ExtendedByteRecord first;
    private OffsetValue second;
    private OffsetValue third;
    private OffsetValue fourth;
    public ExtendedByteRecord First {
        get { return first; }
        set { first = value; }

    }
    public OffsetValue Second {
        get { return second; }
        set { second = value; }

    }
    public OffsetValue Third {
        get { return third; }
        set { third = value; }

    }
    public OffsetValue Fourth {
        get { return fourth; }
        set { fourth = value; }

    }
    public FourPartRecord2() {
        first = new ExtendedByteRecord();
        second = new OffsetValue();
        third = new OffsetValue();
        fourth = new OffsetValue();
    }
    /// <summary>
    /// The parts are kept as given; a null part makes serialize, deserialize, serialLength and
    /// ToString throw NullReferenceException.
    /// </summary>
    public FourPartRecord2(ExtendedByteRecord first, OffsetValue second, OffsetValue third, OffsetValue fourth) {
        this.first = first;
        this.second = second;
        this.third = third;
        this.fourth = fourth;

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
        _cgen_offset = Fourth.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static FourPartRecord2 FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// Returns the filled record only; the offset after it is lost, so use deserialize to continue
    /// reading.
    /// </summary>
    public static FourPartRecord2 FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        FourPartRecord2 record = new FourPartRecord2();
        record.deserialize(_cgen_src, _cgen_offset);
        return record;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = First.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = Second.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = Third.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = Fourth.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// The first part reports its length through GetSerializedSize and the others through GetSize.
    /// The total must equal what serialize writes, since ToBytes allocates exactly this many bytes.
    /// </summary>
    public int serialLength() {
        int size = 0;
        size += First.GetSerializedSize();
        size += Second.GetSize();
        size += Third.GetSize();
        size += Fourth.GetSize();
        return size;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(32696);
        result += First.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(32687);
        result += Second.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(32658);
        result += Third.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(32665);
        result += Fourth.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
