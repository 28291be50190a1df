/// <summary>
/// Three int-returning members; serialize and deserialize take a byte array and an offset.
/// </summary>
public interface SerializableBase {
  int serialize(byte[] _cgen_dest, int _cgen_offset);
  int serialLength();
  int deserialize(byte[] _cgen_src, int _cgen_offset);
}
