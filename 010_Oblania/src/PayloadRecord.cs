/// <summary>
/// Wraps one FixtureBlock behind the common record interface and passes every operation straight to
/// the block: WriteTo for serialize, ReadFrom for deserialize and GetSize for serialLength. The
/// wrapper adds no bytes of its own, so its encoding is identical to the block's. The default
/// constructor creates a block so deserialize has an object to fill.
/// </summary>
public class PayloadRecord : IRecordSerializer
{
    private FixtureBlock payload;
    
    public FixtureBlock Payload
    {
        get { return this.payload; }
        set { this.payload = value; }
    }
    
    public PayloadRecord()
    {
        this.payload = new FixtureBlock();
    }
    
    public PayloadRecord(FixtureBlock payload)
    {
        this.payload = payload;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.Payload.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static PayloadRecord FromBytes(byte[] data)
    {
        return PayloadRecord.FromBytesAt(data, 0);
    }
    
    public static PayloadRecord FromBytesAt(byte[] data, int offset)
    {
        PayloadRecord record = new PayloadRecord();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Payload.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        // The length is exactly the block's size, since nothing else is written.
        _cgen_size += this.Payload.GetSize();
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21647);
        text += this.Payload.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
