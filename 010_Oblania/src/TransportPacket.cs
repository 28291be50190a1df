/*
 * Encodes a transport packet as a 2-byte transaction id, one packed flags byte, an address, an
 * optional source address and a payload. The flags byte carries the message type in its top two
 * bits and three single-bit flags below it. On read, the message type picks which address class to
 * create and whether the payload is a SetupMessage or an OpcodePacket, and the has-source flag
 * decides whether an extended source address sits between address and payload. Serializing writes
 * whatever objects Address and Payload hold, so they must match the message type for a packet to
 * read back the same way.
 */
using System;

public class TransportPacket : SerializableBase
{
    #region Fields
    private ushort _transactionId;
    private EnumCodec.MessageType _messageType;
    private EnumCodec.PacketHasSource _hasSource;
    private EnumCodec.SuppressResponse _suppressResponse;
    private EnumCodec.BcastAck _bcastAck;
    /// <summary>
    /// Held through an interface so one field can carry any of the four address classes; the
    /// typecast properties below cast it back.
    /// </summary>
    private IRangeCodec _oblaniaAddress;
    private ExtendedAddress _sourceAddr;
    /// <summary>
    /// Holds either payload class; deserialize picks SetupMessage for setup packets and
    /// OpcodePacket for all others.
    /// </summary>
    private IChunkCodec _oblaniaPacketType;
    #endregion

    #region Properties

    public ushort TransactionId {
        get { return _transactionId; }
        set { _transactionId = value; }
    }

    public EnumCodec.MessageType MessageType {
        get { return _messageType; }
        set { _messageType = value; }
    }

    public EnumCodec.PacketHasSource HasSource {
        get { return _hasSource; }
        set { _hasSource = value; }
    }

    public EnumCodec.SuppressResponse SuppressResponse {
        get { return _suppressResponse; }
        set { _suppressResponse = value; }
    }

    public EnumCodec.BcastAck BcastAck {
        get { return _bcastAck; }
        set { _bcastAck = value; }
    }

    public IRangeCodec Address {
        get { return _oblaniaAddress; }
        set { _oblaniaAddress = value; }
    }

    //typecast property exposing ExtendedAddress
    public ExtendedAddress AsUnicastAddress {
        // Returns null unless Address currently holds an ExtendedAddress, as it does after
        // deserializing a unicast packet.
        get { return _oblaniaAddress as ExtendedAddress; }
    }

    //typecast property exposing PanLogicalAddress
    public PanLogicalAddress AsGroupcastAddress {
        get { return _oblaniaAddress as PanLogicalAddress; }
    }

    //typecast property exposing PanAddress
    public PanAddress AsBroadcastAddress {
        get { return _oblaniaAddress as PanAddress; }
    }

    //typecast property exposing SentinelMessage
    public SentinelMessage AsSetupAddress {
        get { return _oblaniaAddress as SentinelMessage; }
    }

    public ExtendedAddress SourceAddress {
        get { return _sourceAddr; }
        set { _sourceAddr = value; }
    }

    public IChunkCodec Payload {
        get { return _oblaniaPacketType; }
        set { _oblaniaPacketType = value; }
    }

    //typecast property exposing SetupMessage
    public SetupMessage AsSetupPayload {
        // Returns null unless the payload is a SetupMessage, which deserialize creates only for
        // setup packets.
        get { return _oblaniaPacketType as SetupMessage; }
    }

    //typecast property exposing OpcodePacket
    public OpcodePacket AsDataPayload {
        get { return _oblaniaPacketType as OpcodePacket; }
    }
    #endregion

