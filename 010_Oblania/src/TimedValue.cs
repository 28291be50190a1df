/*
 * Pairs a one-byte Level with a 32-bit Timestamp and encodes them as a fixed five-byte record
 * through BigEndianCodec. serialize writes Level then Timestamp, deserialize reads them in that
 * order, and serialLength adds their sizes. Changing one field's width therefore means updating
 * all three. ToBytes and FromBytes wrap these for a whole buffer starting at offset zero.
 */
using System;
using System.Text;

public class TimedValue : IRecordSerializer
{
    private byte level;
    private uint timestamp;
    
    public byte Level{
        get{return level;}
        set{level = value;}
    }
    
    public uint Timestamp{
        get{return timestamp;}
        set{timestamp = value;}
    }
    
    public TimedValue()
    {
    }
    
    public TimedValue(byte level, uint timestamp)
    {
        this.level = level;
        this.timestamp = timestamp;
    }
    

    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    /// <summary>
    /// Level takes the byte at the offset and Timestamp the four bytes after it. With offset 3 the
    /// timestamp starts at 4 and the returned offset is 8.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Level);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Timestamp);
        return _cgen_offset;
    }

    public static TimedValue FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static TimedValue FromBytes(byte[] data, int offset)
    {
        TimedValue result = new TimedValue();
        result.deserialize(data,offset);
        return result;
    }
    /// <summary>
    /// Needs five readable bytes from the offset; both fields are filled in place.
    /// </summary>
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out level);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out timestamp);
        return _cgen_offset;
    }
    
    /// <summary>
    /// 1 byte for Level plus 4 for Timestamp, so always 5.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += 1;
        __len_accum += 4;
        return __len_accum;
    }
    
    /// <summary>
    /// Level and Timestamp each get their own looked-up format string.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(22406);
        __str_accum += StringLookup.GetString(23326) + this.Level.ToString( StringLookup.GetString(23495) );
        __str_accum += StringLookup.GetString(23589);
        __str_accum += StringLookup.GetString(20151);
        __str_accum += StringLookup.GetString(23326) + this.Timestamp.ToString( StringLookup.GetString(23549) );
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
