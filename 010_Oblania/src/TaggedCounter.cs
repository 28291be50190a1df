using System;
using System.Linq;

/// <summary>
/// One code byte followed by a big-endian 32-bit counter, 5 bytes in all.
/// </summary>
public class TaggedCounter : IRecordSerializer
{
    private byte code;


    /// <summary>
    /// Gets or sets the Code.
    /// </summary>
    /// <value>
    /// The Code.
    /// </value>
    public byte Code
    {
        get
        {
            return code;
        }
        set
        {
            code = value;
        }
    }
    /// <summary>
    /// The field is named value, so the property setter must write this.value to tell the field
    /// apart from the setter's value keyword.
    /// </summary>
    private uint value;


    /// <summary>
    /// Gets or sets the Value.
    /// </summary>
    /// <value>
    /// The Value.
    /// </value>
    public uint Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the TaggedCounter class.
    /// </summary>
    public TaggedCounter()
    {
    }

    /// <summary>
    /// Initializes a new instance of the TaggedCounter class.
    /// </summary>
    public TaggedCounter(byte code, uint value)
    {
        this.code = code;
        this.value = value;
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
        // The code byte comes first; the counter starts one byte later.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Code);

        // The counter is written big-endian; for example, 0x01020304 is written as the bytes 01 02
        // 03 04.
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Value);

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the TaggedCounter class.
    /// </summary>
    /// <returns>the deserialized TaggedCounter</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static TaggedCounter FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the TaggedCounter class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized TaggedCounter</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static TaggedCounter FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new TaggedCounter();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the TaggedCounter class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.code);

        // The read order must mirror serialize: the code byte, then 4 bytes of counter.
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.value);



        return _cgen_offset;
    }


    ///<summary>
    /// Calculates the serialized length of this Object, also if all of its members
    /// were filled with their maximum value.
    ///</summary>
    public int serialLength()
    {
        int length = 0;

        // 1 byte for Code plus 4 for Value gives a fixed size of 5.
        length++;
        length += 4;
        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(22406);
        ret = ret + StringLookup.GetString(23326) + Code.ToString(StringLookup.GetString(23495));

        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(19314);
        ret = ret + StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));

        ret += StringLookup.GetString(24020);
        return ret;
    }
}
