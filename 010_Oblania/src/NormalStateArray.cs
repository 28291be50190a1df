using System;
using System.Linq;

/// <summary>
/// Exactly four normal-state holders, encoded back to back with no count field.
/// </summary>
public class NormalStateArray : IRecordSerializer
{

    /// <summary>
    /// This is the element count that the loops run to.
    /// </summary>
    public const uint ItemCapacity = 4;
    private NormalStateHolder[] items;

    /// <summary>
    /// Gets or sets the Items.
    /// </summary>
    /// <value>
    /// The Items.
    /// </value>
    public NormalStateHolder[] Items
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
    /// Initializes a new instance of the NormalStateArray class.
    /// </summary>
    public NormalStateArray()
    {
        // Four holders are created so deserialize can fill them in place.
        items = new NormalStateHolder[ItemCapacity];
        for (int i = 0; i < Items.Length; ++i)
        {
            Items[i] = new NormalStateHolder();
        }
    }

    /// <summary>
    /// Initializes a new instance of the NormalStateArray class.
    /// </summary>
    public NormalStateArray(NormalStateHolder[] items)
    {
        // The array is stored without copying; it must hold four non-null holders, or serialize
        // throws.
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
        // All four holders are always written, because the count is fixed.
        for (int i = 0; i < ItemCapacity; ++i)
        {
            _cgen_offset = this.Items[i].serialize(_cgen_dest, _cgen_offset);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the NormalStateArray class.
    /// </summary>
    /// <returns>the deserialized NormalStateArray</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static NormalStateArray FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the NormalStateArray class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized NormalStateArray</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static NormalStateArray FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new NormalStateArray();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the NormalStateArray class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        for (int i = 0; i < ItemCapacity; ++i)
        {
            // Each holder is read in place, and the offset moves by that holder's encoded size.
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

        for (int i = 0; i < ItemCapacity; ++i)
        {
            // The sizes are added up per holder, because each one depends on its own state value.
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
        ret += StringLookup.GetString(19097);
        string _cgen_ct0;
        _cgen_ct0 = StringLookup.GetString(23497);
        int index;
        for (index = 0; index < ItemCapacity; index++)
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
