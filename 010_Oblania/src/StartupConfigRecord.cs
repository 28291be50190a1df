/*
 * Stores a startup configuration value, 16-bit flags and a 32-bit timeout, and converts them to
 * and from bytes in that order. The configuration's encoding and size come from EnumCodec, and the
 * two numbers go through BigEndianCodec. serialLength adds the same three parts that serialize and
 * deserialize walk, so ToBytes can allocate an exact buffer.
 */
using System;
using System.Text;



/// <summary>
/// Startup configuration.
/// </summary>
public class StartupConfigRecord : IRecordSerializer
{
  private EnumCodec.TStartupConfig _config;
  private ushort _flags;
  private uint _timeout;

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

  public StartupConfigRecord()
  {
  }

  public StartupConfigRecord(EnumCodec.TStartupConfig config, ushort flags, uint timeout)
  {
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
  /// The flags start wherever the configuration encoding ends, and the timeout follows 2 bytes
  /// later.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteStartupConfig(_cgen_dest, _cgen_offset, this.Config);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Flags);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Timeout);
    return _cgen_offset;
  }

  public static StartupConfigRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static StartupConfigRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    StartupConfigRecord _cgen_var = new StartupConfigRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  /// <summary>
  /// The read order must mirror serialize; the returned offset points just past the timeout.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadStartupConfig(_cgen_src, _cgen_offset, out this._config);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this._flags);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._timeout);
    return _cgen_offset;
  }

  /// <summary>
  /// Example: if GetStartupConfigSize returns 1, the record takes 1 + 2 + 4 = 7 bytes.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += EnumCodec.GetStartupConfigSize(this.Config);
    _cgen_byte_count += 2; //ushort
    _cgen_byte_count += 4; //uint
    return _cgen_byte_count;
  }

  /// <summary>
  /// The flags and the timeout are formatted with different looked-up format strings (ids 23325 and
  /// 23549).
  /// </summary>
  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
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
