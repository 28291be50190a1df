using System;
using System.Linq;

/// <summary>
/// A wrapper that adds no bytes of its own; its encoding is exactly that of the four-holder array.
/// </summary>
public class NormalStateArrayWrapper : IRecordSerializer
{
    private NormalStateArray items;

    /// <summary>
    /// Gets or sets the Items.
    /// </summary>
    /// <value>
    /// The Items.
    /// </value>
    public NormalStateArray Items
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
    /// Initializes a new instance of the NormalStateArrayWrapper class.
    /// </summary>
    public NormalStateArrayWrapper()
    {
        // A default array of four holders is created so FromBytesAt can deserialize into it.
        items = new NormalStateArray();
    }

    /// <summary>
    /// Initializes a new instance of the NormalStateArrayWrapper class.
    /// </summary>
    public NormalStateArrayWrapper(NormalStateArray items)
    {
        // The array is stored as given, without copying; it is shared with the caller.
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
        // Everything written here is delegated to the array, so the wrapper's size equals the
        // array's size.
        _cgen_offset = this.Items.serialize(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the NormalStateArrayWrapper class.
    /// </summary>
    /// <returns>the deserialized NormalStateArrayWrapper</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static NormalStateArrayWrapper FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the NormalStateArrayWrapper class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized NormalStateArrayWrapper</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static NormalStateArrayWrapper FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new NormalStateArrayWrapper();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the NormalStateArrayWrapper class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The array is read in place into the existing instance.
        _cgen_offset = this.Items.deserialize(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }


    ///<summary>
    /// Calculates the serialized length of this Object, also if all of its members
    /// were filled with their maximum value.
    ///</summary>
    public int serialLength()
    {
        int length = 0;

        // No extra bytes are added for the wrapper itself.
        length += this.Items.serialLength();
        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(18873);
        ret += this.Items.ToString();

        ret += StringLookup.GetString(24020);
        return ret;
    }
}
