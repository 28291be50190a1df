/*
 * Encodes a variable-length byte string as a one-byte length followed by up to 32 (MaxLength) data
 * bytes, writing min(length, 32) of them. WriteTo, ReadFrom, ByteCount and ToString all apply that
 * cap, so they agree on how many bytes are on the wire. Unlike the message classes, it has no base
 * class and names its methods WriteTo, ReadFrom and ByteCount; the messages that embed it call
 * those methods.
 */
using System;

public class Timestamp {
  public const uint MaxLength = 32;
  private byte timestampLen;
  private byte[] timestamp;
  public byte Length {
    get {
      return timestampLen;
    }
    set {
      timestampLen = value;
    }
  }
  public byte[] TimestampBytes {
    get {
      return timestamp;
    }
    set {
      timestamp = value;
    }
  }
  public Timestamp () {
    timestamp = new byte[32];
  }
  /// <summary>
  /// Stores the caller's array by reference. It must hold at least min(length, 32) bytes for
  /// WriteTo and ToString to index.
  /// </summary>
  public Timestamp (byte param_timestampLen, byte[] param_timestamp) {
    timestampLen = param_timestampLen;
    timestamp = param_timestamp;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[ByteCount()];
    WriteTo(bytes, 0);
    return bytes;
  }

  public int WriteTo(byte[] _cgenDest, int _cgenOffset) {
    // The length byte is written unchanged even above 32, so a length of 40 still writes 40,
    // followed by 32 data bytes.
    _cgenOffset = PrimitiveCodec.WriteByte(_cgenDest, _cgenOffset, timestampLen);
    for (int i = 0; i < timestampLen && i < 32; i++){
      _cgenOffset = PrimitiveCodec.WriteByte(_cgenDest, _cgenOffset, timestamp[i]);
    }
    return _cgenOffset;
  }

  public static Timestamp FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static Timestamp FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    Timestamp retVal = new Timestamp();
    retVal.ReadFrom(_cgenSrc, _cgenOffset);
    return retVal;
  }

  /// <summary>
  /// Reads into the existing array, which holds 32 bytes when built by the parameterless
  /// constructor.
  /// </summary>
  public int ReadFrom(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.ReadByte(_cgenSrc, _cgenOffset, out timestampLen);
    for (int i = 0; i < timestampLen && i < 32; i++){
      _cgenOffset = PrimitiveCodec.ReadByte(_cgenSrc, _cgenOffset, out timestamp[i]);
    }
    return _cgenOffset;
  }

  public int ByteCount() {
    int serial_length = 0;
    serial_length += 1;
    // Example: length 5 gives 1 + 5 = 6 bytes, length 40 gives 1 + 32 = 33, and length 0 gives
    // just the 1-byte prefix.
    serial_length += 1 * (int)Math.Min(timestampLen, MaxLength);
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "length: ";
    outStr += "0x" + timestampLen.ToString("x2");
    outStr += ", ";
    outStr += "timestamp: ";
    string delim = "[";
    // This loop is bounded by the length and by 32, like WriteTo and ReadFrom.
    for (int byte_used_1 = 0; byte_used_1 < timestampLen && byte_used_1 < 32; byte_used_1++)
    {
      outStr += delim;
      outStr += "0x" + timestamp[byte_used_1].ToString("x2");
      delim = ", ";
    }
    outStr += "]";
    outStr += "}\n";
    return outStr;
  }
}
