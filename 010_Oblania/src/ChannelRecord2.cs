/*
 * Serializes two UInt16 header values, Identifier and Version, followed by one nested
 * CompositeRecord. serialize, deserialize and serialLength walk the fields in the same order.
 * ToBytes relies on serialLength matching what serialize writes, since it allocates exactly that
 * many bytes. The nested record is read into the existing Channel object, so the default
 * constructor creates one before FromBytes calls deserialize.
 */
using System;
using System.Text;

public class ChannelRecord2 : IRecordSerializer
{
    private ushort identifier;
    private ushort version;
    private CompositeRecord channel;
    
    public ushort Identifier{
        get{return identifier;}
        set{identifier = value;}
    }
    
    public ushort Version{
        get{return version;}
        set{version = value;}
    }
    
    public CompositeRecord Channel{
        get{return channel;}
        set{channel = value;}
    }
    
    /// <summary>
    /// Creates the nested record up front, because deserialize calls ReadFrom on it rather than
    /// allocating one.
    /// </summary>
    public ChannelRecord2()
    {
        channel = new CompositeRecord();
    }
    
    /// <summary>
    /// The given channel is kept by reference, so later changes to it show up in what this record
    /// serializes.
    /// </summary>
    public ChannelRecord2(ushort identifier, ushort version, CompositeRecord channel)
    {
        this.identifier = identifier;
        this.version = version;
        this.channel = channel;
    }
    

    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    /// <summary>
    /// The layout is Identifier (2 bytes), then Version (2 bytes), then whatever Channel.WriteTo
    /// emits starting four bytes past the offset.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Identifier);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Version);
        _cgen_offset = Channel.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ChannelRecord2 FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static ChannelRecord2 FromBytes(byte[] data, int offset)
    {
        ChannelRecord2 result = new ChannelRecord2();
        result.deserialize(data,offset);
        return result;
    }
    /// <summary>
    /// Channel.ReadFrom gets the offset after the four header bytes and returns where the nested
    /// record ends, which is handed back to the caller.
    /// </summary>
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out identifier);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out version);
        _cgen_offset = Channel.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Four header bytes plus the channel's computed length; a 10-byte channel gives 14.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += 2;
        __len_accum += 2;
        __len_accum += Channel.ComputeLength();
        return __len_accum;
    }
    
    /// <summary>
    /// The channel text comes from CompositeRecord.ToString and is appended without a format
    /// string, unlike the two header fields.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(21944);
        __str_accum += StringLookup.GetString(23326) + this.Identifier.ToString( StringLookup.GetString(23325) );
        __str_accum += StringLookup.GetString(23589);
        __str_accum += StringLookup.GetString(18247);
        __str_accum += StringLookup.GetString(23326) + this.Version.ToString( StringLookup.GetString(23325) );
        __str_accum += StringLookup.GetString(23589);
        __str_accum += StringLookup.GetString(18212);
        __str_accum += Channel.ToString();
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
