/// <summary>
/// Holds one TDMXTerminationOptions value and leaves its encoding to EnumCodec. serialize and
/// deserialize call the codec's write and read methods for that type. serialLength asks EnumCodec
/// for the size of the current Options, so the length of ToBytes' array follows the codec rather
/// than a fixed count. FromBytes fills a new instance through deserialize. TerminationSettings uses
/// the same codec calls and adds a state value after the options.
/// </summary>
public class DmxTerminationSetting : IRecordSerializer
{
  private EnumCodec.TDMXTerminationOptions _options  ;
  public EnumCodec.TDMXTerminationOptions Options
  {
    get { return _options  ; }
    set { _options  = value; }
  }

  public DmxTerminationSetting()
  {
  }

  public DmxTerminationSetting( EnumCodec.TDMXTerminationOptions options )
  {
    _options  = options;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteDmxTerminationOptions(_cgen_dest,_cgen_offset,Options );
    return _cgen_offset ;
  }
  public static DmxTerminationSetting FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static DmxTerminationSetting FromBytes( byte[] bytes, int offset )
  {
    DmxTerminationSetting _cgen_result = new DmxTerminationSetting();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadDmxTerminationOptions(_cgen_src,_cgen_offset,out _options );
    return _cgen_offset ;
  }
  public int serialLength()
  {
    int ret = 0;
    ret += EnumCodec.SizeOfDmxTerminationOptions(Options);
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(22241) ;
    ret_string += Options.ToString() ;
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
