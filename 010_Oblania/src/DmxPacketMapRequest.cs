/*
 * Encodes a packet mode, a count and a list of ushort map entries, in that order: mode, 16-bit
 * count, then the entries. The number of entries written or read is capped at 513
 * (MaxPackedLength). serialize, deserialize, serialLength and ToString all apply the same
 * min(size, 513) bound, so they agree on how much of the array goes on the wire. The parameterless
 * constructor allocates a 513-entry array so deserialize can fill it in place.
 */
using System;

/// <summary>
/// The count field and the array are independent. Size decides how many entries are encoded, not
/// the array's length.
/// </summary>
public class DmxPacketMapRequest : SerializableBase {
  public const uint MaxPackedLength = 513;
  private EnumCodec.TDMXPacketMode packetMode;
  private ushort size;
  private ushort[] packedToDMXMap;
  public EnumCodec.TDMXPacketMode PacketMode {
    get {
      return packetMode;
    }
    set {
      packetMode = value;
    }
  }
  public ushort Size {
    get {
      return size;
    }
    set {
      size = value;
    }
  }
  public ushort[] PackedToDmxMap {
    get {
      return packedToDMXMap;
    }
    set {
      packedToDMXMap = value;
    }
  }
  public DmxPacketMapRequest () {
    packedToDMXMap = new ushort[513];
  }
  /// <summary>
  /// Stores the caller's array reference without copying it. The array needs at least min(size,
  /// 513) entries for serialize and ToString to index.
  /// </summary>
  public DmxPacketMapRequest (EnumCodec.TDMXPacketMode param_packetMode, ushort param_size, ushort[] param_packedToDMXMap) {
    packetMode = param_packetMode;
    size = param_size;
    packedToDMXMap = param_packedToDMXMap;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = EnumCodec.WriteTDMXPacketMode(_cgenDest, _cgenOffset, packetMode);
    // The size field is written as given, even above 513. A size of 600 still puts 600 in the
    // count, while only 513 entries follow.
    _cgenOffset = PrimitiveCodec.WriteUInt16(_cgenDest, _cgenOffset, size);
    for (int i = 0; i < size && i < 513; i++){
      _cgenOffset = PrimitiveCodec.WriteUInt16(_cgenDest, _cgenOffset, packedToDMXMap[i]);
    }
    return _cgenOffset;
  }

  public static DmxPacketMapRequest FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static DmxPacketMapRequest FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    DmxPacketMapRequest retVal = new DmxPacketMapRequest();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  /// <summary>
  /// Fills the existing packedToDMXMap in place, so it must hold at least min(size, 513) entries.
  /// The instance made by FromByteArrayAt has 513.
  /// </summary>
  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = EnumCodec.ReadTDMXPacketMode(_cgenSrc, _cgenOffset, out packetMode);
    _cgenOffset = PrimitiveCodec.ReadUInt16(_cgenSrc, _cgenOffset, out size);
    for (int i = 0; i < size && i < 513; i++){
      _cgenOffset = PrimitiveCodec.ReadUInt16(_cgenSrc, _cgenOffset, out packedToDMXMap[i]);
    }
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += EnumCodec.TDMXPacketModeSize(packetMode);
    serial_length += 2;
    // Example: size 600 gives min(600, 513) = 513 entries, so the length is the mode size plus 2
    // plus 1026 bytes. Size 0 gives only the mode and the count.
    serial_length += 2 * (int)Math.Min(size, MaxPackedLength);
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "packetMode: ";
    outStr += packetMode.ToString();
    outStr += ", ";
    outStr += "size: ";
    outStr += "0x" + size.ToString("x4");
    outStr += ", ";
    outStr += "packedToDMXMap: ";
    string delim = "[";
    // This loop is bounded by size and by 513.
    for (int byte_used_1 = 0; byte_used_1 < size && byte_used_1 < 513; byte_used_1++)
    {
      outStr += delim;
      outStr += "0x" + packedToDMXMap[byte_used_1].ToString("x4");
      delim = ", ";
    }
    outStr += "]";
    outStr += "}\n";
    return outStr;
  }
}
