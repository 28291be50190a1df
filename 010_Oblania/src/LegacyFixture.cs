/// <summary>
/// Wraps a single legacy fixture type and serializes it as nothing more than that enum's encoding,
/// leaving the byte format and its width to the EnumCodec helpers. ToBytes asks serialLength, which
/// in turn asks EnumCodec for the encoded size of the current value, and then writes into an array
/// of exactly that size. FromBytesAt reads the enum at the given offset into a fresh instance.
/// </summary>
public class LegacyFixture : IRecordSerializer
{
    private EnumCodec.TLegacyFixtureType legacyType;
    
    public EnumCodec.TLegacyFixtureType LegacyType
    {
        get { return this.legacyType; }
        set { this.legacyType = value; }
    }
    
    /// <summary>
    /// Leaves the type at the enum's default value, which deserialize then overwrites.
    /// </summary>
    public LegacyFixture()
    {
    }
    
    public LegacyFixture(EnumCodec.TLegacyFixtureType legacyType)
    {
        this.legacyType = legacyType;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteLegacyFixtureType(_cgen_dest, _cgen_offset, this.LegacyType);
        return _cgen_offset;
    }
    
    public static LegacyFixture FromBytes(byte[] data)
    {
        return LegacyFixture.FromBytesAt(data, 0);
    }
    
    public static LegacyFixture FromBytesAt(byte[] data, int offset)
    {
        LegacyFixture record = new LegacyFixture();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadLegacyFixtureType(_cgen_src, _cgen_offset, out this.legacyType);
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        // The size query receives the current value, so LegacyType should be set before ToBytes
        // sizes its buffer.
        _cgen_size += EnumCodec.SizeOfLegacyFixtureType(this.LegacyType);
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21651);
        text += this.LegacyType;
        text += StringLookup.GetString(24020);
        return text;
    }
}
