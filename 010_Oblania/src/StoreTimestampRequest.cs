/// <summary>
/// Encodes an options enum followed by two length-prefixed Timestamp values, previous then new,
/// feeding the offset from each write into the next. Each Timestamp handles its own bytes through
/// WriteTo, ReadFrom and ByteCount, so this class only fixes their order and adds up their lengths.
/// The parameterless constructor creates both Timestamp objects so FromByteArrayAt can read into
/// them.
/// </summary>
public class StoreTimestampRequest : SerializableBase {
  private EnumCodec.StoreTimestampOptions options;
  private Timestamp previousTimestamp;
  private Timestamp newTimestamp;
  public EnumCodec.StoreTimestampOptions Options {
    get {
      return options;
    }
    set {
      options = value;
    }
  }
  public Timestamp PreviousTimestamp {
    get {
      return previousTimestamp;
    }
    set {
      previousTimestamp = value;
    }
  }
  public Timestamp NewTimestamp {
    get {
      return newTimestamp;
    }
    set {
      newTimestamp = value;
    }
  }
  public StoreTimestampRequest () {
    previousTimestamp = new Timestamp();
    newTimestamp = new Timestamp();
  }
  public StoreTimestampRequest (EnumCodec.StoreTimestampOptions param_options, Timestamp param_previousTimestamp, Timestamp param_newTimestamp) {
    options = param_options;
    previousTimestamp = param_previousTimestamp;
    newTimestamp = param_newTimestamp;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = EnumCodec.WriteStoreTimestampOptions(_cgenDest, _cgenOffset, options);
    // previousTimestamp must come before newTimestamp, here and in deserialize. Each is
    // length-prefixed, so reading them in a different order would misplace both.
    _cgenOffset = previousTimestamp.WriteTo(_cgenDest, _cgenOffset);
    _cgenOffset = newTimestamp.WriteTo(_cgenDest, _cgenOffset);
    return _cgenOffset;
  }

  public static StoreTimestampRequest FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static StoreTimestampRequest FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    StoreTimestampRequest retVal = new StoreTimestampRequest();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = EnumCodec.ReadStoreTimestampOptions(_cgenSrc, _cgenOffset, out options);
    // Where newTimestamp starts depends on the length byte read for previousTimestamp. The two
    // reads therefore cannot be reordered or done from fixed offsets.
    _cgenOffset = previousTimestamp.ReadFrom(_cgenSrc, _cgenOffset);
    _cgenOffset = newTimestamp.ReadFrom(_cgenSrc, _cgenOffset);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += EnumCodec.StoreTimestampOptionsSize(options);
    // Example: timestamps of length 5 and 40 add 6 and 33 bytes, because each adds one length byte
    // plus at most 32 data bytes.
    serial_length += previousTimestamp.ByteCount();
    serial_length += newTimestamp.ByteCount();
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "options: ";
    outStr += options.ToString();
    outStr += ", ";
    outStr += "previousTimestamp: ";
    outStr += previousTimestamp.ToString();
    outStr += ", ";
    outStr += "newTimestamp: ";
    outStr += newTimestamp.ToString();
    outStr += "}\n";
    return outStr;
  }
}
