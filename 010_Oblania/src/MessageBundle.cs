/*
 * Packs a count-prefixed list of routed addresses followed by a count-prefixed list of publish
 * commands into one buffer. Each count is a single byte, but only up to 250 addresses and 100
 * messages are ever written, read or measured, so a larger count byte still goes out unchanged
 * while the element loops stop at the cap. Elements sit back to back with their own variable
 * lengths, so serialLength has to walk the same elements serialize does. deserialize fills the
 * elements already held in the arrays instead of creating new ones.
 */
using System;

public class MessageBundle : SerializableBase
{
    #region Constant Values
    public const uint MaxAddressCount = 250;
    public const uint MaxMessageCount = 100;
    #endregion


    #region Fields
    private byte _numberOfAddresses;
    /// <summary>
    /// Addresses and Messages must hold non-null objects at every index below the capped counts,
    /// since serialize, deserialize and serialLength call into each one directly.
    /// </summary>
    private Oblania.Types.RoutedMessage[] _addresses;
    private byte _numberOfMessages;
    private PublishCommand[] _messages;
    #endregion

    #region Properties

    public byte AddressCount {
        get { return _numberOfAddresses; }
        set { _numberOfAddresses = value; }
    }

    public Oblania.Types.RoutedMessage[] Addresses {
        get { return _addresses; }
        set { _addresses = value; }
    }

    public byte MessageCount {
        get { return _numberOfMessages; }
        set { _numberOfMessages = value; }
    }

    public PublishCommand[] Messages {
        get { return _messages; }
        set { _messages = value; }
    }
    #endregion

    public MessageBundle()
    {
        // The arrays are sized to the caps and filled with empty objects up front so that
        // deserialize, which writes into existing elements, can take any count without allocating.
        _addresses = new Oblania.Types.RoutedMessage[250];
        _messages = new PublishCommand[100];
        for (int ii = 0; ii < _addresses.Length; ii++)
        {
            _addresses[ii] = new Oblania.Types.RoutedMessage();
        }
        for (int ii = 0; ii < _messages.Length; ii++)
        {
            _messages[ii] = new PublishCommand();
        }
    }
    // all-args constructor
    public MessageBundle(byte numberOfAddresses, Oblania.Types.RoutedMessage[] addresses, byte numberOfMessages, PublishCommand[] messages)
    {
        this._numberOfAddresses = numberOfAddresses;
        // The arrays are stored as passed, not padded to the caps; each needs at least as many
        // filled entries as the count it is paired with.
        this._addresses = addresses;
        this._numberOfMessages = numberOfMessages;
        this._messages = messages;
    }

    public byte[] ToBytes()
    {
        byte[] ___dest = new byte[serialLength()];
        this.serialize(___dest, 0);
        return ___dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.AddressCount);
        for (int ___i = 0; ((___i < this.AddressCount) && (___i < MessageBundle.MaxAddressCount)); ___i++)
        {
            // Each element returns its own end offset, so addresses of different kinds can have
            // different lengths without any per-element length prefix.
            _cgen_offset = this.Addresses[___i].serialize(_cgen_dest, _cgen_offset);
        }
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.MessageCount);
        for (int ___i = 0; ((___i < this.MessageCount) && (___i < MessageBundle.MaxMessageCount)); ___i++)
        {
            _cgen_offset = this.Messages[___i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static MessageBundle FromBytes(byte[] _cgen_src)
    {
        return MessageBundle.FromBytesAt(_cgen_src, 0);
    }

    public static MessageBundle FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        MessageBundle result = new MessageBundle();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _numberOfAddresses);
        for (int ___i = 0; ((___i < this.AddressCount) && (___i < MessageBundle.MaxAddressCount)); ___i++)
        {
            _cgen_offset = this.Addresses[___i].deserialize(_cgen_src, _cgen_offset);
        }
        // The message count byte sits right after the last address, so it can only be located once
        // every address has been read in full.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _numberOfMessages);
        for (int ___i = 0; ((___i < this.MessageCount) && (___i < MessageBundle.MaxMessageCount)); ___i++)
        {
            _cgen_offset = this.Messages[___i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ___length = 0;
        // uint8_t numberOfAddresses
        ___length += 1;
        // Example: 2 addresses of 5 and 9 bytes plus 1 message of 20 bytes give 1 + 5 + 9 + 1 + 20
        // = 36 bytes.
        for (int ___i = 0; (___i < this.AddressCount && (___i < MessageBundle.MaxAddressCount)); ___i++)
        {
            ___length += this.Addresses[___i].serialLength();
        }
        // uint8_t numberOfMessages
        ___length += 1;
        for (int ___i = 0; (___i < this.MessageCount && (___i < MessageBundle.MaxMessageCount)); ___i++)
        {
            ___length += this.Messages[___i].serialLength();
        }

        return ___length;
    }

    override public string ToString()
    {
        String ___result = "{";
        ___result += "address_count: ";
        ___result += "0x" + this.AddressCount.ToString("x2");
        ___result += ", ";
        ___result += "addresses: ";
        String ___sep = "[";
        int i;
        for (i = 0; (i < this.AddressCount); i++)
        {
            ___result += ___sep;
            ___result += this.Addresses[i].ToString();
            ___sep = ", ";
        }
        ___result += "]";
        ___result += ", ";
        ___result += "message_count: ";
        ___result += "0x" + this.MessageCount.ToString("x2");
        ___result += ", ";
        ___result += "messages: ";
        ___sep = "[";
        for (i = 0; (i < this.MessageCount); i++)
        {
            ___result += ___sep;
            ___result += this.Messages[i].ToString();
            ___sep = ", ";
        }
        ___result += "]";
        ___result += "}\n";
        return ___result;
    }
}
/* EOF */
