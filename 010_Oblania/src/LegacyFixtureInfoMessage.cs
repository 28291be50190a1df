/// <summary>
/// Wraps a single DMX channel map and hands writing, reading and sizing entirely to it, so its byte
/// form is exactly the map's.
/// </summary>
public class LegacyFixtureInfoMessage: SerializableBase {
    DmxChannelMap fixtureInfo;

    public DmxChannelMap FixtureInfo {
      get { return fixtureInfo; }
      set { fixtureInfo = value; }
    }

    /// <summary>
    /// Creates the map because deserialize reads into the existing instance instead of building a
    /// new one.
    /// </summary>
    public LegacyFixtureInfoMessage() {
      fixtureInfo = new DmxChannelMap();
    }


    /// <summary>
    /// A null map would make serialize, deserialize and serialLength fail, since each calls into it
    /// without a check.
    /// </summary>
    public LegacyFixtureInfoMessage(DmxChannelMap fixtureInfo) {
      this.fixtureInfo = fixtureInfo;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    /// <summary>
    /// Returns the map's end offset unchanged, so a caller can keep writing after it.
    /// </summary>
    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = fixtureInfo.WriteTo(_cgen_dest, _cgen_offset);
      return _cgen_offset;
    }

    public static LegacyFixtureInfoMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static LegacyFixtureInfoMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      LegacyFixtureInfoMessage message = new LegacyFixtureInfoMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = fixtureInfo.ReadFrom(_cgen_src, _cgen_offset);
      return _cgen_offset;
    }

    public int serialLength() {
      int length = 0;
      length += fixtureInfo.GetSize();
      return length;
    }

    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "legacyFixtureInfo: ";
      _cgen_str += fixtureInfo; // fixtureInfo
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
