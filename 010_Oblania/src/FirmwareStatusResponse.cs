/// <summary>
/// Holds a single EnumCodec firmware status value and encodes it entirely through EnumCodec's
/// write, read and size helpers. ToByteArray allocates exactly the size EnumCodec reports for the
/// current value and writes it at offset 0. FromByteArrayAt reads one value back into a new
/// instance.
/// </summary>
public class FirmwareStatusResponse : SerializableBase {
  private EnumCodec.TK3150FWStatus fwStatus;
  public EnumCodec.TK3150FWStatus FwStatus {
    get {
      return fwStatus;
    }
    set {
      fwStatus = value;
    }
  }
  public FirmwareStatusResponse () {
  }
  public FirmwareStatusResponse (EnumCodec.TK3150FWStatus param_fwStatus) {
    fwStatus = param_fwStatus;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = EnumCodec.WriteTK3150FWStatus(_cgenDest, _cgenOffset, fwStatus);
    return _cgenOffset;
  }

  public static FirmwareStatusResponse FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static FirmwareStatusResponse FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    FirmwareStatusResponse retVal = new FirmwareStatusResponse();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = EnumCodec.ReadTK3150FWStatus(_cgenSrc, _cgenOffset, out fwStatus);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    // The size is asked of EnumCodec for the current value rather than fixed here. That way
    // ToByteArray sizes its buffer from the same value that serialize then writes.
    serial_length += EnumCodec.TK3150FWStatusSize(fwStatus);
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "fwStatus: ";
    // Prints the enum's name through ToString rather than as a hex number, unlike the byte and
    // integer fields of the sibling messages.
    outStr += fwStatus.ToString();
    outStr += "}\n";
    return outStr;
  }
}
