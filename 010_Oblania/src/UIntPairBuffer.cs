/*
 * Encodes two 32-bit values, First and Second, followed by ten bytes from Values, making an
 * 18-byte record that BufferedBlock writes ahead of its own Tail. serialize and deserialize share
 * the field order and return the offset after the last byte written or read. deserialize stores
 * into the existing Values array, so FromBytes relies on the parameterless constructor having
 * allocated ten bytes.
 */
using System;

public class UIntPairBuffer : IRecordSerializer
{
  /// <summary>
  /// The loops, serialLength, ToString and the constructor use the literal 10 rather than this
  /// constant, so changing the count means updating each of them.
  /// </summary>
  public const UInt32 ValueCount = 10 ;
   private UInt32 _first ;
   private UInt32 _second ;
   private byte[] _values ;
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
  public byte[] Values
  {
    get { return _values ; }
    set { _values = value; }
  }

  public UIntPairBuffer()
  {
    _values = new byte[10];
  }

  public UIntPairBuffer( UInt32 first, UInt32 second, byte[] values )
  {
    _first = first;
    _second = second;
    _values = values;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,First);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,Second);
    // Writes exactly ten entries, so Values must hold at least ten. A longer array has its extra
    // entries left out.
    for( int _cgen_i0 = 0 ; _cgen_i0 < 10 ; _cgen_i0++ )
    {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Values[_cgen_i0]);
    }
    return _cgen_offset ;
  }
  public static UIntPairBuffer FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static UIntPairBuffer FromBytes( byte[] bytes, int offset )
  {
    UIntPairBuffer _cgen_result = new UIntPairBuffer();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out _first);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out _second);
    for( int _cgen_i0 = 0 ; _cgen_i0 < 10 ; _cgen_i0++ )
    {
      // Fills the existing array in place, so a Values array shorter than ten set before reading
      // would not hold all the bytes.
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out _values[_cgen_i0]);
    }
    return _cgen_offset ;
  }
  public int serialLength()
  {
    int ret = 0;
    ret += 4;
    ret += 4;
    // 4 + 4 for First and Second plus 10 value bytes gives 18.
    ret += 10;
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(29797) ;
    ret_string = ret_string + StringLookup.GetString(23326) + First.ToString( StringLookup.GetString(23549) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(29791) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Second.ToString( StringLookup.GetString(23549) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(29773) ;
    // The opening separator goes before the first value, and a different lookup entry goes between
    // later values.
    string sep = StringLookup.GetString(23497) ;
    for( int _cgen_i0 = 0 ; _cgen_i0 < 10 ; _cgen_i0++ )
    {
      ret_string += sep;
      ret_string = ret_string + StringLookup.GetString(23326) + Values[_cgen_i0].ToString( StringLookup.GetString(23495) );
      sep = StringLookup.GetString(23589);
    }
    ret_string += StringLookup.GetString(23479) ;
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
