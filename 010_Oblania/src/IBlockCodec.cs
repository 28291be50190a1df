/// <summary>
/// Three int-returning members; Serialize and Deserialize take a byte array and an offset.
/// </summary>
public interface IBlockCodec {
  int Serialize(byte[] buffer, int offset);
  int SerialLength();
  int Deserialize(byte[] buffer, int offset);
}
