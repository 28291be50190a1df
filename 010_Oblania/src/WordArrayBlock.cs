using System;
using System.Linq;

/// <summary>
/// A fixed array of four 16-bit words in big-endian order, taking 8 bytes.
/// </summary>
public class WordArrayBlock : IRecordSerializer
{

    /// <summary>
    /// This is the element count; the loops hard-code the same 4.
    /// </summary>
    public const uint WordsLength = 4;

    public ushort[] Words
    {
        get;
        set;
    }

    /// <summary>
    /// Initializes a new instance of the WordArrayBlock class.
    /// </summary>
    public WordArrayBlock()
    {
        // The array is allocated here because deserialize reads into it through out parameters.
        Words = new ushort[4];
    }

    /// <summary>
    /// Initializes a new instance of the WordArrayBlock class.
    /// </summary>
    public WordArrayBlock(ushort[] words)
    {
        // The array is stored without copying; it must hold at least four elements.
        this.Words = words;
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
        for (int i = 0; i < 4; ++i)
        {
            // Each word takes 2 bytes, so the offset moves by 8 in all.
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Words[i]);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the WordArrayBlock class.
    /// </summary>
    /// <returns>the deserialized WordArrayBlock</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static WordArrayBlock FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the WordArrayBlock class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized WordArrayBlock</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static WordArrayBlock FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new WordArrayBlock();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the WordArrayBlock class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        for (int i = 0; i < 4; ++i)
        {
            // The words are read in place, so Words must already hold four elements.
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.Words[i]);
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

        // Four words of 2 bytes each give 8 bytes.
        length += 8;

        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(19125);
        string _cgen_ct0;
        _cgen_ct0 = StringLookup.GetString(23497);
        for (int index = 0; index < 4; ++index)
        {
            ret += _cgen_ct0;
            ret = ret + StringLookup.GetString(23326) + Words[index].ToString(StringLookup.GetString(23325));
            _cgen_ct0 = StringLookup.GetString(23589);
        }
        ret += StringLookup.GetString(23479);
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
