/*
 * Holds four 32-bit values and converts them to and from a 16-byte array. serialize and
 * deserialize walk First, Second, Third and Fourth in that order, each call taking the offset
 * returned by the one before. When ToBytes writes from 0, the fields therefore sit at offsets 0,
 * 4, 8 and 12. FromBytes fills a new instance through deserialize, and the four-argument
 * constructor only stores its arguments.
 */
using System;

public class UIntQuad : IRecordSerializer
{
   private UInt32 _first ;
   private UInt32 _second ;
   private UInt32 _third ;
   private UInt32 _fourth ;
  public UInt32 First
  {
    get { return _first ; }
    set { _first = value; }
  }
  public UInt32 Second
  {
    get { return _second ; }
    set { _second = value; }
  }
  public UInt32 Third
  {
    get { return _third ; }
    set { _third = value; }
  }
  public UInt32 Fourth
  {
    get { return _fourth ; }
    set { _fourth = value; }
  }

  public UIntQuad()
  {
  }

  public UIntQuad( UInt32 first, UInt32 second, UInt32 third, UInt32 fourth )
  {
    _first = first;
    _second = second;
    _third = third;
    _fourth = fourth;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    // The returned offset is the one after Fourth, so a caller placing this record at offset 20
    // continues at 36.
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,First);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,Second);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,Third);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,Fourth);
    return _cgen_offset ;
  }
  public static UIntQuad FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static UIntQuad FromBytes( byte[] bytes, int offset )
  {
    UIntQuad _cgen_result = new UIntQuad();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    // Reading must use the same order as writing. Since all four fields share one type, swapping
    // two calls would silently exchange their values.
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out _first);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out _second);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out _third);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out _fourth);
    return _cgen_offset ;
  }
  public int serialLength()
  {
    int ret = 0;
    ret += 4;
    ret += 4;
    ret += 4;
    // Four bytes for each of the four UInt32 fields gives 16, which sizes ToBytes' array.
    ret += 4;
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(31687) ;
    // Each value is appended as a lookup string followed by the value formatted with another
    // lookup entry as its format string.
    ret_string = ret_string + StringLookup.GetString(23326) + First.ToString( StringLookup.GetString(23549) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(31674) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Second.ToString( StringLookup.GetString(23549) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(31639) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Third.ToString( StringLookup.GetString(23549) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(31647) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Fourth.ToString( StringLookup.GetString(23549) );
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
