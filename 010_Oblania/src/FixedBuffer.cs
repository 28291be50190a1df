/*
 * Encodes a Mode byte, a Flags byte and 50 data bytes as a 52-byte record, written byte by byte in
 * that order. The parameterless constructor allocates the 50-byte array that deserialize fills in
 * place, and FromBytes goes through that constructor for this reason. The three-argument
 * constructor stores the given array as is. number, total and output read and write the same
 * fields as Mode, Flags and Data.
 */
using System;

public class FixedBuffer : IRecordSerializer
{
  /// <summary>
  /// serialize, deserialize, serialLength, ToString and the constructor use the literal 50 rather
  /// than this constant, so a size change must be made in each of them.
  /// </summary>
  public const UInt32 BufferSize = 50 ;
  private byte _mode ;
  private byte _flags ;
  private byte[] _data ;
  public byte Mode
  {
    get { return _mode ; }
    set { _mode = value; }
  }
  public byte Flags
  {
    get { return _flags ; }
    set { _flags = value; }
  }
  public byte[] Data
  {
    get { return _data ; }
    set { _data = value; }
  }

  /// <summary>
  /// Aliases of this part's number (Mode), the number of parts
  /// (Flags) and its 50 output bytes (Data).
  /// </summary>
  public byte number { get { return _mode; } set { _mode = value; } }
  public byte total { get { return _flags; } set { _flags = value; } }
  public byte[] output { get { return _data; } set { _data = value; } }

  public FixedBuffer()
  {
    _data = new byte[50];
  }

  public FixedBuffer( byte mode, byte flags, byte[] data )
  {
    _mode = mode;
    _flags = flags;
    _data = data;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[serialLength()];
    serialize( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int serialize(byte [] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Mode);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Flags);
    // Exactly 50 entries of Data are written whatever its Length, so Data must hold at least 50
    // bytes. Entries beyond the fiftieth are not written.
    for( int _cgen_i0 = 0 ; _cgen_i0 < 50 ; _cgen_i0++ )
    {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest,_cgen_offset,Data[_cgen_i0]);
    }
    return _cgen_offset ;
  }
  public static FixedBuffer FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static FixedBuffer FromBytes( byte[] bytes, int offset )
  {
    FixedBuffer _cgen_result = new FixedBuffer();
    _cgen_result.deserialize( bytes, offset );
    return _cgen_result;
  }
  public int deserialize(byte [] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out _mode);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out _flags);
    for( int _cgen_i0 = 0 ; _cgen_i0 < 50 ; _cgen_i0++ )
    {
      // Reads into the existing array, so _data must already hold at least 50 bytes, as the
      // parameterless constructor provides.
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src,_cgen_offset,out _data[_cgen_i0]);
    }
    return _cgen_offset ;
  }
  public int serialLength()
  {
    int ret = 0;
    ret++;
    ret++;
    // 1 for Mode, 1 for Flags and 50 for Data, 52 in all.
    ret += 50;
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(32441) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Mode.ToString( StringLookup.GetString(23495) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(32306) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Flags.ToString( StringLookup.GetString(23495) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(32424) ;
    // The first element is preceded by this opening separator, and each later one by a separator
    // from a different lookup entry.
    string sep = StringLookup.GetString(23497) ;
    for( int _cgen_i0 = 0 ; _cgen_i0 < 50 ; _cgen_i0++ )
    {
      ret_string += sep;
      ret_string = ret_string + StringLookup.GetString(23326) + Data[_cgen_i0].ToString( StringLookup.GetString(23495) );
      sep = StringLookup.GetString(23589);
    }
    ret_string += StringLookup.GetString(23479) ;
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
