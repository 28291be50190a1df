/// <summary>
/// Wraps one status value for a subtree store reply and encodes it entirely through EnumCodec. The
/// size comes from GetStoreXmlSubtreeDataResponseStatusSize, while writing and reading use the
/// matching Write and Read helpers. ToByteArray sizes its buffer from that length before serialize
/// writes at offset 0, and FromByteArrayAt decodes a status into a new instance from the given
/// offset.
/// </summary>
public class StoreXmlSubtreeDataResponse : SerializableBase {
  private EnumCodec.StoreXMLSubtreeDataResponseStatus status;
  public EnumCodec.StoreXMLSubtreeDataResponseStatus Status {
    get {
      return status;
    }
    set {
      status = value;
    }
  }
  public StoreXmlSubtreeDataResponse () {
  }
  public StoreXmlSubtreeDataResponse (EnumCodec.StoreXMLSubtreeDataResponseStatus param_status) {
    status = param_status;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = EnumCodec.WriteStoreXmlSubtreeDataResponseStatus(_cgenDest, _cgenOffset, status);
    return _cgenOffset;
  }

  public static StoreXmlSubtreeDataResponse FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static StoreXmlSubtreeDataResponse FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    StoreXmlSubtreeDataResponse retVal = new StoreXmlSubtreeDataResponse();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  /// <summary>
  /// Returns the offset past the status, which FromByteArrayAt discards. Call this method directly
  /// when more data follows in the same buffer.
  /// </summary>
  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = EnumCodec.ReadStoreXmlSubtreeDataResponseStatus(_cgenSrc, _cgenOffset, out status);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += EnumCodec.GetStoreXmlSubtreeDataResponseStatusSize(status);
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "status: ";
    outStr += status.ToString();
    outStr += "}\n";
    return outStr;
  }
}
