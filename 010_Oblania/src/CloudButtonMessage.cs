using System;
using System.Linq;
using System.Text;

/// <summary>
/// The layout is a 16-byte Token, then a 2-byte big-endian Sequence, then the Extension. The fixed
/// part is 18 bytes plus the size of Extension.
/// </summary>
public class CloudButtonMessage : IRecordSerializer, SerializableBase
{

    /// <summary>
    /// Const for array size of Token
    /// </summary>
    public const uint TokenLength = 16;

    /// <summary>
    /// Data field of CloudButtonMessage
    /// </summary>
    private byte[] token;

    /// <summary>
    /// Public accessor for data field of CloudButtonMessage
    /// </summary>
    public byte[] Token
    {
        get { return this.token;}
        set { this.token = value;}
    }

    /// <summary>
    /// Data field of CloudButtonMessage
    /// </summary>
    private ushort sequence;

    /// <summary>
    /// Public accessor for data field of CloudButtonMessage
    /// </summary>
    public ushort Sequence
    {
        get { return this.sequence;}
        set { this.sequence = value;}
    }

    /// <summary>
    /// Data field of CloudButtonMessage
    /// </summary>
    private MasterSetting extension;

    /// <summary>
    /// Public accessor for data field of CloudButtonMessage
    /// </summary>
    public MasterSetting Extension
    {
        get { return this.extension;}
        set { this.extension = value;}
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public CloudButtonMessage()
    {
        // A 16-byte array is needed because both serialize and deserialize index elements 0 to 15
        // without checking the length.
        this.token = new byte[16];
        this.extension = new MasterSetting();
    }

    /// <summary>
    /// Constructor with base members
    /// </summary>
    public CloudButtonMessage(byte[] token, System.UInt16 sequence, MasterSetting extension)
    {
        // The token is stored without a length check. An array shorter than 16 makes serialize
        // throw, and bytes past index 15 are ignored.
        this.token = token;
        this.sequence = sequence;
        this.extension = extension;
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
    /// Serialize CloudButtonMessage into byte array at offset
    /// </summary>
    public int  serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        int  _cgen_i_;
        /// Serialize Token
        for (_cgen_i_ = 0; _cgen_i_ < 16; _cgen_i_++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Token[_cgen_i_]);
        }


        /// Serialize Sequence
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Sequence);

        /// Serialize Extension
        _cgen_offset = this.Extension.SerializeTo(_cgen_dest, _cgen_offset);

        return (_cgen_offset);
    }

    /// <summary>
    /// Create and initialize CloudButtonMessage from byte array
    /// </summary>
    public static CloudButtonMessage FromBytes(byte[] data)
    {
        return (global::CloudButtonMessage.FromBytesAt(data, 0));
    }

    /// <summary>
    /// Create and initialize CloudButtonMessage from byte array at offset
    /// </summary>
    public static CloudButtonMessage FromBytesAt(byte[] data, int offset)
    {
        global::CloudButtonMessage result = new global::CloudButtonMessage();
        result.deserialize(data, offset);
        return result;
    }

    /// <summary>
    /// Deserialize CloudButtonMessage from byte array at _cgen_offset
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        int  _cgen_i_;
        /// Deserialize Token
        for (_cgen_i_ = 0; _cgen_i_ < 16; _cgen_i_++)
        {
            // The token array is filled in place, so it must already hold at least 16 bytes, as
            // the default constructor guarantees.
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.token[_cgen_i_]);
        }


        /// Deserialize Sequence
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.sequence);


        /// Deserialize Extension
        _cgen_offset = this.Extension.ReadFrom(_cgen_src, _cgen_offset);


        return (_cgen_offset);
    }

    /// <summary>
    /// Retrieve serialized length of CloudButtonMessage
    /// </summary>
    public int serialLength()
    {
        int _cgen_size_ = 0;
        /// serialize Token
        _cgen_size_ = _cgen_size_ + 16;

        /// serialize Sequence
        _cgen_size_ = _cgen_size_ + 2;

        /// serialize Extension
        _cgen_size_ = _cgen_size_ + this.Extension.GetSerializedSize();

        return _cgen_size_;
    }

    /// <summary>
    /// Convert CloudButtonMessage to string format
    /// </summary>
    public override string ToString()
    {

        string str = StringLookup.GetString(23614);
        /// Generate Token
        str += StringLookup.GetString(31833);
        int  _cgen_i_;
        string _cgen_sep_ = StringLookup.GetString(23497);
        for (_cgen_i_ = 0; _cgen_i_ < 16; _cgen_i_++)
        {
            str += _cgen_sep_;
            str = str + StringLookup.GetString(23326) + this.Token[_cgen_i_].ToString(StringLookup.GetString(23495));
            // The first token byte gets the initial separator, and every later byte is preceded by
            // the other one.
            _cgen_sep_ = StringLookup.GetString(23589);
        }
        str += StringLookup.GetString(23479);
        /// Generate Sequence
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(31808);
        str = str + StringLookup.GetString(23326) + this.Sequence.ToString(StringLookup.GetString(23325));
        str += StringLookup.GetString(23589);


        /// Generate Extension
        str += StringLookup.GetString(19993);
        str += this.Extension.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
