/*
 * Carries one unsigned 32-bit count and converts it to and from a four-byte field via
 * BigEndianCodec's UInt32 helpers. ToBytes and FromBytes are the whole-buffer entry points.
 * serialize and deserialize work at an offset and return the next one, so the value can sit inside
 * a larger message.
 */
using System;
using System.Text;

public class CounterValue : IRecordSerializer
{
    private uint count;
    
    public uint Count{
        get{return count;}
        set{count = value;}
    }
    
    public CounterValue()
    {
    }
    
    public CounterValue(uint count)
    {
        this.count = count;
    }
    

    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    /// <summary>
    /// Writes the count at the offset and returns the position after it, four bytes on per
    /// serialLength.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Count);
        return _cgen_offset;
    }

    public static CounterValue FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static CounterValue FromBytes(byte[] data, int offset)
    {
        CounterValue result = new CounterValue();
        result.deserialize(data,offset);
        return result;
    }
    /// <summary>
    /// Needs four readable bytes from the offset, and the value lands directly in the count field.
    /// </summary>
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out count);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Fixed at 4 whatever Count holds.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += 4;
        return __len_accum;
    }
    
    /// <summary>
    /// Formats Count with a format string fetched from StringLookup.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(18079);
        __str_accum += StringLookup.GetString(23326) + this.Count.ToString( StringLookup.GetString(23549) );
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
