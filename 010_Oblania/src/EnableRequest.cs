/// <summary>
/// Wraps one byte and encodes it as exactly one byte, so ToByteArray always yields a one-element
/// array and deserialize moves the offset forward by one. FromByteArrayAt reads that byte from the
/// given offset into a new instance.
/// </summary>
public class EnableRequest : SerializableBase {
  private byte enable;
  public byte Enable {
    get {
      return enable;
    }
    set {
      enable = value;
    }
  }
  public EnableRequest () {
  }
  public EnableRequest (byte param_enable) {
    enable = param_enable;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.WriteByte(_cgenDest, _cgenOffset, enable);
    return _cgenOffset;
  }

  public static EnableRequest FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static EnableRequest FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    EnableRequest retVal = new EnableRequest();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  /// <summary>
  /// Returns the offset one past the byte read, for callers that keep parsing the same buffer.
  /// </summary>
  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.ReadByte(_cgenSrc, _cgenOffset, out enable);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += 1;
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "enable: ";
    // Shown as two hex digits, so 1 prints as 0x01.
    outStr += "0x" + enable.ToString("x2");
    outStr += "}\n";
    return outStr;
  }
}
