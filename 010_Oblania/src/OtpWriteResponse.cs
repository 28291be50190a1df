/// <summary>
/// Reports the outcome of an OTP write as an EnumCodec.OtpMtpStatus followed by a 16-bit OTP
/// address. The status goes through the EnumCodec helpers and the address through PrimitiveCodec,
/// with each call returning the offset for the next. deserialize reads them back in the same order.
/// </summary>
public class OtpWriteResponse : SerializableBase {
  private EnumCodec.OtpMtpStatus _write_status;
  /// <summary>write_status</summary>
  public EnumCodec.OtpMtpStatus WriteStatus { get { return _write_status; } set { _write_status = value; } }
  private ushort _otp_address;
  /// <summary>otp_address</summary>
  public ushort OtpAddress { get { return _otp_address; } set { _otp_address = value; } }

  public OtpWriteResponse() {
  }
  public OtpWriteResponse(
    EnumCodec.OtpMtpStatus n_write_status,
    ushort n_otp_address) {
    _write_status = n_write_status;
    _otp_address = n_otp_address;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, WriteStatus);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, OtpAddress);
    return _cgen_offset;
  }
  public static OtpWriteResponse FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static OtpWriteResponse FromBytes(byte[] _cgen_src, int _cgen_offset) {
    OtpWriteResponse self = new OtpWriteResponse();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  /// <summary>
  /// The address is read at whatever offset ReadOtpMtpStatus returns, so its position depends on
  /// how many bytes the status encoding used.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out _write_status);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _otp_address);
    return _cgen_offset;
  }
  /// <summary>
  /// The status size comes from EnumCodec for the current WriteStatus value, and 2 more bytes are
  /// added for the address.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += EnumCodec.SizeOfOtpMtpStatus(WriteStatus);
    ret += 2;
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "write_status: ";
    ret += WriteStatus.ToString();
    ret += ", ";
    ret += "otp_address: ";
    ret += "0x" + OtpAddress.ToString("x4");
    ret += "}\n";
    return ret;
  }
}
