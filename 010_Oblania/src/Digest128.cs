/// <summary>
/// Stores a fixed digest of four 32-bit words and writes them one after another through
/// BigEndianCodec as a 16-byte block. serialize and deserialize both loop exactly four times, and
/// serialLength returns 16 whatever the array holds. The words array is used as given, so it needs
/// at least four elements or indexing throws.
/// </summary>
public class Digest128 : IRecordSerializer {
    
    public const uint WordCount = 4;
    
    private uint[] words;
    
    public uint[] Words {
        get {
            return this.words;
        }
        set {
            this.words = value;
        }
    }
    
    /// <summary>
    /// Allocates the four-word array that deserialize later fills in place; FromBytesAt depends on
    /// this allocation.
    /// </summary>
    public Digest128() {
        this.words = new uint[4];
    }
    
    public Digest128(uint[] words) {
        this.words = words;
    }
    
    public byte[] ToBytes() {
        byte[] _cgen_byte_buff = new byte[this.serialLength()];
        this.serialize(_cgen_byte_buff, 0);
        return _cgen_byte_buff;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        for (int i1 = 0; (i1 < 4); i1 = (i1 + 1)) {
            _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Words[i1]);
        }
        return _cgen_offset;
    }
    
    public static Digest128 FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    
    public static Digest128 FromBytesAt(byte[] data, int offset) {
        Digest128 _cgen_this = new Digest128();
        _cgen_this.deserialize(data, offset);
        return _cgen_this;
    }
    
    /// <summary>
    /// Writes into the existing array through out on each element, so no new array is created.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for (int i1 = 0; (i1 < 4); i1 = (i1 + 1)) {
            _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.words[i1]);
        }
        return _cgen_offset;
    }
    
    public int serialLength() {
        int _cgen_size_ = 0;
        _cgen_size_ = (_cgen_size_ + 16);
        return _cgen_size_;
    }
    
    public override string ToString() {
        string line;
        line = StringLookup.GetString(23614);
        line = (line + StringLookup.GetString(18624));
        string separator = StringLookup.GetString(23497);
        // The separator begins as one lookup string and is replaced after the first pass, so the
        // first word gets a different prefix from words two to four.
        for (int i1 = 0; (i1 < 4); i1 = (i1 + 1)) {
            line = (line + separator);
            line = (line + (StringLookup.GetString(23326) + this.Words[i1].ToString(StringLookup.GetString(23549))));
            separator = StringLookup.GetString(23589);
        }
        line = (line + StringLookup.GetString(23479));
        line = (line + StringLookup.GetString(24020));
        return line;
    }
}
