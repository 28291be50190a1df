/*
 * Encodes two FixtureBlock values, a 16-bit Code, and one final byte that packs Weight and Flag
 * together. WriteSegment and ReadSegment walk these parts in the same order and chain offsets from
 * each block's WriteTo or ReadFrom. Weight sits in bits 7 to 1 of the last byte and Flag in bit 0.
 * Only the low 7 bits of Weight and the low bit of Flag survive a round trip.
 */
using System;

public class LinkDescriptor : ISegmentSerializer {
    
    private FixtureBlock first;
    
    private FixtureBlock second;
    
    private ushort code;
    
    private uint weight;
    
    private uint flag;
    
    public FixtureBlock First {
        get {
            return this.first;
        }
        set {
            this.first = value;
        }
    }
    
    public FixtureBlock Second {
        get {
            return this.second;
        }
        set {
            this.second = value;
        }
    }
    
    public ushort Code {
        get {
            return this.code;
        }
        set {
            this.code = value;
        }
    }
    
    public uint Weight {
        get {
            return this.weight;
        }
        set {
            this.weight = value;
        }
    }
    
    public uint Flag {
        get {
            return this.flag;
        }
        set {
            this.flag = value;
        }
    }
    
    /// <summary>
    /// Allocates both blocks because ReadSegment fills them in place.
    /// </summary>
    public LinkDescriptor() {
        this.first = new FixtureBlock();
        this.second = new FixtureBlock();
    }
    
    public LinkDescriptor(FixtureBlock first, FixtureBlock second, ushort code, uint weight, uint flag) {
        this.first = first;
        this.second = second;
        this.code = code;
        this.weight = weight;
        this.flag = flag;
    }
    
    public byte[] ToBytes() {
        byte[] _cgen_byte_buff = new byte[this.SegmentLength()];
        this.WriteSegment(_cgen_byte_buff, 0);
        return _cgen_byte_buff;
    }
    
    /// <summary>
    /// dest must hold SegmentLength bytes from offset; the packed byte is built by OR-ing bits into
    /// it.
    /// </summary>
    public int WriteSegment(byte[] dest, int offset) {
        offset = this.First.WriteTo(dest, offset);
        offset = this.Second.WriteTo(dest, offset);
        offset = BigEndianCodec.WriteUInt16(dest, offset, this.Code);
        // bits: 7
        Array.Clear(dest, offset, 1);
        // Masking keeps the low 7 bits and the shift moves them above the flag bit; for example,
        // Weight 200 becomes 200 & 127 = 72, stored as 144.
        uint _cgen_val_ = this.Weight;
        dest[offset] = ((byte)((dest[offset] 
                    | ((_cgen_val_ & 127) << 1))));
        // Flag 3 is stored as 1, and Weight 5 with Flag 1 yields (5 << 1) | 1 = 11.
        _cgen_val_ = this.Flag;
        dest[offset] = ((byte)((dest[offset] 
                    | ((_cgen_val_ & 1) << 0))));
        // The single packed byte is consumed only after both fields have been placed in it.
        offset = (offset + 1);
        return offset;
    }
    
    public static LinkDescriptor FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    
    public static LinkDescriptor FromBytesAt(byte[] data, int offset) {
        LinkDescriptor _cgen_this = new LinkDescriptor();
        _cgen_this.ReadSegment(data, offset);
        return _cgen_this;
    }
    
    public int ReadSegment(byte[] src, int offset) {
        offset = this.First.ReadFrom(src, offset);
        offset = this.Second.ReadFrom(src, offset);
        offset = BigEndianCodec.ReadUInt16(src, offset, out this.code);
        uint _cgen_val_;
        _cgen_val_ = 0;
        // The shift of a zero accumulator adds nothing, so Weight is simply (byte >> 1) & 127; a
        // byte of 11 gives Weight 5.
        _cgen_val_ = ((_cgen_val_ << 7) 
                    | ((uint)(((src[offset] >> 1) 
                    & 127))));
        this.Weight = _cgen_val_;
        _cgen_val_ = 0;
        // Reads bit 0 of the same byte, so 11 gives Flag 1; offset still points at that byte until
        // the step below.
        _cgen_val_ = ((_cgen_val_ << 1) 
                    | ((uint)(((src[offset] >> 0) 
                    & 1))));
        this.Flag = _cgen_val_;
        offset = (offset + 1);
        return offset;
    }
    
    /// <summary>
    /// Both block sizes, plus 2 bytes for Code and 1 for the packed Weight and Flag byte.
    /// </summary>
    public int SegmentLength() {
        int _cgen_size_;
        _cgen_size_ = 0;
        _cgen_size_ = (_cgen_size_ + this.First.GetSize());
        _cgen_size_ = (_cgen_size_ + this.Second.GetSize());
        _cgen_size_ = (_cgen_size_ + 2);
        _cgen_size_ = (_cgen_size_ + 1);
        return _cgen_size_;
    }
    
    public override string ToString() {
        string line;
        line = StringLookup.GetString(23614);
        line = (line + StringLookup.GetString(18768));
        line = (line + (this.First.ToString() + StringLookup.GetString(23589)));
        line = (line + StringLookup.GetString(18753));
        line = (line + (this.Second.ToString() + StringLookup.GetString(23589)));
        line = (line + StringLookup.GetString(18726));
        // Code is formatted with a different lookup format string from Weight and Flag.
        line = (line + (StringLookup.GetString(23326) + (this.Code.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        line = (line + StringLookup.GetString(18718));
        line = (line + (StringLookup.GetString(23326) + (this.Weight.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(23589))));
        line = (line + StringLookup.GetString(18703));
        line = (line + (StringLookup.GetString(23326) + (this.Flag.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(24020))));
        return line;
    }
}
