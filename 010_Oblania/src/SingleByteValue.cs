/// <summary>
/// Holds one byte and encodes it as a single byte through BigEndianCodec, so serialLength always
/// reports 1 and ToBytes returns a one-element array. FromBytesAt reads the byte at the given
/// offset into a new instance.
/// </summary>
public class SingleByteValue : IRecordSerializer
{
    private byte value;
    
    public byte Value
    {
        get { return this.value; }
        set { this.value = value; }
    }
    
    /// <summary>
    /// The value starts at 0 until it is set or read.
    /// </summary>
    public SingleByteValue()
    {
    }
    
    public SingleByteValue(byte value)
    {
        this.value = value;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Value);
        return _cgen_offset;
    }
    
    public static SingleByteValue FromBytes(byte[] data)
    {
        return SingleByteValue.FromBytesAt(data, 0);
    }
    
    public static SingleByteValue FromBytesAt(byte[] data, int offset)
    {
        SingleByteValue record = new SingleByteValue();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The out argument stores the byte straight into the field. The returned offset is where
        // the next field in the buffer would start.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.value);
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += 1; 
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21855);
        text = ((text + StringLookup.GetString(23326)) + this.value.ToString(StringLookup.GetString(23495)));
        text += StringLookup.GetString(24020);
        return text;
    }
}
