/*
 * Carries a single index byte. serialize writes it and returns the offset moved on by one, and
 * deserialize reads it into the field. serialLength is always 1, so ToByteArray yields a
 * one-element array.
 */
using System;

public class ReservedIndexMessage : SerializableBase {
  private byte index;
  public byte Index {
    get {
      return index;
    } set {
      index = value;
    }
  }
  public ReservedIndexMessage() {
  }
  public ReservedIndexMessage(byte index) {
    this.index = index;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Index);
    return _cgen_offset;
  }
  public static ReservedIndexMessage FromBytes(byte[] bytes) {
    return ReservedIndexMessage.FromBytesAt(bytes, 0);
  }
  /// <summary>
  /// Reads at the given offset but returns only the object; for this one-byte message the next
  /// offset is offset + 1.
  /// </summary>
  public static ReservedIndexMessage FromBytesAt(byte[] bytes, int offset) {
    ReservedIndexMessage _cgen_obj = new ReservedIndexMessage();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out index);
    return _cgen_offset;
  }
  public int serialLength() {
    int _cgen_count = 0;
    _cgen_count++;
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    _cgen_string += "index: ";
    // Formats the index as two lowercase hex digits, for example 7 as 0x07.
    _cgen_string += "0x" + Index.ToString("x2");
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
