using System;
using System.Linq;
using System.Text;

/// <summary>
/// Wraps one SessionKeys value as the whole body, with no extra framing bytes.
/// </summary>
public class TimeTriggerGroupsMessage : IRecordSerializer, SerializableBase
{

    /// <summary>
    /// Data field of TimeTriggerGroupsMessage
    /// </summary>
    private SessionKeys groups;

    /// <summary>
    /// Public accessor for data field of TimeTriggerGroupsMessage
    /// </summary>
    public SessionKeys Groups
    {
        get { return this.groups;}
        set { this.groups = value;}
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public TimeTriggerGroupsMessage()
    {
        // The instance is created in advance so that deserialize can read into Groups in place. A
        // null Groups would make every serialization method fail.
        this.groups = new SessionKeys();
    }

    /// <summary>
    /// Constructor with base members
    /// </summary>
    public TimeTriggerGroupsMessage(SessionKeys groups)
    {
        // The caller's SessionKeys is kept by reference, and a null breaks serialize, deserialize
        // and serialLength.
        this.groups = groups;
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
    /// Serialize TimeTriggerGroupsMessage into byte array at offset
    /// </summary>
    public int  serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        /// Serialize Groups
        _cgen_offset = this.Groups.SerializeTo(_cgen_dest, _cgen_offset);

        // The offset advances by exactly as much as SessionKeys.SerializeTo writes.
        return (_cgen_offset);
    }

    /// <summary>
    /// Create and initialize TimeTriggerGroupsMessage from byte array
    /// </summary>
    public static TimeTriggerGroupsMessage FromBytes(byte[] data)
    {
        return (global::TimeTriggerGroupsMessage.FromBytesAt(data, 0));
    }

    /// <summary>
    /// Create and initialize TimeTriggerGroupsMessage from byte array at offset
    /// </summary>
    public static TimeTriggerGroupsMessage FromBytesAt(byte[] data, int offset)
    {
        global::TimeTriggerGroupsMessage result = new global::TimeTriggerGroupsMessage();
        result.deserialize(data, offset);
        return result;
    }

    /// <summary>
    /// Deserialize TimeTriggerGroupsMessage from byte array at _cgen_offset
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {

        /// Deserialize Groups
        _cgen_offset = this.Groups.ReadFrom(_cgen_src, _cgen_offset);


        return (_cgen_offset);
    }

    /// <summary>
    /// Retrieve serialized length of TimeTriggerGroupsMessage
    /// </summary>
    public int serialLength()
    {
        int _cgen_size_ = 0;
        /// serialize Groups
        _cgen_size_ = _cgen_size_ + this.Groups.GetSerializedSize();

        return _cgen_size_;
    }

    /// <summary>
    /// Convert TimeTriggerGroupsMessage to string format
    /// </summary>
    public override string ToString()
    {

        string str = StringLookup.GetString(23614);
        /// Generate Groups
        str += StringLookup.GetString(22058);
        str += this.Groups.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
