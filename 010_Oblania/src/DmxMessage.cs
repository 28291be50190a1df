/// <summary>
/// Bundles an addressed header with twelve 16-bit channel values, a fixture configuration and
/// twelve offset entries, and encodes them in that order. The header works like a message type with
/// an address: the type read decides which address class is created before its bytes are parsed.
/// The fixture configuration and offset entries encode themselves through WriteTo, ReadFrom and
/// GetSize, so the total length depends on them. The parameterless constructor creates every nested
/// object, because deserialize reads into them rather than replacing them.
/// </summary>
public class DmxMessage: SerializableBase {
    /// <summary>
    /// Both counts set how many entries serialize and deserialize walk. serialLength and ToString
    /// use the literal 12, so all of these must change together.
    /// </summary>
    public const uint ChannelCount = 12;
    public const uint PacketOffsetCount = 12;
    EnumCodec.MessageType kind;
    IRangeCodec address;
    ushort[] channels;
    DmxFixtureConfig2 fixtureInfo;
    DmxOffsetEntry[] packetOffsets;

    public EnumCodec.MessageType Kind {
      get { return kind; }
      set { kind = value; }
    }

    public IRangeCodec Address {
      get { return address; }
      set { address = value; }
    }

    public ExtendedAddress Unicast { // Address
      get { return address as ExtendedAddress; } // Kind
    }

    public PanLogicalAddress Groupcast { // Address
      get { return address as PanLogicalAddress; } // Kind
    }

    public PanAddress Broadcast { // Address
      get { return address as PanAddress; } // Kind
    }

    public ushort[] Channels {
      get { return channels; }
      set { channels = value; }
    }

    public DmxFixtureConfig2 FixtureInfo {
      get { return fixtureInfo; }
      set { fixtureInfo = value; }
    }

    public DmxOffsetEntry[] PacketOffsets {
      get { return packetOffsets; }
      set { packetOffsets = value; }
    }

    /// <summary>
    /// Pre-fills the fixture object and every array slot because deserialize calls ReadFrom on
    /// existing instances; an empty slot would fail with a null reference. Address stays null here
    /// until it is set or deserialized.
    /// </summary>
    public DmxMessage() {
      channels = new ushort[ChannelCount];
      fixtureInfo = new DmxFixtureConfig2();
      packetOffsets = new DmxOffsetEntry[PacketOffsetCount];
      for(int i=0; i < PacketOffsets.Length; i++)
        PacketOffsets[i] = new DmxOffsetEntry();
    }

    /// <summary>
    /// Keeps the given references. serialize expects channels to hold at least 12 values and
    /// packetOffsets to hold 12 non-null entries.
    /// </summary>
    public DmxMessage(EnumCodec.MessageType kind, IRangeCodec address, ushort[] channels, DmxFixtureConfig2 fixtureInfo, DmxOffsetEntry[] packetOffsets) {
      this.kind = kind;
      this.address = address;
      this.channels = channels;
      this.fixtureInfo = fixtureInfo;
      this.packetOffsets = packetOffsets;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    /// <summary>
    /// Wire order is type, address, twelve channels, fixture configuration, then twelve offsets.
    /// deserialize reads in the same order, so neither method may be reordered on its own.
    /// </summary>
    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, Kind); // kind
      _cgen_offset = Address.Serialize(_cgen_dest, _cgen_offset); // address
      for(int i=0; i < ChannelCount; i++)
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Channels[i]); // channels[i]
      _cgen_offset = FixtureInfo.WriteTo(_cgen_dest, _cgen_offset); // fixtureInfo
      for(int i=0; i < PacketOffsetCount; i++)
        _cgen_offset = PacketOffsets[i].WriteTo(_cgen_dest, _cgen_offset); // packetOffsets[i]
      return _cgen_offset;
    }

    public static DmxMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static DmxMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      DmxMessage message = new DmxMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out kind); // kind
      // A type that is not listed leaves Address unset and consumes no address bytes, so the
      // channel values are read straight after the type.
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
      for(int i=0; i < ChannelCount; i++)
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out channels[i]); // channels[i]
      _cgen_offset = FixtureInfo.ReadFrom(_cgen_src, _cgen_offset); // fixtureInfo
      for(int i=0; i < PacketOffsetCount; i++)
        _cgen_offset = PacketOffsets[i].ReadFrom(_cgen_src, _cgen_offset); // packetOffsets[i]
      return _cgen_offset;
    }

    /// <summary>
    /// Sums the parts in wire order. The twelve 2-byte channels are a fixed 24 bytes; the rest
    /// depends on the type codec, the address class and each nested object's reported size.
    /// </summary>
    public int serialLength() {
      int length = 0;
      length += EnumCodec.MessageTypeLength(Kind); // kind
      length += Address.SerialLength(); // address
      length += 2 * 12;  // channels
      length += FixtureInfo.GetSize(); // fixtureInfo
      for(int i=0; i < 12; i++)
        length += PacketOffsets[i].GetSize(); // packetOffsets
      return length;
    }

    /// <summary>
    /// Channels print as four hex digits, for example 300 as 0x012c. Nested objects use their own
    /// ToString.
    /// </summary>
    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "message_type: ";
      _cgen_str += Kind; // kind
      _cgen_str += ", ";
      _cgen_str += "oblania_address: ";
      _cgen_str += Address; // address
      _cgen_str += ", ";
      _cgen_str += "dmx_packet_channels: ";
      string _cgen_strSep_dmx_packet_channels = "[";
      for(int i=0; i < 12; i++) {
        _cgen_str += _cgen_strSep_dmx_packet_channels;
        _cgen_str += "0x" + Channels[i].ToString("x4"); // channels[i]
        _cgen_strSep_dmx_packet_channels = ", ";
      }
      _cgen_str += "]";
      _cgen_str += ", ";
      _cgen_str += "fixture_info: ";
      _cgen_str += FixtureInfo; // fixtureInfo
      _cgen_str += ", ";
      _cgen_str += "oblania_packet_offsets: ";
      string _cgen_strSep_oblania_packet_offsets = "[";
      for(int i=0; i < 12; i++) {
        _cgen_str += _cgen_strSep_oblania_packet_offsets;
        _cgen_str += PacketOffsets[i].ToString(); // packetOffsets[i]
        _cgen_strSep_oblania_packet_offsets = ", ";
      }
      _cgen_str += "]";
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
