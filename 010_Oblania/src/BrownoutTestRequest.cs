/// <summary>
/// Carries two raw byte settings and encodes them as exactly two bytes, forceBrownout first and
/// testMode second. ToByteArray sizes a buffer from serialLength and fills it through serialize.
/// FromByteArrayAt creates a blank instance and lets deserialize read the bytes back in the same
/// order.
/// </summary>
public class BrownoutTestRequest : SerializableBase {
  private byte forceBrownout;
  private byte testMode;
  public byte ForceBrownout {
    get {
      return forceBrownout;
    }
    set {
      forceBrownout = value;
    }
  }
  public byte TestMode {
    get {
      return testMode;
    }
    set {
      testMode = value;
    }
  }
  public BrownoutTestRequest () {
  }
  public BrownoutTestRequest (byte param_forceBrownout, byte param_testMode) {
    forceBrownout = param_forceBrownout;
    testMode = param_testMode;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.WriteByte(_cgenDest, _cgenOffset, forceBrownout);
    _cgenOffset = PrimitiveCodec.WriteByte(_cgenDest, _cgenOffset, testMode);
    return _cgenOffset;
  }

  public static BrownoutTestRequest FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static BrownoutTestRequest FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    BrownoutTestRequest retVal = new BrownoutTestRequest();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  /// <summary>
  /// Reads the two bytes in the order serialize wrote them and returns the offset two past the
  /// start, which a caller can use to keep parsing the same buffer.
  /// </summary>
  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.ReadByte(_cgenSrc, _cgenOffset, out forceBrownout);
    _cgenOffset = PrimitiveCodec.ReadByte(_cgenSrc, _cgenOffset, out testMode);
    return _cgenOffset;
  }

  /// <summary>
  /// Always 2, since both fields are single bytes with no length prefix.
  /// </summary>
  public int serialLength() {
    int serial_length = 0;
    serial_length += 1;
    serial_length += 1;
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "forceBrownout: ";
    outStr += "0x" + forceBrownout.ToString("x2");
    outStr += ", ";
    outStr += "testMode: ";
    outStr += "0x" + testMode.ToString("x2");
    outStr += "}\n";
    return outStr;
  }
}
