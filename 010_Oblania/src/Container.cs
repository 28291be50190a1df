/*
 * Declares more wire messages that follow the same
 * serialLength/serialize/deserialize/ToBytes/FromBytes pattern: a wrapper that forwards everything
 * to a TesterPacket, an I2C read request, and an OtpMtp read response and write request that carry
 * a length field followed by up to 32 data bytes. In the two data-bearing types the length field
 * is encoded exactly as given, while the byte loops and serialLength both stop at 32, so the
 * header can state more bytes than actually follow it. Each decoder relies on the default
 * constructor having allocated the 32-byte Data buffer it reads into.
 */
using System;
using System.Linq;

/// <summary>
/// Adds no bytes of its own: size, encoding and decoding all forward to the wrapped TesterPacket.
/// </summary>
public class CommandWrapper2 : SerializableBase {
private TesterPacket  _command;
public TesterPacket Command {
  get {
    return _command;
  }
  set {
    _command = value;
  }
}

    

  /// <summary>
  /// Allocates the packet so that deserialize, reached through FromBytesAt, has an object to fill.
  /// </summary>
  public CommandWrapper2() {
  _command = new TesterPacket();
}

public CommandWrapper2(TesterPacket command) {
  _command = command;
}

public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = _command.Serialize(_cgen_dest, _cgen_offset);
  return _cgen_offset;
}

public static CommandWrapper2 FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

public static CommandWrapper2 FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  CommandWrapper2 newObj = new CommandWrapper2();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  _cgen_offset = _command.Deserialize(_cgen_src, _cgen_offset);
  return _cgen_offset;
}

public int serialLength() {
  int length = 0;
  length += _command.SerialLength();
  return length;
}

public override string ToString() {
  string s = "{";
  s += "command: ";
  s += _command.ToString();
  s += "}\n";
  return s;
}
}

/// <summary>
/// Fixed five-byte layout: the one-byte I2C address, then the two UInt16 fields, so ToBytes always
/// returns a 5-element array.
/// </summary>
public class I2cReadRequest : SerializableBase {
private byte  _i2c_address;
private UInt16  _idata_address;
private UInt16  _read_length;
public byte I2cAddress {
  get {
    return _i2c_address;
  }
  set {
    _i2c_address = value;
  }
}

public UInt16 IdataAddress {
  get {
    return _idata_address;
  }
  set {
    _idata_address = value;
  }
}

public UInt16 ReadLength {
  get {
    return _read_length;
  }
  set {
    _read_length = value;
  }
}

    

  public I2cReadRequest() {
}

public I2cReadRequest(byte i2c_address, UInt16 idata_address, UInt16 read_length) {
  _i2c_address = i2c_address;
  _idata_address = idata_address;
  _read_length = read_length;
}

public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

/// <summary>
/// The field order here is the wire order and must match deserialize; the byte order of each UInt16
/// is whatever PrimitiveCodec uses.
/// </summary>
public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, _i2c_address);
  _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, _idata_address);
  _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, _read_length);
  return _cgen_offset;
}

public static I2cReadRequest FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

public static I2cReadRequest FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  I2cReadRequest newObj = new I2cReadRequest();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _i2c_address);
  _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _idata_address);
  _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _read_length);
  return _cgen_offset;
}

public int serialLength() {
  int length = 0;
  length += sizeof(byte);
  length += sizeof(UInt16);
  length += sizeof(UInt16);
  return length;
}

public override string ToString() {
  string s = "{";
  s += "i2c_address: ";
  s += "0x" + _i2c_address.ToString("x2");
  s += ", ";
  s += "idata_address: ";
  s += "0x" + _idata_address.ToString("x4");
  s += ", ";
  s += "read_length: ";
  s += "0x" + _read_length.ToString("x4");
  s += "}\n";
  return s;
}
}

