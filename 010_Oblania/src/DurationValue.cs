/*
 * Stores one unsigned 32-bit duration and encodes it as a single four-byte field through
 * BigEndianCodec. The byte layout is the same as CounterValue's, so only context tells the two
 * apart in a buffer. ToBytes allocates serialLength bytes and serializes into them, and FromBytes
 * decodes into a default instance.
 */
using System;
using System.Text;

public class DurationValue : IRecordSerializer
{
    private uint duration;
    
    public uint Duration{
        get{return duration;}
        set{duration = value;}
    }
    
    public DurationValue()
    {
    }
    
    public DurationValue(uint duration)
    {
        this.duration = duration;
    }
    

    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    /// <summary>
    /// Returns the offset past the four written bytes so further fields can follow.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Duration);
        return _cgen_offset;
    }

    public static DurationValue FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static DurationValue FromBytes(byte[] data, int offset)
    {
        DurationValue result = new DurationValue();
        result.deserialize(data,offset);
        return result;
    }
    /// <summary>
    /// Reads the four bytes at the offset into the duration field and returns the following
    /// position.
    /// </summary>
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out duration);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Constant 4, independent of the stored value.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += 4;
        return __len_accum;
    }
    
    /// <summary>
    /// Duration is rendered with a looked-up format string between looked-up text.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(18412);
        __str_accum += StringLookup.GetString(23326) + this.Duration.ToString( StringLookup.GetString(23549) );
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
