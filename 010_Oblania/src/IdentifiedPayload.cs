using System;
using System.Linq;
using System.Text;

/// <summary>
/// A one-byte Id followed by a BytePairMessage2 payload. The wire layout is the Id first and the
/// payload after it, and deserialize reads them back in that same order.
/// </summary>
public class IdentifiedPayload : IRecordSerializer
{

    /// <summary>
    /// Data field of IdentifiedPayload
    /// </summary>
    private byte id;

    /// <summary>
    /// Public accessor for data field of IdentifiedPayload
    /// </summary>
    public byte Id
    {
        get { return this.id;}
        set { this.id = value;}
    }

    /// <summary>
    /// Data field of IdentifiedPayload
    /// </summary>
    private BytePairMessage2 payload;

    /// <summary>
    /// Public accessor for data field of IdentifiedPayload
    /// </summary>
    public BytePairMessage2 Payload
    {
        get { return this.payload;}
        set { this.payload = value;}
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public IdentifiedPayload()
    {
        // The default instance gets its own payload so that deserialize can fill it in place.
        // Without it, FromBytesAt would fail on a null Payload.
        this.payload = new BytePairMessage2();
    }

    /// <summary>
    /// Constructor with base members
    /// </summary>
    public IdentifiedPayload(System.Byte id, BytePairMessage2 payload)
    {
        this.id = id;
        // The payload reference is stored as given, so a null here makes serialize, deserialize
        // and serialLength fail.
        this.payload = payload;
    }

    /// <summary>
    /// Serialize this object into byte array using C-style serialization
    /// </summary>
    public byte[] ToBytes()
    {
        // serialLength must report exactly what serialize writes. A smaller value would overrun
        // the buffer, and a larger one would leave trailing zero bytes.
        byte[] _cgen_buffer = new byte[this.serialLength()];
        this.serialize(_cgen_buffer, 0);
        return (_cgen_buffer);
    }

    /// <summary>
    /// Serialize IdentifiedPayload into byte array at offset
    /// </summary>
    public int  serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        /// Serialize Id
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Id);

        /// Serialize Payload
        _cgen_offset = this.Payload.serialize(_cgen_dest, _cgen_offset);

        return (_cgen_offset);
    }

    /// <summary>
    /// Create and initialize IdentifiedPayload from byte array
    /// </summary>
    public static IdentifiedPayload FromBytes(byte[] data)
    {
        return (global::IdentifiedPayload.FromBytesAt(data, 0));
    }

    /// <summary>
    /// Create and initialize IdentifiedPayload from byte array at offset
    /// </summary>
    public static IdentifiedPayload FromBytesAt(byte[] data, int offset)
    {
        global::IdentifiedPayload result = new global::IdentifiedPayload();
        result.deserialize(data, offset);
        return result;
    }

    /// <summary>
    /// Deserialize IdentifiedPayload from byte array at _cgen_offset
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {

        /// Deserialize Id
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.id);


        /// Deserialize Payload
        _cgen_offset = this.Payload.deserialize(_cgen_src, _cgen_offset);


        // Returns the offset just past this record, so callers can read the next field from there.
        return (_cgen_offset);
    }

    /// <summary>
    /// Retrieve serialized length of IdentifiedPayload
    /// </summary>
    public int serialLength()
    {
        // The size is 1 for the Id plus the payload's own size, so it grows only with the payload.
        int _cgen_size_ = 0;
        /// serialize Id
        _cgen_size_ = _cgen_size_ + 1;

        /// serialize Payload
        _cgen_size_ = _cgen_size_ + this.Payload.serialLength();

        return _cgen_size_;
    }

    /// <summary>
    /// Convert IdentifiedPayload to string format
    /// </summary>
    public override string ToString()
    {

        string str = StringLookup.GetString(23614);
        /// Generate Id
        str += StringLookup.GetString(20835);
        str = str + StringLookup.GetString(23326) + this.Id.ToString(StringLookup.GetString(23495));
        str += StringLookup.GetString(23589);


        /// Generate Payload
        str += StringLookup.GetString(31849);
        str += this.Payload.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