public class OtpMtpReadResponse : SerializableBase {
/// <summary>
/// Sets both the capacity of Data and the cap applied when encoding, decoding and sizing. The loops
/// repeat it as the literal 32, so the constant and the literal must change together.
/// </summary>
public const UInt32 MaxDataLength = 32;
    private EnumCodec.OtpMtpStatus _read_status;
private UInt16  _idata_address;
/// <summary>
/// Declared as a byte, so it can claim up to 255 bytes even though at most 32 are carried.
/// </summary>
private byte  _data_length;
private byte[]  _data;
public EnumCodec.OtpMtpStatus ReadStatus {
  get {
    return _read_status;
  }
  set {
    _read_status = value;
  }
}

public UInt16 IdataAddress {
  get {
    return _idata_address;
  }
  set {
    _idata_address = value;
  }
}

public byte DataLength {
  get {
    return _data_length;
  }
  set {
    _data_length = value;
  }
}

public byte[] Data {
  get {
    return _data;
  }
  set {
    _data = value;
  }
}

    

  /// <summary>
  /// Preallocates the full 32-byte buffer that deserialize reads into, so FromBytesAt never needs
  /// to resize Data.
  /// </summary>
  public OtpMtpReadResponse() {
  _data = new byte[MaxDataLength];
}

/// <summary>
/// Data is stored by reference as given. Serialize indexes it up to min(data_length, 32), so it
/// must be at least that long.
/// </summary>
public OtpMtpReadResponse(EnumCodec.OtpMtpStatus read_status, UInt16 idata_address, byte data_length, byte[] data) {
  _read_status = read_status;
  _idata_address = idata_address;
  _data_length = data_length;
  _data = data;
}

public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, _read_status);
  _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, _idata_address);
  _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, _data_length);
  // The length byte above is written as is, but this loop stops at 32; e.g. a data_length of 40
  // writes a header saying 40 followed by 32 data bytes.
  for (int _cgen_i0 = 0; _cgen_i0 < _data_length && _cgen_i0 < 32; _cgen_i0++) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, _data[_cgen_i0]);
  }
  return _cgen_offset;
}

public static OtpMtpReadResponse FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

public static OtpMtpReadResponse FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  OtpMtpReadResponse newObj = new OtpMtpReadResponse();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out _read_status);
  _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _idata_address);
  _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _data_length);
  // Reads min(data_length, 32) bytes into the preallocated buffer. With a header of 40, the last 8
  // bytes in the source are left unread and the returned offset stops before them.
  for (int _cgen_i0 = 0; _cgen_i0 < _data_length && _cgen_i0 < 32; _cgen_i0++) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _data[_cgen_i0]);
  }
  return _cgen_offset;
}

public int serialLength() {
  int length = 0;
  length += EnumCodec.SizeOfOtpMtpStatus(_read_status);
  length += sizeof(UInt16);
  length += sizeof(byte);
  // Matches the loop cap: DataLength 4 gives status size + 2 + 1 + 4, and DataLength 40 gives
  // status size + 2 + 1 + 32.
  length += (int)(Math.Min(DataLength, MaxDataLength));
  return length;
}

public override string ToString() {
  string s = "{";
  s += "read_status: ";
  s += _read_status.ToString();
  s += ", ";
  s += "idata_address: ";
  s += "0x" + _idata_address.ToString("x4");
  s += ", ";
  s += "data_length: ";
  s += "0x" + _data_length.ToString("x2");
  s += ", ";
  s += "data: ";
  string _cgen_sep2 = "[";
  // This loop runs to _data_length with no 32 cap, so it needs Data to hold at least DataLength
  // entries.
  for (int _cgen_i0 = 0; _cgen_i0 < _data_length; _cgen_i0++) {
    s += _cgen_sep2;
    s += "0x" + _data[_cgen_i0].ToString("x2");
    _cgen_sep2 = ", ";
  }
  s += "]";
  s += "}\n";
  return s;
}
}

