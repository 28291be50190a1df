/// <summary>
/// Holds a message type paired with an address and converts the pair to and from bytes. The type is
/// written first, then the address through its own codec. When reading, the type just read decides
/// which concrete address class is built, so the type must come before the address on the wire. The
/// Unicast, Groupcast and Broadcast views all cast the one stored address. ToBytes sizes its buffer
/// with serialLength, which needs Address to be set.
/// </summary>
public class AddressMessage: SerializableBase {
    EnumCodec.MessageType kind;
    IRangeCodec address;

    public EnumCodec.MessageType Kind {
      get { return kind; }
      set { kind = value; }
    }

    public IRangeCodec Address {
      get { return address; }
      set { address = value; }
    }

    /// <summary>
    /// Null unless Address is an ExtendedAddress; the cast does not look at Kind.
    /// </summary>
    public ExtendedAddress Unicast { // Address
      get { return address as ExtendedAddress; } // Kind
    }

    public PanLogicalAddress Groupcast { // Address
      get { return address as PanLogicalAddress; } // Kind
    }

    public PanAddress Broadcast { // Address
      get { return address as PanAddress; } // Kind
    }

    public AddressMessage() {
    }


    public AddressMessage(EnumCodec.MessageType kind, IRangeCodec address) {
      this.kind = kind;
      this.address = address;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    /// <summary>
    /// Writes the type and then the address. Each call returns the offset after its bytes, and the
    /// final offset is returned so a caller can append more.
    /// </summary>
    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, Kind); // kind
      _cgen_offset = Address.Serialize(_cgen_dest, _cgen_offset); // address
      return _cgen_offset;
    }

    public static AddressMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static AddressMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      AddressMessage message = new AddressMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out kind); // kind
      // The type read selects which address class to build. For a type not listed, no address
      // bytes are consumed and Address keeps its previous value.
      switch(Kind) {
        case EnumCodec.MessageType.kMessageType_Unicast:
          Address = new ExtendedAddress();
          _cgen_offset = Address.Deserialize(_cgen_src, _cgen_offset); // address
          break;
        case EnumCodec.MessageType.kMessageType_Groupcast:
          Address = new PanLogicalAddress();
          _cgen_offset = Address.Deserialize(_cgen_src, _cgen_offset); // address
          break;
        case EnumCodec.MessageType.kMessageType_Broadcast:
          Address = new PanAddress();
          _cgen_offset = Address.Deserialize(_cgen_src, _cgen_offset); // address
          break;
      } // kind
      return _cgen_offset;
    }

    public int serialLength() {
      int length = 0;
      length += EnumCodec.MessageTypeLength(Kind); // kind
      length += Address.SerialLength(); // address
      return length;
    }

    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "message_type: ";
      _cgen_str += Kind; // kind
      _cgen_str += ", ";
      _cgen_str += "oblania_address: ";
      _cgen_str += Address; // address
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
