/*
 * Carries a startup command followed by the same configuration, flags and timeout fields as
 * StartupConfigRecord, and converts all four to and from bytes. Both enum values are encoded and
 * sized by EnumCodec, and the 16-bit flags and 32-bit timeout go through BigEndianCodec.
 * Everything after the command is laid out as in StartupConfigRecord.
 */
using System;
using System.Text;



public class StartupRecord2 : IRecordSerializer
{
  private EnumCodec.TStartupCmd _cmd;
  private EnumCodec.TStartupConfig _config;
  private ushort _flags;
  private uint _timeout;

  public EnumCodec.TStartupCmd Cmd
  {
    get { return _cmd; }
    set { _cmd = value; }
  }

  public EnumCodec.TStartupConfig Config
  {
    get { return _config; }
    set { _config = value; }
  }

  public ushort Flags
  {
    get { return _flags; }
    set { _flags = value; }
  }

  public uint Timeout
  {
    get { return _timeout; }
    set { _timeout = value; }
  }

  public StartupRecord2()
  {
  }

  public StartupRecord2(EnumCodec.TStartupCmd cmd, EnumCodec.TStartupConfig config, ushort flags, uint timeout)
  {
    _cmd = cmd;
    _config = config;
    _flags = flags;
    _timeout = timeout;
  }

  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  /// <summary>
  /// Each write starts at the offset returned by the one before, so the command's encoded size
  /// shifts every later field.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteStartupCommand(_cgen_dest, _cgen_offset, this.Cmd);
    _cgen_offset = EnumCodec.WriteStartupConfig(_cgen_dest, _cgen_offset, this.Config);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Flags);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Timeout);
    return _cgen_offset;
  }

  public static StartupRecord2 FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static StartupRecord2 FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    StartupRecord2 _cgen_var = new StartupRecord2();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  /// <summary>
  /// Reads the four fields back in write order and replaces the current values in place; the
  /// returned offset is the end of the record.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadStartupCommand(_cgen_src, _cgen_offset, out this._cmd);
    _cgen_offset = EnumCodec.ReadStartupConfig(_cgen_src, _cgen_offset, out this._config);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this._flags);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._timeout);
    return _cgen_offset;
  }

  /// <summary>
  /// Example: if the command and the configuration each encode to 1 byte, the total is 1 + 1 + 2 +
  /// 4 = 8 bytes.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += EnumCodec.GetStartupCommandSize(this.Cmd);
    _cgen_byte_count += EnumCodec.GetStartupConfigSize(this.Config);
    _cgen_byte_count += 2; //ushort
    _cgen_byte_count += 4; //uint
    return _cgen_byte_count;
  }

  /// <summary>
  /// Fields are joined with fragment 23589; the two enums use their own ToString, and the numbers
  /// use looked-up format strings.
  /// </summary>
  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(22058);
    _cgen_str += this.Cmd.ToString();
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20156);
    _cgen_str += this.Config.ToString();
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20161);
    _cgen_str += StringLookup.GetString(23326) + this.Flags.ToString(StringLookup.GetString(23325));
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20151);
    _cgen_str += StringLookup.GetString(23326) + this.Timeout.ToString(StringLookup.GetString(23549));
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
