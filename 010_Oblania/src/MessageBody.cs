/// <summary>
/// Encodes a FixtureProfile2 header followed by twelve TwoByteRecord items, the same tail that
/// follows the words in Message. Every part reads and writes itself and returns the next offset, so
/// serialize and deserialize simply pass the offset through the header and then through items 0 to
/// 11. The default constructor builds the header and all twelve items up front because deserialize
/// only fills existing objects. ToBytes relies on serialLength summing the same parts to size its
/// buffer.
/// </summary>
public class MessageBody : IRecordSerializer
{
    public const uint ItemCount = 12;
    private FixtureProfile2 header;
    private TwoByteRecord[] items;
    
    public FixtureProfile2 Header
    {
        get { return this.header; }
        set { this.header = value; }
    }
    
    public TwoByteRecord[] Items
    {
        get { return this.items; }
        set { this.items = value; }
    }
    
    public MessageBody()
    {
        this.header = new FixtureProfile2();
        // Twelve slots are created and filled, so no item is null when deserialize or serialLength
        // reaches it.
        this.items = new TwoByteRecord[12];
        for (int _cgen_it = 0; (_cgen_it < this.Items.Length); _cgen_it++)
        {
            this.Items[_cgen_it] = new TwoByteRecord();
        }
    }
    
    /// <summary>
    /// Keeps the given references as they are. Items must hold at least twelve entries for
    /// serialize and serialLength to work.
    /// </summary>
    public MessageBody(FixtureProfile2 header, TwoByteRecord[] items)
    {
        this.header = header;
        this.items = items;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.Header.WriteTo(_cgen_dest, _cgen_offset);
        for (int i = 0; i < 12; i++)
        {
            _cgen_offset = this.Items[i].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    
    public static MessageBody FromBytes(byte[] data)
    {
        return MessageBody.FromBytesAt(data, 0);
    }
    
    public static MessageBody FromBytesAt(byte[] data, int offset)
    {
        MessageBody record = new MessageBody();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Header.ReadFrom(_cgen_src, _cgen_offset);
        for (int i = 0; i < 12; i++)
        {
            _cgen_offset = this.Items[i].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        // The total is the header's size plus each item's reported size, taken in the same order
        // serialize writes them.
        _cgen_size += this.Header.GetSize();
        for (int b = 0; b < 12; b++)
        {
            _cgen_size += this.Items[b].GetSize();
        }
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21790);
        text += this.Header.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21761);
        int i;
        string separator = StringLookup.GetString(23497);
        // Each item's own text is appended. The separator string changes after the first item.
        for (i = 0; i < 12; i++) {
            text += separator;
            text += this.Items[i].ToString();
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
