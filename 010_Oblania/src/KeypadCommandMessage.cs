using System;
using System.Linq;
using System.Text;

/// <summary>
/// Wraps a single KeypadCommandEntry. The bytes of this message are exactly the entry's own bytes,
/// with no prefix added.
/// </summary>
public class KeypadCommandMessage : IRecordSerializer
{

    /// <summary>
    /// Data field of KeypadCommandMessage
    /// </summary>
    private KeypadCommandEntry command;

    /// <summary>
    /// Public accessor for data field of KeypadCommandMessage
    /// </summary>
    public KeypadCommandEntry Command
    {
        get { return this.command;}
        set { this.command = value;}
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public KeypadCommandMessage()
    {
        // The entry is created up front because deserialize reads into the existing Command rather
        // than replacing it.
        this.command = new KeypadCommandEntry();
    }

    /// <summary>
    /// Constructor with base members
    /// </summary>
    public KeypadCommandMessage(KeypadCommandEntry command)
    {
        // The entry is held by reference and not copied. Changes made to it afterwards will show
        // up in later serialization.
        this.command = command;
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
    /// Serialize KeypadCommandMessage into byte array at offset
    /// </summary>
    public int  serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        /// Serialize Command
        _cgen_offset = this.Command.SerializeTo(_cgen_dest, _cgen_offset);

        // The returned offset is whatever KeypadCommandEntry.SerializeTo reports. The size of this
        // message depends entirely on that type.
        return (_cgen_offset);
    }

    /// <summary>
    /// Create and initialize KeypadCommandMessage from byte array
    /// </summary>
    public static KeypadCommandMessage FromBytes(byte[] data)
    {
        return (global::KeypadCommandMessage.FromBytesAt(data, 0));
    }

    /// <summary>
    /// Create and initialize KeypadCommandMessage from byte array at offset
    /// </summary>
    public static KeypadCommandMessage FromBytesAt(byte[] data, int offset)
    {
        global::KeypadCommandMessage result = new global::KeypadCommandMessage();
        result.deserialize(data, offset);
        return result;
    }

    /// <summary>
    /// Deserialize KeypadCommandMessage from byte array at _cgen_offset
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {

        /// Deserialize Command
        _cgen_offset = this.Command.ReadFrom(_cgen_src, _cgen_offset);


        return (_cgen_offset);
    }

    /// <summary>
    /// Retrieve serialized length of KeypadCommandMessage
    /// </summary>
    public int serialLength()
    {
        int _cgen_size_ = 0;
        /// serialize Command
        _cgen_size_ = _cgen_size_ + this.Command.GetSerializedSize();

        return _cgen_size_;
    }

    /// <summary>
    /// Convert KeypadCommandMessage to string format
    /// </summary>
    public override string ToString()
    {

        string str = StringLookup.GetString(23614);
        /// Generate Command
        str += StringLookup.GetString(22058);
        str += this.Command.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
