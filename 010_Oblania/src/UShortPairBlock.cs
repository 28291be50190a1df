using System;
using System.Linq;

/// <summary>
/// Two fixed arrays of four 16-bit words each, written back to back in big-endian order; the
/// encoded size is always 16 bytes.
/// </summary>
public class UShortPairBlock : IRecordSerializer
{

    /// <summary>
    /// Element count of Primary; the loops below hard-code the same 4 rather than reading this
    /// constant.
    /// </summary>
    public const uint PrimaryLength = 4;

    public ushort[] Primary
    {
        get;
        set;
    }
    /// <summary>
    /// Element count of Secondary; it must stay equal to the loop bound used for Secondary below.
    /// </summary>
    public const uint SecondaryLength = 4;

    public ushort[] Secondary
    {
        get;
        set;
    }

    /// <summary>
    /// Initializes a new instance of the UShortPairBlock class.
    /// </summary>
    public UShortPairBlock()
    {
        // Arrays are allocated here so that deserialize can read into them through out parameters.
        Primary = new ushort[4];
        Secondary = new ushort[4];
    }

    /// <summary>
    /// Initializes a new instance of the UShortPairBlock class.
    /// </summary>
    public UShortPairBlock(ushort[] primary, ushort[] secondary)
    {
        // Arrays are stored as given, without copying; each must hold at least four elements, or
        // serialize throws.
        this.Primary = primary;
        this.Secondary = secondary;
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
        // Primary goes first and Secondary follows, so the order of these two loops fixes the wire
        // layout.
        for (int i = 0; i < 4; ++i)
        {
            // Each call writes 2 bytes and returns the advanced offset, so the four calls move the
            // offset by 8.
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Primary[i]);
        }
        for (int i2 = 0; i2 < 4; ++i2)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Secondary[i2]);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the UShortPairBlock class.
    /// </summary>
    /// <returns>the deserialized UShortPairBlock</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static UShortPairBlock FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the UShortPairBlock class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized UShortPairBlock</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static UShortPairBlock FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new UShortPairBlock();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the UShortPairBlock class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The read order must mirror serialize: the four Primary words first, then the four
        // Secondary words.
        for (int i = 0; i < 4; ++i)
        {
            // The words are read in place into the existing arrays, so those arrays must already
            // hold four elements.
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.Primary[i]);
        }
        for (int i2 = 0; i2 < 4; ++i2)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.Secondary[i2]);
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

        // Four words of 2 bytes each give 8 bytes for Primary; the next line adds another 8 for
        // Secondary.
        length += 8;
        length += 8;

        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(19050);
        string _cgen_ct0;
        _cgen_ct0 = StringLookup.GetString(23497);
        int index;
        // The separator starts as one string and switches to another after the first element, so
        // only later elements get the second separator.
        for (index = 0; index < 4; index++)
        {
            ret += _cgen_ct0;
            ret = ret + StringLookup.GetString(23326) + Primary[index].ToString(StringLookup.GetString(23325));
            _cgen_ct0 = StringLookup.GetString(23589);
        }
        ret += StringLookup.GetString(23479);
        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(19032);
        string _cgen_ct1;
        _cgen_ct1 = StringLookup.GetString(23497);
        for (int index2 = 0; index2 < 4; ++index2)
        {
            ret += _cgen_ct1;
            ret = ret + StringLookup.GetString(23326) + Secondary[index2].ToString(StringLookup.GetString(23325));
            _cgen_ct1 = StringLookup.GetString(23589);
        }
        ret += StringLookup.GetString(23479);
        ret += StringLookup.GetString(24020);
        return ret;
    }
}
