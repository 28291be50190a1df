/// <summary>
/// Pairs a TDMXTerminationOptions value with a TDMXTerminationState value and encodes both through
/// EnumCodec, options first and state second. serialize and deserialize must keep that order, since
/// each call starts at the offset returned by the one before it. serialLength adds the sizes
/// EnumCodec reports for the current Options and State, and ToBytes allocates exactly that many
/// bytes before writing at offset 0. FromBytes creates an instance and fills both fields by
/// deserialize. Options goes through the same codec call as in DmxTerminationSetting, so that
/// record's bytes equal the first part of these. ToString lists both enum names.
/// </summary>
public class TerminationSettings : IRecordSerializer
{
   private EnumCodec.TDMXTerminationOptions _options  ;
   private EnumCodec.TDMXTerminationState _state  ;
  public EnumCodec.TDMXTerminationOptions Options
  {
    get { return _options  ; }
    set { _options  = value; }
  }
  public EnumCodec.TDMXTerminationState State
  {
    get { return _state  ; }
    set { _state  = value; }
  }

  public TerminationSettings()
  {
  }

  public TerminationSettings( EnumCodec.TDMXTerminationOptions options, EnumCodec.TDMXTerminationState state )
  {
    _options  = options;
    _state  = state;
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
    _cgen_offset = EnumCodec.WriteDmxTerminationState(_cgen_dest,_cgen_offset,State );
    return _cgen_offset ;
  }
  public static TerminationSettings FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static TerminationSettings FromBytes( byte[] bytes, int offset )
  {
    TerminationSettings _cgen_result = new TerminationSettings();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadDmxTerminationOptions(_cgen_src,_cgen_offset,out _options );
    _cgen_offset = EnumCodec.ReadDmxTerminationState(_cgen_src,_cgen_offset,out _state );
    return _cgen_offset ;
  }
  public int serialLength()
  {
    int ret = 0;
    ret += EnumCodec.SizeOfDmxTerminationOptions(Options);
    ret += EnumCodec.SizeOfDmxTerminationState(State);
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(22241) ;
    ret_string += Options.ToString() ;
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(20185) ;
    ret_string += State.ToString() ;
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
