/*
 * Encodes a UIntPairBuffer followed by a 32-bit Tail value. The nested buffer writes itself first,
 * and each call returns the offset just past what it wrote. FromBytes starts from a new
 * UIntPairBuffer, which deserialize fills in place before reading Tail, so reading must follow the
 * same order as writing. ToBytes sizes its array by serialLength before serializing at offset 0.
 */
using System;

public class BufferedBlock : IRecordSerializer
{
   private UIntPairBuffer _buffer ;
   private UInt32 _tail ;
  public UIntPairBuffer Buffer
  {
    get { return _buffer ; }
    set { _buffer = value; }
  }
  public UInt32 Tail
  {
    get { return _tail ; }
    set { _tail = value; }
  }

  public BufferedBlock()
  {
    _buffer = new UIntPairBuffer();
  }

  public BufferedBlock( UIntPairBuffer buffer, UInt32 tail )
  {
    _buffer = buffer;
    _tail = tail;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = Buffer.serialize(_cgen_dest,_cgen_offset);
    // Tail follows the buffer's bytes. The buffer counts 18 in serialLength, so when serialized
    // from offset 0, Tail starts at offset 18.
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest,_cgen_offset,Tail);
    return _cgen_offset ;
  }
  public static BufferedBlock FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static BufferedBlock FromBytes( byte[] bytes, int offset )
  {
    BufferedBlock _cgen_result = new BufferedBlock();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = Buffer.deserialize(_cgen_src,_cgen_offset);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src,_cgen_offset,out _tail);
    return _cgen_offset ;
  }
  public int serialLength()
  {
    int ret = 0;
    ret += Buffer.serialLength();
    // The 4 bytes of Tail plus the buffer's 18 make a 22-byte block.
    ret += 4;
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(19113) ;
    ret_string += Buffer.ToString() ;
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(29749) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Tail.ToString( StringLookup.GetString(23549) );
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
