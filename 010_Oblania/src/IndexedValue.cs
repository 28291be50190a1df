/*
 * Encodes a nested BinaryDigitPayload followed by a 32-bit Index. The slot is written and read by
 * its own methods, and the index then goes through BigEndianCodec at the offset the slot returns.
 * The total length is the slot's serialLength plus 4.
 */
using System;

public class IndexedValue : IRecordSerializer {
    
    private BinaryDigitPayload slot;
    
    private uint index;
    
    public BinaryDigitPayload Slot {
        get {
            return this.slot;
        }
        set {
            this.slot = value;
        }
    }
    
    public uint Index {
        get {
            return this.index;
        }
        set {
            this.index = value;
        }
    }
    
    /// <summary>
    /// Allocates the slot up front because deserialize fills it in place and does not create one.
    /// </summary>
    public IndexedValue() {
        this.slot = new BinaryDigitPayload();
    }
    
    public IndexedValue(BinaryDigitPayload slot, uint index) {
        this.slot = slot;
        this.index = index;
    }
    
    public byte[] ToBytes() {
        byte[] _cgen_byte_buff = new byte[this.serialLength()];
        this.serialize(_cgen_byte_buff, 0);
        return _cgen_byte_buff;
    }
    
    /// <summary>
    /// Slot first, then Index; the layout depends on this order, which deserialize repeats.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Slot.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Index);
        return _cgen_offset;
    }
    
    public static IndexedValue FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    
    public static IndexedValue FromBytesAt(byte[] data, int offset) {
        IndexedValue _cgen_this = new IndexedValue();
        _cgen_this.deserialize(data, offset);
        return _cgen_this;
    }
    
    /// <summary>
    /// Reads the slot and takes the offset it returns as the start of the 4-byte index.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Slot.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.index);
        return _cgen_offset;
    }
    
    /// <summary>
    /// For example, a slot reporting 3 bytes gives 3 + 4 = 7.
    /// </summary>
    public int serialLength() {
        int _cgen_size_ = 0;
        _cgen_size_ = (_cgen_size_ + this.Slot.serialLength());
        _cgen_size_ = (_cgen_size_ + 4);
        return _cgen_size_;
    }
    
    /// <summary>
    /// Nests the slot's own ToString output, and formats Index with a format string from the
    /// lookup.
    /// </summary>
    public override string ToString() {
        string line;
        line = StringLookup.GetString(23614);
        line = (line + StringLookup.GetString(18790));
        line = (line + (this.Slot.ToString() + StringLookup.GetString(23589)));
        line = (line + StringLookup.GetString(18573));
        line = (line + (StringLookup.GetString(23326) + (this.Index.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(24020))));
        return line;
    }
}
