/// <summary>
/// Holds exactly four unsigned 16-bit words, encodes them back to back through BigEndianCodec, and
/// reports a fixed length of 8 bytes. It is used on its own and is also embedded in
/// NestedWordRecord, which calls its serialize, deserialize and serialLength with a running offset.
/// The default constructor allocates the four slots that deserialize writes into.
/// </summary>
public class WordQuad : IRecordSerializer
{
    public const uint WordCount = 4;
    private ushort[] words;
    
    public ushort[] Words
    {
        get { return this.words; }
        set { this.words = value; }
    }
    
    public WordQuad()
    {
        this.words = new ushort[4];
    }
    
    /// <summary>
    /// Keeps the given array as it is. serialize reads its first four entries, so the array needs
    /// at least four.
    /// </summary>
    public WordQuad(ushort[] words)
    {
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
        for (int i = 0; i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Words[i]);
        }
        return _cgen_offset;
    }
    
    public static WordQuad FromBytes(byte[] data)
    {
        return WordQuad.FromBytesAt(data, 0);
    }
    
    public static WordQuad FromBytesAt(byte[] data, int offset)
    {
        WordQuad record = new WordQuad();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        for (int i = 0; i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.words[i]);
        }
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        // Four words at two bytes each give 8.
        _cgen_size += 8; 
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21735);
        string separator = StringLookup.GetString(23497);
        for (int i = 0; i < 4; i++) {
            text += separator;
            // Each word uses the same format string that the other records here use for their
            // 16-bit words.
            text = ((text + StringLookup.GetString(23326)) + this.words[i].ToString(StringLookup.GetString(23325)));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
