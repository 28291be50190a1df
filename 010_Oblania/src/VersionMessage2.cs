/*
 * Wraps a DeviceHardwareVersion as a message, delegating encoding, decoding, sizing and text to
 * that value's Write, Read, GetSize and ToString, with no framing of its own.
 */
using System;

public class VersionMessage2 : SerializableBase {
  private DeviceHardwareVersion _version;
  /// <summary>version</summary>
  public DeviceHardwareVersion Version { get { return _version; } set { _version = value; } }

  /// <summary>
  /// Allocating the version here lets FromBytes decode through Read on an existing object instead
  /// of a null reference.
  /// </summary>
  public VersionMessage2() {
    _version = new DeviceHardwareVersion();
  }
  public VersionMessage2(
    DeviceHardwareVersion n_version) {
    _version = n_version;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = Version.Write(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }
  public static VersionMessage2 FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static VersionMessage2 FromBytes(byte[] _cgen_src, int _cgen_offset) {
    VersionMessage2 self = new VersionMessage2();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = Version.Read(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }
  /// <summary>
  /// The message is exactly as long as the version block reports, so ToBytes leaves no spare bytes.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += Version.GetSize();
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "version: ";
    ret += Version.ToString();
    ret += "}\n";
    return ret;
  }
}
