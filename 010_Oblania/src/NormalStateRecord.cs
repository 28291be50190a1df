using System;
using System.Linq;

/// <summary>
/// One code byte followed by an encoded normal-state value.
/// </summary>
public class NormalStateRecord : IRecordSerializer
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
    /// Initializes a new instance of the NormalStateRecord class.
    /// </summary>
    public NormalStateRecord()
    {
    }

    /// <summary>
    /// Initializes a new instance of the NormalStateRecord class.
    /// </summary>
    public NormalStateRecord(byte code, EnumCodec.CcOutputNormalState state)
    {
        this.code = code;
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
        // The code byte comes first; the state follows straight after it.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Code);

        _cgen_offset = EnumCodec.WriteCcOutputNormalState(_cgen_dest, _cgen_offset, this.State);

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the NormalStateRecord class.
    /// </summary>
    /// <returns>the deserialized NormalStateRecord</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static NormalStateRecord FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the NormalStateRecord class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized NormalStateRecord</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static NormalStateRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new NormalStateRecord();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the NormalStateRecord class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.code);

        // The state is read through EnumCodec, which returns the offset advanced by however many
        // bytes the state takes.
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

        // One byte is counted for Code; the size of the state comes from EnumCodec and depends on
        // its value.
        length++;
        length += EnumCodec.GetCcOutputNormalStateSize(this.State);
        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(19108);
        ret = ret + StringLookup.GetString(23326) + Code.ToString(StringLookup.GetString(23495));

        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(19113);
        // The state is appended using the enum's own ToString text.
        ret += this.State;
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
