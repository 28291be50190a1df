using System;
using System.Linq;
using System.Text;

/// <summary>
/// A record that holds a single byte. It always serializes to exactly one byte.
/// </summary>
public class ByteMessage : IRecordSerializer
{

    /// <summary>
    /// Data field of ByteMessage
    /// </summary>
    private byte value;

    /// <summary>
    /// Public accessor for data field of ByteMessage
    /// </summary>
    public byte Value
    {
        get { return this.value;}
        set { this.value = value;}
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public ByteMessage()
    {
    }

    /// <summary>
    /// Constructor with base members
    /// </summary>
    public ByteMessage(System.Byte value)
    {
        // The byte is written to the wire as given, with no range check.
        this.value = value;
    }

    /// <summary>
    /// Serialize this object into byte array using C-style serialization
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _cgen_buffer = new byte[this.serialLength()];
        this.serialize(_cgen_buffer, 0);
        return (_cgen_buffer);
    }

    /// <summary>
    /// Serialize ByteMessage into byte array at offset
    /// </summary>
    public int  serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        /// Serialize Value
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Value);

        // The offset comes back advanced by one, so records can be chained into a larger buffer.
        return (_cgen_offset);
    }

    /// <summary>
    /// Create and initialize ByteMessage from byte array
    /// </summary>
    public static ByteMessage FromBytes(byte[] data)
    {
        return (global::ByteMessage.FromBytesAt(data, 0));
    }

    /// <summary>
    /// Create and initialize ByteMessage from byte array at offset
    /// </summary>
    public static ByteMessage FromBytesAt(byte[] data, int offset)
    {
        global::ByteMessage result = new global::ByteMessage();
        // The default constructor has already set Value to 0, and that value is then overwritten
        // from data at offset.
        result.deserialize(data, offset);
        return result;
    }

    /// <summary>
    /// Deserialize ByteMessage from byte array at _cgen_offset
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {

        /// Deserialize Value
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.value);


        return (_cgen_offset);
    }

    /// <summary>
    /// Retrieve serialized length of ByteMessage
    /// </summary>
    public int serialLength()
    {
        // This is a fixed size of 1 that must stay in step with the single WriteByte in serialize.
        int _cgen_size_ = 0;
        /// serialize Value
        _cgen_size_ = _cgen_size_ + 1;

        return _cgen_size_;
    }

    /// <summary>
    /// Convert ByteMessage to string format
    /// </summary>
    public override string ToString()
    {

        string str = StringLookup.GetString(23614);
        /// Generate Value
        str += StringLookup.GetString(22354);
        str = str + StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23495));
        str += StringLookup.GetString(24020);
        return str;
    }
}
