/*
 * Carries one index byte followed by a nested ExecutionStatusReport, and converts the pair to
 * bytes and back. serialize and deserialize use the same order, index then Data, and each step
 * receives the offset the previous step returned. serialLength adds one for the index to Data's
 * own length, so ToByteArray can size its buffer exactly.
 */
using System;

public class IndexedPayload : SerializableBase {
  private byte index;
  private ExecutionStatusReport data;
  public byte Index {
    get {
      return index;
    } set {
      index = value;
    }
  }
  public ExecutionStatusReport Data {
    get {
      return data;
    } set {
      data = value;
    }
  }
  /// <summary>
  /// Data is created here because deserialize fills the existing Data in place rather than making a
  /// new one.
  /// </summary>
  public IndexedPayload() {
    this.data = new ExecutionStatusReport();
  }
  public IndexedPayload(byte index, ExecutionStatusReport data) {
    this.index = index;
    this.data = data;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Index);
    _cgen_offset = Data.serialize(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }
  public static IndexedPayload FromBytes(byte[] bytes) {
    return IndexedPayload.FromBytesAt(bytes, 0);
  }
  public static IndexedPayload FromBytesAt(byte[] bytes, int offset) {
    IndexedPayload _cgen_obj = new IndexedPayload();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out index);
    _cgen_offset = Data.deserialize(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }
  /// <summary>
  /// For a Data that reports 6 bytes this gives 7, with the index at offset 0 and Data starting at
  /// offset 1.
  /// </summary>
  public int serialLength() {
    int _cgen_count = 0;
    _cgen_count++;
    _cgen_count += Data.serialLength();
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    _cgen_string += "index: ";
    _cgen_string += "0x" + Index.ToString("x2");
    _cgen_string += ", ";
    _cgen_string += "data: ";
    _cgen_string += Data.ToString();
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
