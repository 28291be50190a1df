/*
 * Encodes a UInt16 length followed by that many raw bytes, capped at 32. serialize and deserialize
 * loop over min(Length, 32) bytes one at a time through BigEndianCodec. serialLength computes the
 * same figure with Math.Min, so ToBytes allocates exactly what is written. The default constructor
 * allocates a 32-byte Data array because deserialize stores into it in place.
 */
using System;
using System.Text;

public class Payload : IRecordSerializer
{
    /// <summary>
    /// Cap on data bytes; the loops repeat it as the literal 32, while serialLength uses this
    /// constant.
    /// </summary>
    public const uint MaxLength = 32u;
    private ushort length;
    private byte[] data;
    
    public ushort Length{
        get{return length;}
        set{length = value;}
    }
    
    public byte[] Data{
        get{return data;}
        set{data = value;}
    }
    
    public Payload()
    {
        data = new byte[32];
    }
    
    /// <summary>
    /// Keeps the caller's array by reference. serialize reads Data up to index min(length, 32)-1,
    /// so the array must be at least that long.
    /// </summary>
    public Payload(ushort length, byte[] data)
    {
        this.length = length;
        this.data = data;
    }
    

    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Length);
        // Length is written as given even when over 32, so the header can state more bytes than
        // follow.
        for( int i0 = 0; i0 < Length && i0 < 32; i0++ )
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i0]);
        }
        return _cgen_offset;
    }

    public static Payload FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static Payload FromBytes(byte[] data, int offset)
    {
        Payload result = new Payload();
        result.deserialize(data,offset);
        return result;
    }
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        // Bytes are read directly into the existing data array from index 0; entries past the read
        // count keep their old values.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out length);
        for( int i0 = 0; i0 < Length && i0 < 32; i0++ )
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i0]);
        }
        return _cgen_offset;
    }
    
    /// <summary>
    /// Length 40 gives 2 + min(40, 32) = 34, and Length 0 gives just the 2-byte header.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += 2;
        __len_accum += (int)Math.Min( Length, MaxLength );
        return __len_accum;
    }
    
    /// <summary>
    /// Bytes are listed up to the smaller of Length and the array's size, each with a looked-up
    /// format string.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(22143);
        __str_accum += StringLookup.GetString(23326) + this.Length.ToString( StringLookup.GetString(23325) );
        __str_accum += StringLookup.GetString(23589);
        __str_accum += StringLookup.GetString(18195);
        String __str_sep0 = StringLookup.GetString(23497);
        for( int i0 = 0; i0 < this.Length && i0 < this.Data.Length; i0++ )
        {
            __str_accum += __str_sep0;
            __str_accum += StringLookup.GetString(23326) + this.Data[i0].ToString( StringLookup.GetString(23495) );
            __str_sep0 = StringLookup.GetString(23589);
        }
        __str_accum += StringLookup.GetString(23479);
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
