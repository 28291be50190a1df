using System;
using System.Linq;

/// <summary>
/// A one-field type tag followed by a payload whose concrete class depends on the tag.
/// </summary>
public class AddressedMessage : IRecordSerializer
{
    private EnumCodec.MessageType kind;

    /// <summary>
    /// Gets or sets the Kind.
    /// </summary>
    public EnumCodec.MessageType Kind
    {
        get
        {
            return kind;
        }
        set
        {
            kind = value;
        }
    }
    private IColumnSerializer payload;

    /// <summary>
    /// Gets or sets the Payload.
    /// </summary>
    /// <value>
    /// The Payload.
    /// </value>
    public IColumnSerializer Payload
    {
        get
        {
            return payload;
        }
        set
        {
            payload = value;
        }
    }

    /// <summary>
    /// These accessors return null when the payload is a different class from the one requested.
    /// </summary>
    public InterfaceDescriptor AsUnicast
    {
        get
        {
            return payload as InterfaceDescriptor;
        }
    }

    public DualWordPayload AsGroupcast
    {
        get
        {
            return payload as DualWordPayload;
        }
    }

    public WordPayload AsBroadcast
    {
        get
        {
            return payload as WordPayload;
        }
    }

    /// <summary>
    /// Initializes a new instance of the AddressedMessage class.
    /// </summary>
    public AddressedMessage()
    {
    }

    /// <summary>
    /// Initializes a new instance of the AddressedMessage class.
    /// </summary>
    public AddressedMessage(EnumCodec.MessageType kind, IColumnSerializer payload)
    {
        // The caller must pair the kind with a payload of the matching class, because deserialize
        // chooses the class from the kind alone.
        this.kind = kind;
        this.payload = payload;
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

        // The tag is written before the payload, because deserialize reads it first to pick the
        // payload class.
        _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, this.Kind);

        // Payload must be set before serializing; the parameterless constructor leaves it null.
        _cgen_offset = this.Payload.WriteColumn(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the AddressedMessage class.
    /// </summary>
    /// <returns>the deserialized AddressedMessage</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static AddressedMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the AddressedMessage class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized AddressedMessage</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static AddressedMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new AddressedMessage();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the AddressedMessage class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {

        // The tag is read first, because it decides which payload class to create below.
        _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out this.kind);



        // When the kind matches none of these cases, no payload is created and the offset is
        // returned just past the tag.
        switch (this.Kind)
        {

            case EnumCodec.MessageType.kMessageType_Unicast:
                // A new payload object is created for each read, replacing whatever was assigned
                // before.
                this.payload = new InterfaceDescriptor();
                _cgen_offset = this.Payload.ReadColumn(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.MessageType.kMessageType_Groupcast:
                this.payload = new DualWordPayload();
                _cgen_offset = this.Payload.ReadColumn(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.MessageType.kMessageType_Broadcast:
                this.payload = new WordPayload();
                _cgen_offset = this.Payload.ReadColumn(_cgen_src, _cgen_offset);
                break;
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

        // The size follows the actual kind and payload, so it can differ from one message to the
        // next.
        length += EnumCodec.GetMessageTypeSize(this.Kind);
        // Payload must not be null here, which also means ToBytes needs a payload in place.
        length += this.Payload.ColumnLength();
        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(18992);
        ret += this.Kind.ToString();

        ret += StringLookup.GetString(23589);
        ret += StringLookup.GetString(21812);
        ret += this.Payload.ToString();

        ret += StringLookup.GetString(24020);
        return ret;
    }
}
