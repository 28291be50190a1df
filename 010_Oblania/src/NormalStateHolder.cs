using System;
using System.Linq;

/// <summary>
/// A record holding only an encoded normal-state value.
/// </summary>
public class NormalStateHolder : IRecordSerializer
{
    private EnumCodec.CcOutputNormalState state;


    /// <summary>
    /// Gets or sets the State.
    /// </summary>
    /// <value>
    /// The State.
    /// </value>
    public EnumCodec.CcOutputNormalState State
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the NormalStateHolder class.
    /// </summary>
    public NormalStateHolder()
    {
    }

    /// <summary>
    /// Initializes a new instance of the NormalStateHolder class.
    /// </summary>
    public NormalStateHolder(EnumCodec.CcOutputNormalState state)
    {
        this.state = state;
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

        // EnumCodec sets both the bytes written and how far the offset advances.
        _cgen_offset = EnumCodec.WriteCcOutputNormalState(_cgen_dest, _cgen_offset, this.State);

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the NormalStateHolder class.
    /// </summary>
    /// <returns>the deserialized NormalStateHolder</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static NormalStateHolder FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the NormalStateHolder class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized NormalStateHolder</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static NormalStateHolder FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new NormalStateHolder();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the NormalStateHolder class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {

        // The state is read into the field directly through an out parameter.
        _cgen_offset = EnumCodec.ReadCcOutputNormalState(_cgen_src, _cgen_offset, out this.state);



        return _cgen_offset;
    }


    ///<summary>
    /// Calculates the serialized length of this Object, also if all of its members
    /// were filled with their maximum value.
    ///</summary>
    public int serialLength()
    {
        int length = 0;

        // The size is taken from EnumCodec for the current value, so it follows that value rather
        // than being a fixed number.
        length += EnumCodec.GetCcOutputNormalStateSize(this.State);
        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(19113);
        ret += this.State;
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
