/// <summary>
/// Pairs a fixture configuration with a set of color values and encodes them back to back,
/// configuration first. Both parts write, read and size themselves, so this class only chains their
/// offsets and adds their sizes. The parameterless constructor creates both parts so deserialize
/// can fill them in place.
/// </summary>
public class FixtureValuesMessage: SerializableBase {
    DmxFixtureConfig fixture;
    ColorValues values;

    public DmxFixtureConfig Fixture {
      get { return fixture; }
      set { fixture = value; }
    }

    public ColorValues Values {
      get { return values; }
      set { values = value; }
    }

    public FixtureValuesMessage() {
      fixture = new DmxFixtureConfig();
      values = new ColorValues();
    }


    /// <summary>
    /// Keeps both references as given. Every serialization method calls into them, so neither may
    /// be null.
    /// </summary>
    public FixtureValuesMessage(DmxFixtureConfig fixture, ColorValues values) {
      this.fixture = fixture;
      this.values = values;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = Fixture.WriteTo(_cgen_dest, _cgen_offset); // fixture
      _cgen_offset = Values.WriteTo(_cgen_dest, _cgen_offset); // values
      return _cgen_offset;
    }

    public static FixtureValuesMessage FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static FixtureValuesMessage FromBytesAt(byte[] bytes, int _cgen_offset) {
      FixtureValuesMessage message = new FixtureValuesMessage();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    /// <summary>
    /// Reads into the objects already held. After the two-argument constructor those are the
    /// caller's instances, and they are overwritten.
    /// </summary>
    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = Fixture.ReadFrom(_cgen_src, _cgen_offset); // fixture
      _cgen_offset = Values.ReadFrom(_cgen_src, _cgen_offset); // values
      return _cgen_offset;
    }

    /// <summary>
    /// ToBytes allocates exactly this many bytes, so each size must equal what the matching WriteTo
    /// writes.
    /// </summary>
    public int serialLength() {
      int length = 0;
      length += Fixture.GetSerializedSize(); // fixture
      length += Values.GetSize(); // values
      return length;
    }

    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "fixture: ";
      _cgen_str += Fixture; // fixture
      _cgen_str += ", ";
      _cgen_str += "values: ";
      _cgen_str += Values; // values
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
