/// <summary>
/// Pairs a fixture type, written and read through the EnumCodec helpers, with exactly four raw
/// bytes, and maps the pair to and from a byte buffer. ToBytes allocates serialLength bytes and
/// hands the array to serialize. FromBytesAt creates a blank record and fills it through
/// deserialize, whose returned offset points just past the four value bytes. The enum's encoded
/// width comes from EnumCodec, so this class does not fix the total length itself.
/// </summary>
public class FixtureData : IRecordSerializer
{
    public const uint ValueCount = 4;
    private EnumCodec.DmxFixtureType fixtureType;
    private byte[] values;
    
    public EnumCodec.DmxFixtureType FixtureType
    {
        get { return this.fixtureType; }
        set { this.fixtureType = value; }
    }
    
    public byte[] Values
    {
        get { return this.values; }
        set { this.values = value; }
    }
    
    public FixtureData()
    {
        // Four slots are preallocated because deserialize writes each byte into the existing array
        // and does not create one.
        this.values = new byte[4];
    }
    
    public FixtureData(EnumCodec.DmxFixtureType fixtureType, byte[] values)
    {
        this.fixtureType = fixtureType;
        this.values = values;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDmxFixtureType(_cgen_dest, _cgen_offset, this.FixtureType);
        // Exactly four values are written whatever the array's length is, so Values must hold at
        // least four bytes.
        for (int i = 0; i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Values[i]);
        }
        return _cgen_offset;
    }
    
    public static FixtureData FromBytes(byte[] data)
    {
        return FixtureData.FromBytesAt(data, 0);
    }
    
    public static FixtureData FromBytesAt(byte[] data, int offset)
    {
        FixtureData record = new FixtureData();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The enum comes first on the wire, so it must be read before the four value bytes to keep
        // the offset aligned with what serialize produced.
        _cgen_offset = EnumCodec.ReadDmxFixtureType(_cgen_src, _cgen_offset, out this.fixtureType);
        for (int i = 0; i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.values[i]);
        }
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += EnumCodec.SizeOfDmxFixtureType(this.FixtureType);
        // The four value bytes add a constant to the enum's size. If the enum encodes in one byte,
        // the record totals 5 bytes.
        _cgen_size += 4; 
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21715);
        text += this.FixtureType;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21701);
        string separator = StringLookup.GetString(23497);
        // Lists all four values. The separator string changes after the first entry.
        for (int i = 0; i < 4; i++) {
            text += separator;
            text = ((text + StringLookup.GetString(23326)) + this.Values[i].ToString(StringLookup.GetString(23495)));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
