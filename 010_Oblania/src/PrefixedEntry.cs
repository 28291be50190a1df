using System;
using System.Linq;

/// <summary>
/// One prefix byte followed by a channel-info body.
/// </summary>
public class PrefixedEntry : IRecordSerializer
{
    private byte prefix;


    /// <summary>
    /// Gets or sets the Prefix.
    /// </summary>
    /// <value>
    /// The Prefix.
    /// </value>
    public byte Prefix
    {
        get
        {
            return prefix;
        }
        set
        {
            prefix = value;
        }
    }
    private AioChannelInfo body;


    /// <summary>
    /// Gets or sets the Body.
    /// </summary>
    /// <value>
    /// The Body.
    /// </value>
    public AioChannelInfo Body
    {
        get
        {
            return body;
        }
        set
        {
            body = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the PrefixedEntry class.
    /// </summary>
    public PrefixedEntry()
    {
        // The body is created up front so deserialize can fill it in place.
        body = new AioChannelInfo();
    }

    /// <summary>
    /// Initializes a new instance of the PrefixedEntry class.
    /// </summary>
    public PrefixedEntry(byte prefix, AioChannelInfo body)
    {
        this.prefix = prefix;
        // The body is stored as given; a null body makes serialize and serialLength throw.
        this.body = body;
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
        // The prefix comes first on the wire, so the body starts one byte after the offset passed
        // in.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Prefix);

        _cgen_offset = this.Body.serialize(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the PrefixedEntry class.
    /// </summary>
    /// <returns>the deserialized PrefixedEntry</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static PrefixedEntry FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the PrefixedEntry class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized PrefixedEntry</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static PrefixedEntry FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new PrefixedEntry();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the PrefixedEntry class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.prefix);

        // The body is read in place into the existing instance.
        _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }


    ///<summary>
    /// Calculates the serialized length of this Object, also if all of its members
    /// were filled with their maximum value.
    ///</summary>
    public int serialLength()
    {
        int length = 0;

        // One byte is counted for Prefix; the body then adds its own length.
        length++;
        length += this.Body.serialLength();
        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(19199);
        ret = ret + StringLookup.GetString(23326) + Prefix.ToString(StringLookup.GetString(23495));

        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(19169);
        ret += this.Body.ToString();

        ret += StringLookup.GetString(24020);
        return ret;
    }
}
