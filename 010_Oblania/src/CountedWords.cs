/// <summary>
/// Holds a one-byte count followed by up to 32 unsigned 16-bit words, and converts the record to
/// and from a flat byte buffer through the BigEndianCodec helpers. ToBytes sizes a new array with
/// serialLength and then fills it with serialize, so those two methods must agree on the layout.
/// FromBytes and FromBytesAt build an empty record and let deserialize fill it in place. Each read
/// and write returns the offset just past what it handled, so records can be chained in one buffer.
/// </summary>
public class CountedWords : IRecordSerializer
{
    public const uint MaxWords = 32;
    private byte count;
    private ushort[] words;
    
    public byte Count
    {
        get { return this.count; }
        set { this.count = value; }
    }
    
    public ushort[] Words
    {
        get { return this.words; }
        set { this.words = value; }
    }
    
    public CountedWords()
    {
        // The default array has room for all 32 slots, so deserialize can store up to 32 words
        // without resizing. The count starts at 0.
        this.words = new ushort[32];
    }
    
    public CountedWords(byte count, ushort[] words)
    {
        this.count = count;
        this.words = words;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Count);
        // Only the first Count words are written, and never more than 32. With a count of 5 the
        // loop writes words 0 to 4, and the rest of the array is left off the wire.
        for (int i = 0; ((i < this.Count) 
                    && (i < 32)); i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Words[i]);
        }
        return _cgen_offset;
    }
    
    public static CountedWords FromBytes(byte[] data)
    {
        return CountedWords.FromBytesAt(data, 0);
    }
    
    public static CountedWords FromBytesAt(byte[] data, int offset)
    {
        CountedWords record = new CountedWords();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The count is read first because it decides how many words follow. The out argument
        // stores it straight into the field that the loop condition then reads.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.count);
        for (int i = 0; ((i < this.Count) 
                    && (i < 32)); i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.words[i]);
        }
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += 1; 
        // One byte for the count plus two bytes for each word actually sent. A count of 5 gives 1
        // + 5*2 = 11 bytes, and a count of 40 is capped to 32 words, giving 65.
        _cgen_size += ((int)(System.Math.Min((int)this.Count, 32)) * 2); 
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21883);
        text = ((text + StringLookup.GetString(23326)) + this.Count.ToString(StringLookup.GetString(23495)));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21871);
        int i;
        string separator = StringLookup.GetString(23497);
        // Uses the same cap as serialize, so the text lists exactly the words that would be
        // written.
        for (i = 0; i < this.Count && i < MaxWords; i++) {
            text += separator;
            text = ((text + StringLookup.GetString(23326)) + this.Words[i].ToString(StringLookup.GetString(23325)));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
