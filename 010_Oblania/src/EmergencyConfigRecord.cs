/*
 * Wraps one emergency configuration value so it can be turned into bytes and back, leaving the
 * encoding, decoding and sizing of that value to EnumCodec. ToBytes asks serialLength for the
 * exact size and then fills a new buffer through serialize. The static readers build an empty
 * record and let deserialize overwrite its single field.
 */
using System;
using System.Text;



/// <summary>
/// Emergency configuration message.
/// </summary>
public class EmergencyConfigRecord : IRecordSerializer
{
  private EnumCodec.TEmergencyCfg _config;

  public EnumCodec.TEmergencyCfg Config
  {
    get { return _config; }
    set { _config = value; }
  }

  public EmergencyConfigRecord()
  {
  }

  public EmergencyConfigRecord(EnumCodec.TEmergencyCfg config)
  {
    _config = config;
  }

  /// <summary>
  /// The buffer length comes from serialLength, so serialize must write exactly that many bytes
  /// starting at offset 0.
  /// </summary>
  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteEmergencyConfig(_cgen_dest, _cgen_offset, this.Config);
    return _cgen_offset;
  }

  public static EmergencyConfigRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  /// <summary>
  /// The end offset returned by deserialize is dropped here; call deserialize directly when the
  /// position of the next record is needed.
  /// </summary>
  public static EmergencyConfigRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    EmergencyConfigRecord _cgen_var = new EmergencyConfigRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadEmergencyConfig(_cgen_src, _cgen_offset, out this._config);
    return _cgen_offset;
  }

  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += EnumCodec.GetEmergencyConfigSize(this.Config);
    return _cgen_byte_count;
  }

  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(20156);
    _cgen_str += this.Config.ToString();
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
