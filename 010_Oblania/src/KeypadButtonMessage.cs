/*
 * Encodes a keypad button message as the button type, a 4-byte brightness, a 2-byte group, a
 * one-byte packet length and then that many packet bytes, capped at 128. The length byte is
 * written and read as is, but every loop over the packet stops at MaxPacketLength, so serialize,
 * deserialize, serialLength and ToString agree on how many payload bytes exist. Each read and
 * write returns the offset just past its bytes, so this message can sit at any position inside a
 * larger buffer.
 */
using System;
using System.Linq;

public class KeypadButtonMessage : SerializableBase
{
    #region Constant Values
    public const uint MaxPacketLength = 128;
    #endregion


    #region Fields
    private EnumCodec.TKeypadButtonType _type;
    private int _brightness;
    private ushort _group;
    private byte _packetLength;
    private byte[] _packet;
    #endregion

    #region Properties

    public EnumCodec.TKeypadButtonType ButtonType {
        get { return _type; }
        set { _type = value; }
    }

    public int Brightness {
        get { return _brightness; }
        set { _brightness = value; }
    }

    public ushort Group {
        get { return _group; }
        set { _group = value; }
    }

    public byte PacketLength {
        get { return _packetLength; }
        set { _packetLength = value; }
    }

    public byte[] Packet {
        get { return _packet; }
        set { _packet = value; }
    }
    #endregion

    public KeypadButtonMessage()
    {
        // Packet is a fixed 128-byte buffer that deserialize fills in place; bytes past
        // PacketLength keep whatever they held before.
        _packet = new byte[128];
    }
    // all-args constructor
    public KeypadButtonMessage(EnumCodec.TKeypadButtonType type, int brightness, ushort group, byte packetLength, byte[] packet)
    {
        this._type = type;
        this._brightness = brightness;
        this._group = group;
        this._packetLength = packetLength;
        // The caller's array is kept as given; serialize indexes it up to the smaller of
        // PacketLength and 128, so it needs at least that many elements.
        this._packet = packet;
    }

    public byte[] ToBytes()
    {
        byte[] ___dest = new byte[serialLength()];
        this.serialize(___dest, 0);
        return ___dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        _cgen_offset = EnumCodec.WriteTKeypadButtonType(_cgen_dest, _cgen_offset, this.ButtonType);
        _cgen_offset = PrimitiveCodec.WriteInt32(_cgen_dest, _cgen_offset, this.Brightness);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Group);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.PacketLength);
        // The length byte already went out unchanged, so with PacketLength 200 the stream says 200
        // but only 128 payload bytes follow, which matches what deserialize will consume.
        for (int ___i = 0; ((___i < this.PacketLength) && (___i < KeypadButtonMessage.MaxPacketLength)); ___i++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Packet[___i]);
        }
        return _cgen_offset;
    }

    public static KeypadButtonMessage FromBytes(byte[] _cgen_src)
    {
        return KeypadButtonMessage.FromBytesAt(_cgen_src, 0);
    }

    public static KeypadButtonMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        KeypadButtonMessage result = new KeypadButtonMessage();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadTKeypadButtonType(_cgen_src, _cgen_offset, out _type);
        _cgen_offset = PrimitiveCodec.ReadInt32(_cgen_src, _cgen_offset, out _brightness);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _group);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _packetLength);
        // Reading stops at the cap too: a length byte of 200 leaves PacketLength at 200 but
        // advances the offset by only 128 bytes.
        for (int ___i = 0; ((___i < this.PacketLength) && (___i < KeypadButtonMessage.MaxPacketLength)); ___i++)
        {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _packet[___i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ___length = 0;
        // The button type's size is asked of the codec for the current value rather than assumed,
        // so it matches what WriteTKeypadButtonType emits.
        ___length += EnumCodec.GetTKeypadButtonTypeSize(this.ButtonType);
        // int brightness
        ___length += 4;
        // uint16_t group
        ___length += 2;
        // uint8_t packetLength
        ___length += 1;
        // uint8_t packet[128]
        ___length += (int)Math.Min(this.PacketLength, KeypadButtonMessage.MaxPacketLength);

        return ___length;
    }

    override public string ToString()
    {
        String ___result = "{";
        ___result += "type: ";
        ___result += this.ButtonType.ToString();
        ___result += ", ";
        ___result += "brightness: ";
        ___result += this.Brightness.ToString();
        ___result += ", ";
        ___result += "group: ";
        ___result += "0x" + this.Group.ToString("x4");
        ___result += ", ";
        ___result += "packet_length: ";
        ___result += "0x" + this.PacketLength.ToString("x2");
        ___result += ", ";
        ___result += "packet: ";
        String ___sep = "[";
        int i;
        // Like serialize, this loop stops at the 128 cap, so a PacketLength above 128 shows only
        // the stored bytes.
        for (i = 0; ((i < this.PacketLength) && (i < KeypadButtonMessage.MaxPacketLength)); i++)
        {
            ___result += ___sep;
            ___result += "0x" + this.Packet[i].ToString("x2");
            ___sep = ", ";
        }
        ___result += "]";
        ___result += "}\n";
        return ___result;
    }
}
/* EOF */
