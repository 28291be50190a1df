/*
 * Holds a one-byte Code and a 32-bit Count and converts them to and from a 5-byte array. serialize
 * and deserialize handle the fields in the same order, Code then Count. Each returns the offset
 * after its last byte, so callers can chain records in one buffer. FromBytes creates an empty pair
 * and fills it by deserialize.
 */
using System;

public class ByteUIntPair : IRecordSerializer
{
   private byte _code ;
   private UInt32 _count ;
  public byte Code
  {
    get { return _code ; }
    set { _code = value; }
  }
  public UInt32 Count
  {
    get { return _count ; }
    set { _count = value; }
  }

  public ByteUIntPair()
  {
  }

  public ByteUIntPair( byte code, UInt32 count )
  {
    _code = code;
    _count = count;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Code);
    // Count starts one byte after Code, so from offset 0 it covers offsets 1 to 4.
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,Count);
    return _cgen_offset ;
  }
  public static ByteUIntPair FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static ByteUIntPair FromBytes( byte[] bytes, int offset )
  {
    ByteUIntPair _cgen_result = new ByteUIntPair();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out _code);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out _count);
    return _cgen_offset ;
  }
  public int serialLength()
  {
    int ret = 0;
    // One byte for Code plus four for Count gives 5, which is the length of the array ToBytes
    // allocates.
    ret++;
    ret += 4;
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(22406) ;
    // The field text is a lookup string, then Code formatted with another lookup entry as its
    // format string; Count is appended the same way below.
    ret_string = ret_string + StringLookup.GetString(23326) + Code.ToString( StringLookup.GetString(23495) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(29813) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Count.ToString( StringLookup.GetString(23549) );
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