/// <summary>
/// Same shape as OtpMtpReadResponse, but the header is an I2C address byte, an address and a UInt16
/// write length instead of a status and a byte length.
/// </summary>
public class OtpMtpWriteRequest : SerializableBase {
public const UInt32 MaxDataLength = 32;
    private byte _i2c_address;
private UInt16  _idata_address;
private UInt16  _write_length;
private byte[]  _data;
public byte I2cAddress {
  get {
    return _i2c_address;
  }
  set {
    _i2c_address = value;
  }
}

public UInt16 IdataAddress {
  get {
    return _idata_address;
  }
  set {
    _idata_address = value;
  }
}

public UInt16 WriteLength {
  get {
    return _write_length;
  }
  set {
    _write_length = value;
  }
}

public byte[] Data {
  get {
    return _data;
  }
  set {
    _data = value;
  }
}

    

  public OtpMtpWriteRequest() {
  _data = new byte[MaxDataLength];
}

/// <summary>
/// Data is kept by reference; serialize reads min(write_length, 32) entries from it.
/// </summary>
public OtpMtpWriteRequest(byte i2c_address, UInt16 idata_address, UInt16 write_length, byte[] data) {
  _i2c_address = i2c_address;
  _idata_address = idata_address;
  _write_length = write_length;
  _data = data;
}

public byte[] ToBytes() {
  byte[] buf = new byte[serialLength()];
  serialize(buf, 0);
  return buf;
}

public int serialize(byte[] _cgen_dest, int _cgen_offset) {
  _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, _i2c_address);
  _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, _idata_address);
  _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, _write_length);
  // The UInt16 length allows values up to 65535, but only the first 32 bytes are written, matching
  // serialLength.
  for (int _cgen_i0 = 0; _cgen_i0 < _write_length && _cgen_i0 < 32; _cgen_i0++) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, _data[_cgen_i0]);
  }
  return _cgen_offset;
}

public static OtpMtpWriteRequest FromBytes(byte[] _cgen_src) {
  return FromBytesAt(_cgen_src, 0);
}

public static OtpMtpWriteRequest FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
  OtpMtpWriteRequest newObj = new OtpMtpWriteRequest();
  newObj.deserialize(_cgen_src, _cgen_offset);
  return newObj;
}

public int deserialize(byte[] _cgen_src, int _cgen_offset) {
  _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _i2c_address);
  _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _idata_address);
  _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _write_length);
  // Fills the buffer allocated by the default constructor, reading at most 32 bytes whatever the
  // decoded length says.
  for (int _cgen_i0 = 0; _cgen_i0 < _write_length && _cgen_i0 < 32; _cgen_i0++) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _data[_cgen_i0]);
  }
  return _cgen_offset;
}

public int serialLength() {
  int length = 0;
  length += sizeof(byte);
  length += sizeof(UInt16);
  length += sizeof(UInt16);
  // Example: WriteLength 10 gives 1 + 2 + 2 + 10 = 15 bytes, and WriteLength 100 gives 5 + 32 =
  // 37.
  length += (int)(Math.Min(WriteLength, MaxDataLength));
  return length;
}

public override string ToString() {
  string s = "{";
  s += "i2c_address: ";
  s += "0x" + _i2c_address.ToString("x2");
  s += ", ";
  s += "idata_address: ";
  s += "0x" + _idata_address.ToString("x4");
  s += ", ";
  s += "write_length: ";
  s += "0x" + _write_length.ToString("x4");
  s += ", ";
  s += "data: ";
  string _cgen_sep2 = "[";
  // Walks all _write_length entries without the 32 cap, so Data must be at least WriteLength long
  // for this to succeed.
  for (int _cgen_i0 = 0; _cgen_i0 < _write_length; _cgen_i0++) {
    s += _cgen_sep2;
    s += "0x" + _data[_cgen_i0].ToString("x2");
    _cgen_sep2 = ", ";
  }
  s += "]";
  s += "}\n";
  return s;
}
}
