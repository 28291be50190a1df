/// <summary>
/// Holds a single status value for a timestamp store reply and encodes it only through EnumCodec's
/// write, read and size helpers. ToByteArray allocates exactly the size reported for the current
/// status before writing at offset 0. FromByteArrayAt decodes one status into a new instance, and
/// deserialize returns the offset after the status for callers that read further.
/// </summary>
public class StoreTimestampResponse : SerializableBase {
  private EnumCodec.StoreTimestampResponseStatus status;
  public EnumCodec.StoreTimestampResponseStatus Status {
    get {
      return status;
    }
    set {
      status = value;
    }
  }
  public StoreTimestampResponse () {
  }
  public StoreTimestampResponse (EnumCodec.StoreTimestampResponseStatus param_status) {
    status = param_status;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = EnumCodec.WriteStoreTimestampResponseStatus(_cgenDest, _cgenOffset, status);
    return _cgenOffset;
  }

  public static StoreTimestampResponse FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static StoreTimestampResponse FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    StoreTimestampResponse retVal = new StoreTimestampResponse();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = EnumCodec.ReadStoreTimestampResponseStatus(_cgenSrc, _cgenOffset, out status);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += EnumCodec.StoreTimestampResponseStatusSize(status);
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "status: ";
    // Prints the enum name rather than its numeric code.
    outStr += status.ToString();
    outStr += "}\n";
    return outStr;
  }
}
