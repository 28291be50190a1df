/// <summary>
/// Wraps a single byte and converts it to and from a one-byte array. serialLength is 1, serialize
/// writes Value at the given offset and deserialize reads it back, each returning the offset after
/// that byte, so with offset 7 the next field starts at 8. FromBytes builds an instance and fills
/// it by deserialize. ToString puts Value, formatted with a lookup string, between further lookup
/// strings.
/// </summary>
public class ByteValue6 : IRecordSerializer
{
   private byte _value ;
  public byte Value
  {
    get { return _value ; }
    set { _value = value; }
  }

  public ByteValue6()
  {
  }

  public ByteValue6( byte value )
  {
    _value = value;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Value);
    return _cgen_offset ;
  }
  public static ByteValue6 FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static ByteValue6 FromBytes( byte[] bytes, int offset )
  {
    ByteValue6 _cgen_result = new ByteValue6();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out _value);
    return _cgen_offset ;
  }
  public int serialLength()
  {
    int ret = 0;
    ret++;
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(20110) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Value.ToString( StringLookup.GetString(23495) );
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
