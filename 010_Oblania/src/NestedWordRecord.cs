/// <summary>
/// Writes four 16-bit words and then a nested WordQuad carrying four more words, which gives a
/// fixed record of 16 bytes. serialize and deserialize handle the outer words with BigEndianCodec,
/// then pass the running offset to the nested record's own methods, so the nested bytes always
/// follow the outer ones. The default constructor allocates both the word array and the nested
/// record because deserialize reads into them in place.
/// </summary>
public class NestedWordRecord : IRecordSerializer
{
    public const uint WordCount = 4;
    private ushort[] words;
    private WordQuad nested;
    
    public ushort[] Words
    {
        get { return this.words; }
        set { this.words = value; }
    }
    
    public WordQuad Nested
    {
        get { return this.nested; }
        set { this.nested = value; }
    }
    
    public NestedWordRecord()
    {
        this.words = new ushort[4];
        this.nested = new WordQuad();
    }
    
    public NestedWordRecord(ushort[] words, WordQuad nested)
    {
        this.words = words;
        this.nested = nested;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The outer words come first. The nested record starts at the offset left after these
        // eight bytes.
        for (int i = 0; i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Words[i]);
        }
        _cgen_offset = this.Nested.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static NestedWordRecord FromBytes(byte[] data)
    {
        return NestedWordRecord.FromBytesAt(data, 0);
    }
    
    public static NestedWordRecord FromBytesAt(byte[] data, int offset)
    {
        NestedWordRecord record = new NestedWordRecord();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        for (int i = 0; i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.words[i]);
        }
        _cgen_offset = this.Nested.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        // Eight bytes for the four outer words. Adding the nested WordQuad's 8 gives 16.
        _cgen_size += 8; 
        _cgen_size += this.Nested.serialLength();
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21687);
        string separator = StringLookup.GetString(23497);
        for (int i = 0; i < 4; i++) {
            text += separator;
            text = ((text + StringLookup.GetString(23326)) + this.Words[i].ToString(StringLookup.GetString(23325)));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21670);
        // The nested record's own text, with its own framing, is embedded here.
        text += this.Nested.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