    public TransportPacket()
    {
        // Only the source address is created here; Address and Payload stay null until deserialize
        // or a setter fills them, so serialize and serialLength on a fresh instance need both set
        // first.
        _sourceAddr = new ExtendedAddress();
    }
    // all-args constructor
    public TransportPacket(ushort transactionId, IRangeCodec oblaniaAddress, ExtendedAddress sourceAddr, IChunkCodec oblaniaPacketType, EnumCodec.MessageType messageType, EnumCodec.PacketHasSource hasSource, EnumCodec.SuppressResponse suppressResponse, EnumCodec.BcastAck bcastAck)
    {
        this._transactionId = transactionId;
        this._oblaniaAddress = oblaniaAddress;
        this._sourceAddr = sourceAddr;
        this._oblaniaPacketType = oblaniaPacketType;
        this._messageType = messageType;
        this._hasSource = hasSource;
        this._suppressResponse = suppressResponse;
        this._bcastAck = bcastAck;
    }

    public byte[] ToBytes()
    {
        byte[] ___dest = new byte[serialLength()];
        this.serialize(___dest, 0);
        return ___dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.TransactionId);
        // The flags byte is built by OR-ing fields into it, so it is zeroed first; otherwise
        // leftover bits in a reused buffer would end up in the flags.
        Array.Clear(_cgen_dest, _cgen_offset, 1);
        uint ___messageType = (uint)this.MessageType;
        // Each value is masked to its width before shifting: message type uses bits 7 and 6,
        // has-source bit 5, suppress-response bit 4 and broadcast-ack bit 3, with bits 2 to 0 left
        // zero. Example: raw values 2, 1, 0 and 1 give 128 + 32 + 0 + 8 = 168, written as 0xA8,
        // while a raw message type of 5 would be cut to 1.
        _cgen_dest[_cgen_offset] |= (byte)(uint)((___messageType & 0x03) << 6);
        uint ___hasSource = (uint)this.HasSource;
        _cgen_dest[_cgen_offset] |= (byte)(uint)((___hasSource & 0x01) << 5);
        uint ___suppressResponse = (uint)this.SuppressResponse;
        _cgen_dest[_cgen_offset] |= (byte)(uint)((___suppressResponse & 0x01) << 4);
        uint ___bcastAck = (uint)this.BcastAck;
        _cgen_dest[_cgen_offset] |= (byte)(uint)((___bcastAck & 0x01) << 3);
        // The flags were written in place by index, so the offset is moved past that byte by hand.
        _cgen_offset += 1;
        // The address goes out in whatever class Address holds, with no check against MessageType;
        // deserialize uses only the type bits to choose the class it reads back.
        _cgen_offset = this.Address.Serialize(_cgen_dest, _cgen_offset);
        switch (this.HasSource)
        {
            case EnumCodec.PacketHasSource.kPacket_HasSourceAddress:
                _cgen_offset = this.SourceAddress.Serialize(_cgen_dest, _cgen_offset);
                break;
            default:
                break;
        }
        _cgen_offset = this.Payload.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static TransportPacket FromBytes(byte[] _cgen_src)
    {
        return TransportPacket.FromBytesAt(_cgen_src, 0);
    }

