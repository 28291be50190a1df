using System;
using System.Linq;

/// <summary>
/// A wrapper that adds no bytes of its own; its encoding is exactly that of the wrapped message.
/// </summary>
public class MessageEnvelope : IRecordSerializer
{
    private AddressedMessage message;

    /// <summary>
    /// Gets or sets the Message.
    /// </summary>
    /// <value>
    /// The Message.
    /// </value>
    public AddressedMessage Message
    {
        get
        {
            return message;
        }
        set
        {
            message = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the MessageEnvelope class.
    /// </summary>
    public MessageEnvelope()
    {
        // An empty message is created so FromBytesAt can deserialize into it right away.
        message = new AddressedMessage();
    }

    /// <summary>
    /// Initializes a new instance of the MessageEnvelope class.
    /// </summary>
    public MessageEnvelope(AddressedMessage message)
    {
        // The message is stored as given, so the caller and the envelope share the same instance.
        this.message = message;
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
        // Everything written here is delegated to the message, so the envelope's size equals the
        // message's size.
        _cgen_offset = this.Message.serialize(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    /// <summary>
    /// Deserializes a new instance of the MessageEnvelope class.
    /// </summary>
    /// <returns>the deserialized MessageEnvelope</returns>
    /// <param name="_cgen_src">source Buffer</param>
    public static MessageEnvelope FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes a new instance of the MessageEnvelope class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the deserialized MessageEnvelope</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public static MessageEnvelope FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        var newObj = new MessageEnvelope();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    /// <summary>
    /// Deserializes this instance of the MessageEnvelope class from position _cgen_offset
    /// in the buffer _cgen_src.
    /// </summary>
    /// <returns>the new offset</returns>
    /// <param name="_cgen_src">source Buffer</param>
    /// <param name="_cgen_offset">offset into the Buffer</param>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The message is read in place, so the instance passed to the constructor gets
        // overwritten.
        _cgen_offset = this.Message.deserialize(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }


    ///<summary>
    /// Calculates the serialized length of this Object, also if all of its members
    /// were filled with their maximum value.
    ///</summary>
    public int serialLength()
    {
        int length = 0;

        // No extra bytes are added for the envelope itself.
        length += this.Message.serialLength();
        return length;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        string ret = StringLookup.GetString(23614);
        ret += StringLookup.GetString(18978);
        ret += this.Message.ToString();

        ret += StringLookup.GetString(24020);
        return ret;
    }
}
