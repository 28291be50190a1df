using System;
using System.Linq;

/// <summary>
/// A single count byte followed by up to four channel records; only the first min(ItemCount, 4)
/// items are encoded.
/// </summary>
public class ItemList : IRecordSerializer
{

    /// <summary>
    /// This is the most items that can be encoded; the loops below use the literal 4 as their
    /// bound.
    /// </summary>
    public const uint ItemCapacity = 4;
    private byte itemCount;

    /// <summary>
    /// Gets or sets the ItemCount.
    /// </summary>
    /// <value>
    /// The ItemCount.
    /// </value>
    public byte ItemCount
    {
        get
        {
            return itemCount;
        }
        set
        {
            itemCount = value;
        }
    }
    private AioChannel[] items;

    /// <summary>
    /// Gets or sets the Items.
    /// </summary>
    /// <value>
    /// The Items.
    /// </value>
    public AioChannel[] Items
    {
        get
        {
            return items;
        }
        set
        {
            items = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the ItemList class.
    /// </summary>
    public ItemList()
    {
        // Four empty channels are created up front so deserialize can fill them in place.
        items = new AioChannel[4];
        for (int i = 0; i < Items.Length; ++i)
        {
            Items[i] = new AioChannel();
        }
    }

    /// <summary>
    /// Initializes a new instance of the ItemList class.
    /// </summary>
    public ItemList(byte itemCount, AioChannel[] items)
    {
        this.itemCount = itemCount;
        // The array is stored without copying; it must hold at least min(itemCount, 4) elements,
        // or serialize throws.
        this.items = items;
    }

    /// <summary>
    /// Serializes this class to a byte[]
    /// </summary>
    /// <returns>serialized Byte Array</returns>
    public byte[] ToBytes()
    {
        var data = new byte[serialLength()];
        serialize(data, 0);
        return data;
    }

    /// <summary>
    /// Serializes this class to the buffer _cgen_dest at offset _cgen_offset
    /// </summary>
    /// <param name="_cgen_dest">destination buffer</param>
    /// <param name="_cgen_offset">offset in the buffer</param>
    /// <returns>new offset</returns>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The count byte is written exactly as set, even when it is above 4.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ItemCount);
        // The loop stops at 4 whatever ItemCount says. For example, ItemCount 6 writes the count
        // byte 6 followed by four items.
        for (int i = 0; i < this.ItemCount && i < 4; ++i)
        {
            _cgen_offset = this.Items[i].serialize(_cgen_dest, _cgen_offset);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the ItemList class.
    /// </summary>
    /// <returns>the deserialized ItemList</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static ItemList FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the ItemList class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized ItemList</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static ItemList FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new ItemList();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the ItemList class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // After a read, ItemCount can be anything from 0 to 255, but at most four items are
        // consumed.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.itemCount);
        for (int i = 0; i < this.ItemCount && i < 4; ++i)
        {
            _cgen_offset = this.Items[i].deserialize(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }


    ///<summary>
    /// Calculates the serialized length of this Object, also if all of its members
    /// were filled with their maximum value.
    ///</summary>
    public int serialLength()
    {
        int length = 0;

        // One byte is counted for the count field.
        length++;

        // This loop must use the same bound as serialize, or ToBytes would allocate a buffer of
        // the wrong size.
        for (int i = 0; i < this.ItemCount && i < 4; ++i)
        {
            length += this.Items[i].serialLength();
        }

        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(18975);
        ret = ret + StringLookup.GetString(23326) + ItemCount.ToString(StringLookup.GetString(23495));

        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(18945);
        string _cgen_ct0;
        _cgen_ct0 = StringLookup.GetString(23497);
        int index;
        for (index = 0; index < this.ItemCount && index < 4; index++)
        {
            ret += _cgen_ct0;
            ret += this.Items[index].ToString();

            _cgen_ct0 = StringLookup.GetString(23589);
        }
        ret += StringLookup.GetString(23479);
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
