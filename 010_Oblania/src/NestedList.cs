/*
 * Encodes a head MacAddress, a one-byte item count, and up to ten further MacAddress entries.
 * serialize, deserialize and serialLength each walk Head, then the count, then items 0 to
 * min(ItemCount, 10)-1. Their bounds must stay identical for the exact-size buffer from ToBytes to
 * fit. The default constructor creates the head and all ten items because deserialize reads into
 * existing instances.
 */
using System;
using System.Text;

public class NestedList : IRecordSerializer
{
    /// <summary>
    /// Upper bound on encoded items; the loops use the literal 10.
    /// </summary>
    public const uint MaxItems = 10u;
    private MacAddress head;
    private byte itemCount;
    private MacAddress[] items;
    
    public MacAddress Head{
        get{return head;}
        set{head = value;}
    }
    
    public byte ItemCount{
        get{return itemCount;}
        set{itemCount = value;}
    }
    
    public MacAddress[] Items{
        get{return items;}
        set{items = value;}
    }
    
    /// <summary>
    /// Every slot gets an object so ReadFrom never meets an empty entry when FromBytes builds the
    /// instance.
    /// </summary>
    public NestedList()
    {
        head = new MacAddress();
        items = new MacAddress[10];
        for( int i = 0; i < this.Items.Length; i++ )
        {
            this.Items[i] = new MacAddress();
        }
    }
    
    /// <summary>
    /// Stores the array as passed. It must hold at least min(itemCount, 10) usable entries for
    /// serialize and serialLength.
    /// </summary>
    public NestedList(MacAddress head, byte itemCount, MacAddress[] items)
    {
        this.head = head;
        this.itemCount = itemCount;
        this.items = items;
    }
    

    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    /// <summary>
    /// Head is written first through its own WriteTo, and the offset it returns decides where the
    /// count byte goes.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = Head.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ItemCount);
        for( int i0 = 0; i0 < ItemCount && i0 < 10; i0++ )
        {
            _cgen_offset = Items[i0].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static NestedList FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static NestedList FromBytes(byte[] data, int offset)
    {
        NestedList result = new NestedList();
        result.deserialize(data,offset);
        return result;
    }
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = Head.ReadFrom(_cgen_src, _cgen_offset);
        // The count byte is kept as read, so an ItemCount of 12 still reads only items 0 to 9.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out itemCount);
        for( int i0 = 0; i0 < ItemCount && i0 < 10; i0++ )
        {
            _cgen_offset = Items[i0].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    
    /// <summary>
    /// Sum of head size, one count byte and each encoded item's size. If each GetSize returned 6,
    /// ItemCount 2 would give 6 + 1 + 12 = 19.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += Head.GetSize();
        __len_accum += 1;
        for( int i0 = 0; i0 < ItemCount && i0 < 10; i0++ )
        {
            __len_accum += Items[i0].GetSize();
        }
        return __len_accum;
    }
    
    /// <summary>
    /// Lists items up to the smaller of ItemCount and the array's length. This bound follows the
    /// array, not the ten-item cap used in encoding.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(20068);
        __str_accum += this.Head.ToString();
        __str_accum += StringLookup.GetString(23589);
        __str_accum += StringLookup.GetString(18429);
        __str_accum += StringLookup.GetString(23326) + this.ItemCount.ToString( StringLookup.GetString(23495) );
        __str_accum += StringLookup.GetString(23589);
        __str_accum += StringLookup.GetString(18404);
        String __str_sep0 = StringLookup.GetString(23497);
        for( int i0 = 0; i0 < this.ItemCount && i0 < this.Items.Length; i0++ )
        {
            __str_accum += __str_sep0;
            __str_accum += this.Items[i0].ToString();
            __str_sep0 = StringLookup.GetString(23589);
        }
        __str_accum += StringLookup.GetString(23479);
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
