/// <summary>
/// Encodes a fixture configuration followed by twelve offset entries, the same pair that ends the
/// DMX message layout, without the addressed header and channel values. Each nested object writes,
/// reads and sizes itself, so this class only chains offsets and adds sizes. The parameterless
/// constructor creates every nested object so deserialize can read into them in place.
/// </summary>
public class FixtureOffsetsMessage: SerializableBase {
    public const uint PacketOffsetCount = 12;
    DmxFixtureConfig2 fixtureInfo;
    DmxOffsetEntry[] packetOffsets;

    public DmxFixtureConfig2 FixtureInfo {
      get { return fixtureInfo; }
      set { fixtureInfo = value; }
    }

    public DmxOffsetEntry[] PacketOffsets {
      get { return packetOffsets; }
      set { packetOffsets = value; }
    }

    /// <summary>
    /// Every slot gets an entry because deserialize calls ReadFrom on each of the twelve without
    /// creating one.
    /// </summary>
    public FixtureOffsetsMessage() {
      fixtureInfo = new DmxFixtureConfig2();
      packetOffsets = new DmxOffsetEntry[PacketOffsetCount];
      for(int i=0; i < PacketOffsets.Length; i++)
        PacketOffsets[i] = new DmxOffsetEntry();
    }


    /// <summary>
    /// The array must hold at least twelve non-null entries, since serialize, serialLength and
    /// ToString each index twelve of them.
    /// </summary>
    public FixtureOffsetsMessage(DmxFixtureConfig2 fixtureInfo, DmxOffsetEntry[] packetOffsets) {
      this.fixtureInfo = fixtureInfo;
      this.packetOffsets = packetOffsets;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    /// <summary>
    /// The new modifier hides the base serialize, so this layout is used only through a
    /// FixtureOffsetsMessage reference.
    /// </summary>
    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = FixtureInfo.WriteTo(_cgen_dest, _cgen_offset); // fixtureInfo
      for(int i=0; i < PacketOffsetCount; i++)
        _cgen_offset = PacketOffsets[i].WriteTo(_cgen_dest, _cgen_offset); // packetOffsets[i]
      return _cgen_offset;
    }

    public static FixtureOffsetsMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static FixtureOffsetsMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      FixtureOffsetsMessage message = new FixtureOffsetsMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    /// <summary>
    /// Reads in the order serialize writes: the configuration first, then entries 0 to 11.
    /// </summary>
    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = FixtureInfo.ReadFrom(_cgen_src, _cgen_offset); // fixtureInfo
      for(int i=0; i < PacketOffsetCount; i++)
        _cgen_offset = PacketOffsets[i].ReadFrom(_cgen_src, _cgen_offset); // packetOffsets[i]
      return _cgen_offset;
    }

    /// <summary>
    /// The length is the configuration size plus the sum of the twelve entry sizes. The literal 12
    /// must match PacketOffsetCount.
    /// </summary>
    public int serialLength() {
      int length = 0;
      length += FixtureInfo.GetSize(); // fixtureInfo
      for(int i=0; i < 12; i++)
        length += PacketOffsets[i].GetSize(); // packetOffsets
      return length;
    }

    public override string ToString() {

      string _cgen_str = "{";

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
