/// <summary>
/// Carries one legacy fixture type value whose bytes, reading and length all come from the enum
/// codec. The class adds only buffer allocation and a text form.
/// </summary>
public class LegacyFixtureTypeMessage: SerializableBase {
    EnumCodec.TLegacyFixtureType fixtureType;

    public EnumCodec.TLegacyFixtureType FixtureType {
      get { return fixtureType; }
      set { fixtureType = value; }
    }

    public LegacyFixtureTypeMessage() {
    }


    public LegacyFixtureTypeMessage(EnumCodec.TLegacyFixtureType fixtureType) {
      this.fixtureType = fixtureType;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    /// <summary>
    /// Returns the offset after the encoded type so a caller can continue writing. The number of
    /// bytes written is whatever the enum codec writes.
    /// </summary>
    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = EnumCodec.WriteLegacyFixtureType(_cgen_dest, _cgen_offset, FixtureType); // fixtureType
      return _cgen_offset;
    }

    public static LegacyFixtureTypeMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static LegacyFixtureTypeMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      LegacyFixtureTypeMessage message = new LegacyFixtureTypeMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = EnumCodec.ReadLegacyFixtureType(_cgen_src, _cgen_offset, out fixtureType); // fixtureType
      return _cgen_offset;
    }

    /// <summary>
    /// ToBytes relies on this equalling the number of bytes WriteLegacyFixtureType writes for the
    /// same value.
    /// </summary>
    public int serialLength() {
      int length = 0;
      length += EnumCodec.SizeOfLegacyFixtureType(FixtureType); // fixtureType
      return length;
    }

    /// <summary>
    /// String concatenation prints the enum by its member name, or as its number when no named
    /// member matches.
    /// </summary>
    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "legacyFixtureType: ";
      _cgen_str += FixtureType; // fixtureType
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
