/// <summary>
/// Pairs a RatioLifetimeTable with an enable byte and 32 reserved bytes and moves them to and from
/// a byte buffer. The table writes and reads itself at the start of the layout, and the enable byte
/// and the reserved bytes follow, with each step passing on the offset it returns. FromBytes
/// depends on the default constructor having created the table and the reserved array, because
/// deserialize fills those existing objects rather than creating new ones.
/// </summary>
public class ColortuneRecord : SerializableBase {
  public const uint ReservedLength = 32;
  private RatioLifetimeTable _colortune_save_data;
  /// <summary>colortune_save_data</summary>
  public RatioLifetimeTable ColortuneSaveData { get { return _colortune_save_data; } set { _colortune_save_data = value; } }
  private byte _enable;
  /// <summary>enable</summary>
  public byte Enable { get { return _enable; } set { _enable = value; } }
  /// <summary>
  /// Must hold at least ReservedLength bytes: serialize, deserialize and ToString index positions 0
  /// through 31 and throw IndexOutOfRangeException on a shorter array.
  /// </summary>
  private byte[] _reserved;
  /// <summary>reserved</summary>
  public byte[] Reserved { get { return _reserved; } set { _reserved = value; } }

  public ColortuneRecord() {
    _colortune_save_data = new RatioLifetimeTable();
    _reserved = new byte[ReservedLength];
  }
  public ColortuneRecord(
    RatioLifetimeTable n_colortune_save_data,
    byte n_enable,
    byte[] n_reserved) {
    _colortune_save_data = n_colortune_save_data;
    _enable = n_enable;
    _reserved = n_reserved;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = ColortuneSaveData.WriteTo(_cgen_dest, _cgen_offset);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Enable);
    for (int _cgen_i = 0; _cgen_i < ReservedLength; _cgen_i++) {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Reserved[_cgen_i]);
    }

    return _cgen_offset;
  }
  public static ColortuneRecord FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static ColortuneRecord FromBytes(byte[] _cgen_src, int _cgen_offset) {
    ColortuneRecord self = new ColortuneRecord();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    // Reads into the existing table instance, so ColortuneSaveData must not be null here; for
    // FromBytes the default constructor guarantees this.
    _cgen_offset = ColortuneSaveData.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _enable);
    for (int _cgen_i = 0; _cgen_i < ReservedLength; _cgen_i++) {
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _reserved[_cgen_i]);
    }

    return _cgen_offset;
  }
  /// <summary>
  /// Only the table part can vary in size; the rest adds 1 + 32 = 33 bytes after whatever
  /// GetSerializedSize reports.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += ColortuneSaveData.GetSerializedSize();
    ret += 1;
    ret += 32;
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "colortune_save_data: ";
    ret += ColortuneSaveData.ToString();
    ret += ", ";
    ret += "enable: ";
    ret += "0x" + Enable.ToString("x2");
    ret += ", ";
    ret += "reserved: ";
    { string _cgen_sep = "[";
    for (int _cgen_i = 0; _cgen_i < 32; _cgen_i++) {
      ret += _cgen_sep;
      ret += "0x" + Reserved[_cgen_i].ToString("x2");
      _cgen_sep = ", "; }
    ret += "]"; }
    ret += "}\n";
    return ret;
  }
}
