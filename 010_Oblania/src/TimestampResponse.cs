/// <summary>
/// Carries one Timestamp and encodes it through that object's WriteTo, ReadFrom and ByteCount,
/// adding no bytes itself. Its encoding is therefore the Timestamp's one-byte length plus its
/// capped data. The parameterless constructor creates an empty Timestamp so FromByteArrayAt can
/// read into it, and the other constructor keeps the caller's object by reference.
/// </summary>
public class TimestampResponse : SerializableBase {
  private Timestamp timestamp;
  public Timestamp Timestamp {
    get {
      return timestamp;
    }
    set {
      timestamp = value;
    }
  }
  public TimestampResponse () {
    timestamp = new Timestamp();
  }
  public TimestampResponse (Timestamp param_timestamp) {
    timestamp = param_timestamp;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = timestamp.WriteTo(_cgenDest, _cgenOffset);
    return _cgenOffset;
  }

  public static TimestampResponse FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static TimestampResponse FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    TimestampResponse retVal = new TimestampResponse();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    // Reads into the existing Timestamp in place, so a reference obtained earlier from the
    // Timestamp property sees the new data.
    _cgenOffset = timestamp.ReadFrom(_cgenSrc, _cgenOffset);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += timestamp.ByteCount();
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "timestamp: ";
    outStr += timestamp.ToString();
    outStr += "}\n";
    return outStr;
  }
}
