/*
 * Encodes a nested ResetTimerPayload followed by a 32-bit Count. Each direction delegates the
 * nested part to the payload's own serialize or deserialize, then handles the count through
 * BigEndianCodec. The returned offsets are chained, so the nested record's length decides where
 * the count starts.
 */
using System;

public class IndexedRef : IRecordSerializer {
    
    private ResetTimerPayload reference;
    
    private uint count;
    
    public ResetTimerPayload Reference {
        get {
            return this.reference;
        }
        set {
            this.reference = value;
        }
    }
    
    public uint Count {
        get {
            return this.count;
        }
        set {
            this.count = value;
        }
    }
    
    /// <summary>
    /// Creates an empty nested payload so that deserialize has an object to fill; with the other
    /// constructor, a null reference would fail on the first serialize or serialLength call.
    /// </summary>
    public IndexedRef() {
        this.reference = new ResetTimerPayload();
    }
    
    public IndexedRef(ResetTimerPayload reference, uint count) {
        this.reference = reference;
        this.count = count;
    }
    
    public byte[] ToBytes() {
        byte[] _cgen_byte_buff = new byte[this.serialLength()];
        this.serialize(_cgen_byte_buff, 0);
        return _cgen_byte_buff;
    }
    
    /// <summary>
    /// The nested record goes first and the count follows; deserialize must keep the same order.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Reference.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Count);
        return _cgen_offset;
    }
    
    public static IndexedRef FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    
    public static IndexedRef FromBytesAt(byte[] data, int offset) {
        IndexedRef _cgen_this = new IndexedRef();
        _cgen_this.deserialize(data, offset);
        return _cgen_this;
    }
    
    /// <summary>
    /// Fills the existing Reference object in place rather than replacing it.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Reference.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.count);
        return _cgen_offset;
    }
    
    /// <summary>
    /// The nested length plus 4 bytes for Count; for example, a 6-byte reference gives 10.
    /// </summary>
    public int serialLength() {
        int _cgen_size_ = 0;
        _cgen_size_ = (_cgen_size_ + this.Reference.serialLength());
        _cgen_size_ = (_cgen_size_ + 4);
        return _cgen_size_;
    }
    
    public override string ToString() {
        string line;
        line = StringLookup.GetString(23614);
        line = (line + StringLookup.GetString(18576));
        line = (line + (this.Reference.ToString() + StringLookup.GetString(23589)));
        line = (line + StringLookup.GetString(18573));
        line = (line + (StringLookup.GetString(23326) + (this.Count.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(24020))));
        return line;
    }
}
