/// <summary>
/// A tagged entry: a configuration-type code followed by a chunk whose layout depends on that code.
/// </summary>
public class ConfigEntry : IRecordSerializer
{
  private EnumCodec . TArtNetConfigurationType _configType  ;
  private IChunkSerializer _data ;
  public EnumCodec . TArtNetConfigurationType ConfigType
  {
    get { return _configType  ; }
    set { _configType  = value; }
  }
  public IChunkSerializer Data
  {
    get { return _data; }
    set { _data = value; }
  }
  // Accessor for the discriminated union
  public DmxHeader DmxData
  {
    get { return _data as DmxHeader; }
  }

  public ConfigEntry()
  {
  }

  public ConfigEntry( EnumCodec . TArtNetConfigurationType configType, IChunkSerializer data )
  {
    _configType  = configType;
    _data = data;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  /// <summary>
  /// The type code is written first, so a reader can choose the chunk type before reading the
  /// chunk. A null Data writes only the type code.
  /// </summary>
  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteTArtNetConfigurationType(_cgen_dest,_cgen_offset,ConfigType );
    if( Data != null )
      _cgen_offset = Data . WriteChunk(_cgen_dest,_cgen_offset);
    return _cgen_offset ;
  }
  public static ConfigEntry FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static ConfigEntry FromBytes( byte[] bytes, int offset )
  {
    ConfigEntry _cgen_result = new ConfigEntry();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  /// <summary>
  /// Only the artdmx type creates and reads a DmxHeader. For any other type nothing more is read,
  /// and Data keeps its previous value.
  /// </summary>
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadTArtNetConfigurationType(_cgen_src,_cgen_offset,out _configType );
    EnumCodec . TArtNetConfigurationType _cgen_ref_kind = ConfigType;
    if( _cgen_ref_kind == EnumCodec . TArtNetConfigurationType.kArtNetConfig_artdmx )
    {
      _data = new DmxHeader() ;
      _cgen_offset = Data . ReadChunk(_cgen_src,_cgen_offset);
    }
    return _cgen_offset ;
  }
  /// <summary>
  /// The length of the type code comes from EnumCodec, plus the chunk's own length; a null Data
  /// adds nothing.
  /// </summary>
  public int serialLength()
  {
    int ret = 0;
    ret += EnumCodec.GetTArtNetConfigurationTypeSize(ConfigType);
    if( Data != null )
      ret += Data . ChunkLength();
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(31716) ;
    ret_string += ConfigType.ToString() ;
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(31721) ;
    if( Data != null )
      ret_string += Data.ToString() ;
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
