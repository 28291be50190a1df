/// <summary>
/// Carries the same content as ColortuneRecord plus a 32-bit id placed between the
/// RatioLifetimeTable and the enabled byte, giving the layout table, id, enabled, then 32 reserved
/// bytes. Each write or read step hands its returned offset to the next, so the id starts wherever
/// the table's own encoding ends. FromBytes creates an empty instance and decodes into the objects
/// its default constructor allocated, and ToBytes sizes its buffer from serialLength before
/// writing.
/// </summary>
public class ColortuneRecordWithId : SerializableBase {
  public const uint ReservedLength = 32;
  private RatioLifetimeTable _colortune_save_data;
  /// <summary>colortune_save_data</summary>
  public RatioLifetimeTable ColortuneSaveData { get { return _colortune_save_data; } set { _colortune_save_data = value; } }
  private uint _id;
  /// <summary>id</summary>
  public uint Id { get { return _id; } set { _id = value; } }
  private byte _enabled;
  /// <summary>enabled</summary>
  public byte Enabled { get { return _enabled; } set { _enabled = value; } }
  /// <summary>
  /// Must hold at least 32 bytes: all three loops index 0 through 31 and throw
  /// IndexOutOfRangeException on a shorter array.
  /// </summary>
  private byte[] _reserved;
  /// <summary>reserved</summary>
  public byte[] Reserved { get { return _reserved; } set { _reserved = value; } }

  public ColortuneRecordWithId() {
    _colortune_save_data = new RatioLifetimeTable();
    // Pre-allocating the table and the 32-byte array lets deserialize read into them through
    // ReadFrom and out _reserved[i]; without this, FromBytes would hit a NullReferenceException.
    _reserved = new byte[ReservedLength];
  }
  public ColortuneRecordWithId(
    RatioLifetimeTable n_colortune_save_data,
    uint n_id,
    byte n_enabled,
    byte[] n_reserved) {
    _colortune_save_data = n_colortune_save_data;
    _id = n_id;
    _enabled = n_enabled;
    _reserved = n_reserved;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  /// <summary>
  /// Writes the table first, then the 4-byte id at the table's end offset, then enabled, then the
  /// reserved bytes. deserialize must mirror this order or every field after a change shifts.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = ColortuneSaveData.WriteTo(_cgen_dest, _cgen_offset);
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Id);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Enabled);
    for (int _cgen_i = 0; _cgen_i < ReservedLength; _cgen_i++) {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Reserved[_cgen_i]);
    }

    return _cgen_offset;
  }
  public static ColortuneRecordWithId FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static ColortuneRecordWithId FromBytes(byte[] _cgen_src, int _cgen_offset) {
    ColortuneRecordWithId self = new ColortuneRecordWithId();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = ColortuneSaveData.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _id);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _enabled);
    for (int _cgen_i = 0; _cgen_i < ReservedLength; _cgen_i++) {
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _reserved[_cgen_i]);
    }

    return _cgen_offset;
  }
  /// <summary>
  /// Fixed tail of 4 + 1 + 32 = 37 bytes after the table, four more than ColortuneRecord because of
  /// the id.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += ColortuneSaveData.GetSerializedSize();
    ret += 4;
    ret += 1;
    ret += 32;
    return ret;
  }
  public override string ToString() {
    var ret = "{";
    ret += "colortune_save_data: ";
    ret += ColortuneSaveData.ToString();
    ret += ", ";
    ret += "id: ";
    ret += "0x" + Id.ToString("x8");
    ret += ", ";
    ret += "enabled: ";
    ret += "0x" + Enabled.ToString("x2");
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
