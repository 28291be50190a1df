/*
 * Holds two bytes, Low then High, and moves them between the object and a byte array through
 * BigEndianCodec. ToBytes sizes a fresh buffer from serialLength and fills it with serialize.
 * FromBytes builds an empty instance and lets deserialize fill the fields in the same order. The
 * layout is a fixed two bytes, so serialize, deserialize and serialLength must change together if
 * a field is added.
 */
using System;
using System.Text;

public class BytePair2 : IRecordSerializer
{
    private byte low;
    private byte high;
    
    public byte Low{
        get{return low;}
        set{low = value;}
    }
    
    public byte High{
        get{return high;}
        set{high = value;}
    }
    
    public BytePair2()
    {
    }
    
    public BytePair2(byte low, byte high)
    {
        this.low = low;
        this.high = high;
    }
    

    /// <summary>
    /// Allocates exactly serialLength bytes, so the buffer has no slack past the last field.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    /// <summary>
    /// Writes Low at the given offset and High right after it. Each codec call returns the offset
    /// past what it wrote, and the last one is returned so a caller can chain further records.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Low);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, High);
        return _cgen_offset;
    }

    public static BytePair2 FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static BytePair2 FromBytes(byte[] data, int offset)
    {
        BytePair2 result = new BytePair2();
        result.deserialize(data,offset);
        return result;
    }
    /// <summary>
    /// Reads in the same order serialize writes, filling the backing fields directly through out
    /// parameters. The caller must supply at least two bytes from the offset.
    /// </summary>
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out low);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out high);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Always 2, one byte per field.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += 1;
        __len_accum += 1;
        return __len_accum;
    }
    
    /// <summary>
    /// Formats both bytes with a format string fetched from StringLookup, joined by looked-up text.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(22354);
        __str_accum += StringLookup.GetString(23326) + this.Low.ToString( StringLookup.GetString(23495) );
        __str_accum += StringLookup.GetString(23589);
        __str_accum += StringLookup.GetString(18186);
        __str_accum += StringLookup.GetString(23326) + this.High.ToString( StringLookup.GetString(23495) );
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
