/// <summary>
/// Holds five numeric fields and converts them to and from a fixed 9-byte layout and a hex text
/// form. ToBytes sizes a buffer with serialLength and fills it through serialize. FromBytes builds
/// an empty instance and fills it through deserialize. serialize and deserialize visit the fields
/// in the same order, and each returns the offset just past what it handled, so calls can be
/// chained inside a larger buffer.
/// </summary>
public class ActionState : SerializableBase {
  private byte _action_ready_channel;
  /// <summary>action_ready_channel</summary>
  public byte ActionReadyChannel { get { return _action_ready_channel; } set { _action_ready_channel = value; } }
  private byte _hours_remaining;
  /// <summary>hours_remaining</summary>
  public byte HoursRemaining { get { return _hours_remaining; } set { _hours_remaining = value; } }
  private byte _color_index;
  /// <summary>color_index</summary>
  public byte ColorIndex { get { return _color_index; } set { _color_index = value; } }
  private uint _status;
  /// <summary>status</summary>
  public uint Status { get { return _status; } set { _status = value; } }
  private ushort _activeState;
  /// <summary>activeState</summary>
  public ushort ActiveState { get { return _activeState; } set { _activeState = value; } }

  public ActionState() {
  }
  public ActionState(
    byte n_action_ready_channel,
    byte n_hours_remaining,
    byte n_color_index,
    uint n_status,
    ushort n_activeState) {
    _action_ready_channel = n_action_ready_channel;
    _hours_remaining = n_hours_remaining;
    _color_index = n_color_index;
    _status = n_status;
    _activeState = n_activeState;
  }

  public byte[] ToBytes() {
    var ret = new byte[serialLength()];
    serialize(ret, 0);
    return ret;
  }
  /// <summary>
  /// Writes action_ready_channel, hours_remaining, color_index, status and activeState in that
  /// order, passing the offset returned by each PrimitiveCodec call into the next. The order must
  /// stay identical to deserialize, or every field after a change is read from the wrong bytes.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ActionReadyChannel);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, HoursRemaining);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ColorIndex);
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Status);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, ActiveState);
    return _cgen_offset;
  }
  public static ActionState FromBytes(byte[] _cgen_src) {
    return FromBytes(_cgen_src, 0);
  }
  public static ActionState FromBytes(byte[] _cgen_src, int _cgen_offset) {
    ActionState self = new ActionState();
    self.deserialize(_cgen_src, _cgen_offset);
    return self;
  }
  /// <summary>
  /// Fills the private fields directly through out parameters, reading in the same order serialize
  /// writes. For a buffer from ToBytes read at offset 0, it returns 9.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _action_ready_channel);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _hours_remaining);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _color_index);
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _status);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _activeState);
    return _cgen_offset;
  }
  /// <summary>
  /// Sum of the field widths, independent of the field values: three single bytes, a four-byte
  /// status and a two-byte activeState give 1 + 1 + 1 + 4 + 2 = 9.
  /// </summary>
  public int serialLength() {
    var ret = 0;
    ret += 1;
    ret += 1;
    ret += 1;
    ret += 4;
    ret += 2;
    return ret;
  }
  /// <summary>
  /// Prints each field as zero-padded lowercase hex sized to its width, so a status of 255 becomes
  /// 0x000000ff. The text ends with a newline.
  /// </summary>
  public override string ToString() {
    var ret = "{";
    ret += "action_ready_channel: ";
    ret += "0x" + ActionReadyChannel.ToString("x2");
    ret += ", ";
    ret += "hours_remaining: ";
    ret += "0x" + HoursRemaining.ToString("x2");
    ret += ", ";
    ret += "color_index: ";
    ret += "0x" + ColorIndex.ToString("x2");
    ret += ", ";
    ret += "status: ";
    ret += "0x" + Status.ToString("x8");
    ret += ", ";
    ret += "activeState: ";
    ret += "0x" + ActiveState.ToString("x4");
    ret += "}\n";
    return ret;
  }
}
