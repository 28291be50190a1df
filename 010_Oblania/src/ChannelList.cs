/*
 * Encodes a count followed by up to four CompositeRecord entries. serialize writes ChannelCount as
 * a UInt16 and then that many channels, capped at four. deserialize reads in the same order and
 * serialLength sums the same capped range, so the three loops must keep the same bound. The
 * default constructor fills all four slots because deserialize reads into existing entries instead
 * of creating them.
 */
using System;
using System.Text;

public class ChannelList : IRecordSerializer
{
    /// <summary>
    /// Upper bound on entries; the loops below repeat it as the literal 4.
    /// </summary>
    public const uint MaxChannels = 4u;
    private ushort channelCount;
    private CompositeRecord[] channels;
    
    public ushort ChannelCount{
        get{return channelCount;}
        set{channelCount = value;}
    }
    
    public CompositeRecord[] Channels{
        get{return channels;}
        set{channels = value;}
    }
    
    /// <summary>
    /// Pre-fills every slot so ReadFrom has an object to read into when FromBytes uses this
    /// constructor.
    /// </summary>
    public ChannelList()
    {
        channels = new CompositeRecord[4];
        for( int i = 0; i < this.Channels.Length; i++ )
        {
            this.Channels[i] = new CompositeRecord();
        }
    }
    
    /// <summary>
    /// Keeps the caller's array as is. serialize and serialLength index it up to min(channelCount,
    /// 4), so it needs at least that many non-null entries.
    /// </summary>
    public ChannelList(ushort channelCount, CompositeRecord[] channels)
    {
        this.channelCount = channelCount;
        this.channels = channels;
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
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ChannelCount);
        // With ChannelCount 6 the loop stops after index 3: the header still says 6, but only four
        // channels follow.
        for( int i0 = 0; i0 < ChannelCount && i0 < 4; i0++ )
        {
            _cgen_offset = Channels[i0].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static ChannelList FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static ChannelList FromBytes(byte[] data, int offset)
    {
        ChannelList result = new ChannelList();
        result.deserialize(data,offset);
        return result;
    }
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        // The raw count is kept even when above four, but only the first four channels are read.
        // Their data replaces the contents of the existing records.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out channelCount);
        for( int i0 = 0; i0 < ChannelCount && i0 < 4; i0++ )
        {
            _cgen_offset = Channels[i0].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    
    /// <summary>
    /// Two bytes for the count plus each written channel's own length. With ChannelCount 2 and
    /// channels of 5 and 7 bytes, the result is 14.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += 2;
        for( int i0 = 0; i0 < ChannelCount && i0 < 4; i0++ )
        {
            __len_accum += Channels[i0].ComputeLength();
        }
        return __len_accum;
    }
    
    /// <summary>
    /// Lists channels up to the smaller of ChannelCount and the array length, switching the
    /// separator after the first item.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(22282);
        __str_accum += StringLookup.GetString(23326) + this.ChannelCount.ToString( StringLookup.GetString(23325) );
        __str_accum += StringLookup.GetString(23589);
        __str_accum += StringLookup.GetString(18221);
        String __str_sep0 = StringLookup.GetString(23497);
        for( int i0 = 0; i0 < this.ChannelCount && i0 < this.Channels.Length; i0++ )
        {
            __str_accum += __str_sep0;
            __str_accum += this.Channels[i0].ToString();
            __str_sep0 = StringLookup.GetString(23589);
        }
        __str_accum += StringLookup.GetString(23479);
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
