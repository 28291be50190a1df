/*
 * Encodes a request made of a one-byte I2C address, a 16-bit OTP address, a 16-bit length and a
 * variable run of data bytes. The payload count is WriteLength capped at MaxDataLength. serialize,
 * deserialize, serialLength and ToString all apply that same cap, so sizes and offsets agree. The
 * length field is written as given, even when it exceeds the number of data bytes that follow.
 */
using System;

public class OtpWriteRequest : SerializableBase {
  public const uint MaxDataLength = 32;
  private byte _i2c_address;
  /// <summary>i2c_address</summary>
  public byte I2cAddress { get { return _i2c_address; } set { _i2c_address = value; } }
  private ushort _otp_address;
  /// <summary>otp_address</summary>
  public ushort OtpAddress { get { return _otp_address; } set { _otp_address = value; } }
  private ushort _write_length;
  /// <summary>write_length</summary>
  public ushort WriteLength { get { return _write_length; } set { _write_length = value; } }
  /// <summary>
  /// Must hold at least min(WriteLength, 32) bytes for serialize and ToString. The default
  /// constructor allocates the full 32 so that deserialize can fill any capped count in place.
  /// </summary>
  private byte[] _data;
  /// <summary>data</summary>
  public byte[] Data { get { return _data; } set { _data = value; } }

  public OtpWriteRequest() {
    _data = new byte[MaxDataLength];
  }
  public OtpWriteRequest(
    byte n_i2c_address,
    ushort n_otp_address,
    ushort n_write_length,
    byte[] n_data) {
    _i2c_address = n_i2c_address;
    _otp_address = n_otp_address;
    _write_length = n_write_length;
    _data = n_data;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, I2cAddress);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, OtpAddress);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, WriteLength);
    // With WriteLength 3, this writes Data[0] through Data[2]; with WriteLength 40, it stops after
    // 32 bytes while the header still says 40.
    for (int _cgen_i = 0; _cgen_i < WriteLength && _cgen_i < MaxDataLength; _cgen_i++) {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Data[_cgen_i]);
    }

    return _cgen_offset;
  }
  public static OtpWriteRequest FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static OtpWriteRequest FromBytes(byte[] _cgen_src, int _cgen_offset) {
    OtpWriteRequest self = new OtpWriteRequest();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _i2c_address);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _otp_address);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _write_length);
    // The count comes from the length just read, so a zero length reads no data and leaves every
    // slot of Data unchanged.
    for (int _cgen_i = 0; _cgen_i < WriteLength && _cgen_i < MaxDataLength; _cgen_i++) {
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _data[_cgen_i]);
    }

    return _cgen_offset;
  }
  public int serialLength() {
    var ret = 0;
    ret += 1;
    ret += 2;
    ret += 2;
    // WriteLength 5 gives 1 + 2 + 2 + 5 = 10 bytes; WriteLength 100 is capped to 32, giving 37.
    ret += (int)Math.Min(WriteLength, MaxDataLength);
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "i2c_address: ";
    ret += "0x" + I2cAddress.ToString("x2");
    ret += ", ";
    ret += "otp_address: ";
    ret += "0x" + OtpAddress.ToString("x4");
    ret += ", ";
    ret += "write_length: ";
    ret += "0x" + WriteLength.ToString("x4");
    ret += ", ";
    ret += "data: ";
    { string _cgen_sep = "[";
    for (int _cgen_i = 0; _cgen_i < WriteLength && _cgen_i < MaxDataLength; _cgen_i++) {
      ret += _cgen_sep;
      ret += "0x" + Data[_cgen_i].ToString("x2");
      _cgen_sep = ", "; }
    ret += "]"; }
    ret += "}\n";
    return ret;
  }
}
