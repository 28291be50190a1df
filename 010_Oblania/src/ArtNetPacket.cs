/// <summary>
/// Wraps a single RangeRecord and hands all encoding to it. ToBytes sizes a new array with
/// serialLength, which is Payload.GetSize, and serialize passes that array and offset 0 to
/// Payload.WriteTo. FromBytes starts from a fresh RangeRecord and lets deserialize fill it through
/// Payload.ReadFrom. Both return the next offset. ToString puts Payload's text between lookup
/// strings. Every method dereferences Payload without a check.
/// </summary>
public class ArtNetPacket : IRecordSerializer
{
  private RangeRecord _payload ;
  public RangeRecord Payload
  {
    get { return _payload ; }
    set { _payload = value; }
  }

  public ArtNetPacket()
  {
    _payload = new RangeRecord();
  }

  public ArtNetPacket( RangeRecord payload )
  {
    _payload = payload;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = Payload.WriteTo(_cgen_dest,_cgen_offset);
    return _cgen_offset ;
  }
  public static ArtNetPacket FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static ArtNetPacket FromBytes( byte[] bytes, int offset )
  {
    ArtNetPacket _cgen_result = new ArtNetPacket();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = Payload.ReadFrom(_cgen_src,_cgen_offset);
    return _cgen_offset ;
  }

  public int serialLength()
  {
    int ret = 0;
    ret += Payload.GetSize();
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(31500) ;
    ret_string += Payload.ToString() ;
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