    public static TransportPacket FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        TransportPacket result = new TransportPacket();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _transactionId);
        uint ___messageType = 0;
        ___messageType <<= 2;
        // Each field is recovered by shifting its bits down and masking; for the byte 0xA8 this
        // gives message type 2, has-source 1, suppress-response 0 and broadcast-ack 1.
        ___messageType |= (uint)(_cgen_src[_cgen_offset] >> 6 & 0x03);
        this.MessageType = (EnumCodec.MessageType)___messageType;
        uint ___hasSource = 0;
        ___hasSource <<= 1;
        ___hasSource |= (uint)(_cgen_src[_cgen_offset] >> 5 & 0x01);
        this.HasSource = (EnumCodec.PacketHasSource)___hasSource;
        uint ___suppressResponse = 0;
        ___suppressResponse <<= 1;
        ___suppressResponse |= (uint)(_cgen_src[_cgen_offset] >> 4 & 0x01);
        this.SuppressResponse = (EnumCodec.SuppressResponse)___suppressResponse;
        uint ___bcastAck = 0;
        ___bcastAck <<= 1;
        ___bcastAck |= (uint)(_cgen_src[_cgen_offset] >> 3 & 0x01);
        this.BcastAck = (EnumCodec.BcastAck)___bcastAck;
        // The flags byte was read by indexing without moving the offset, so it is advanced here
        // before the address is read.
        _cgen_offset += 1;
        // A new address object of the class matching the type is created before reading, replacing
        // any earlier one; a type matching none of the four cases reads no address bytes and
        // leaves Address as it was.
        switch (this.MessageType)
        {
            case EnumCodec.MessageType.kMessageType_Unicast:
                this._oblaniaAddress = new ExtendedAddress();
                _cgen_offset = this.Address.Deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Groupcast:
                this._oblaniaAddress = new PanLogicalAddress();
                _cgen_offset = this.Address.Deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Broadcast:
                this._oblaniaAddress = new PanAddress();
                _cgen_offset = this.Address.Deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Setup:
                this._oblaniaAddress = new SentinelMessage();
                _cgen_offset = this.Address.Deserialize(_cgen_src, _cgen_offset);
                break;
            default:
                break;
        }
        switch (this.HasSource)
        {
            case EnumCodec.PacketHasSource.kPacket_HasSourceAddress:
                // The source address is read into the object made by the constructor, and only
                // when the has-source bit is set; otherwise the payload starts right after the
                // address.
                _cgen_offset = this.SourceAddress.Deserialize(_cgen_src, _cgen_offset);
                break;
            default:
                break;
        }
        // Setup packets carry a SetupMessage; every other message type, including one with no
        // recognised address, gets a OpcodePacket.
        switch (this.MessageType)
        {
            case EnumCodec.MessageType.kMessageType_Setup:
                this._oblaniaPacketType = new SetupMessage();
                _cgen_offset = this.Payload.Deserialize(_cgen_src, _cgen_offset);
                break;
            default:
                this._oblaniaPacketType = new OpcodePacket();
                _cgen_offset = this.Payload.Deserialize(_cgen_src, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ___length = 0;
        // uint16_t transactionId
        ___length += 2;
        // uint8_t messageType:2, uint8_t hasSource:1, uint8_t suppressResponse:1, uint8_t bcastAck:1
        ___length++;
        // Example: with a 3-byte address, the source flag set, an 8-byte source address and a
        // 10-byte payload, the total is 2 + 1 + 3 + 8 + 10 = 24.
        ___length += this.Address.SerialLength();
        switch (this.HasSource)
        {
            case EnumCodec.PacketHasSource.kPacket_HasSourceAddress:
                ___length += this.SourceAddress.SerialLength();
                break;
            default:
                break;
        }
        ___length += this.Payload.SerialLength();

        return ___length;
    }

    override public string ToString()
    {
        String ___result = "{";
        ___result += "transaction_id: ";
        ___result += "0x" + this.TransactionId.ToString("x4");
        ___result += ", ";
        ___result += "message_type: ";
        ___result += this.MessageType.ToString();
        ___result += ", ";
        ___result += "has_source: ";
        ___result += this.HasSource.ToString();
        ___result += ", ";
        ___result += "suppressResponse: ";
        ___result += this.SuppressResponse.ToString();
        ___result += ", ";
        ___result += "bcastAck: ";
        ___result += this.BcastAck.ToString();
        ___result += ", ";
        ___result += ", ";
        ___result += "oblania_address: ";
        ___result += this.Address.ToString();
        ___result += ", ";
        // The source address is printed only when the flag says it was part of the packet,
        // matching serialize.
        switch (HasSource)
        {
            case EnumCodec.PacketHasSource.kPacket_HasSourceAddress:
                ___result += "source_addr: ";
                ___result += this.SourceAddress.ToString();
                break;
            default:
                break;
        }
        ___result += ", ";
        ___result += "oblania_packet_type: ";
        ___result += this.Payload.ToString();
        ___result += "}\n";
        return ___result;
    }
}
/* EOF */
