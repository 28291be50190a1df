/// <summary>
/// Encodes a one-byte Sequence followed by a 16-bit Universe as a 3-byte chunk. It uses the
/// IChunkSerializer methods WriteChunk, ReadChunk and ChunkLength instead of serialize and
/// deserialize. ConfigEntry writes it after its type code, and on reading creates one and calls
/// ReadChunk when that code is kArtNetConfig_artdmx. WriteChunk and ReadChunk both take Sequence
/// then Universe and return the offset after the last byte, so from offset 10 the next data starts
/// at 13. ToBytes and FromBytes work at offset 0.
/// </summary>
public class DmxHeader : IChunkSerializer
{
  private byte _sequence ;
  private ushort _universe ;
  public byte Sequence
  {
    get { return _sequence ; }
    set { _sequence = value; }
  }
  public ushort Universe
  {
    get { return _universe ; }
    set { _universe = value; }
  }

  public DmxHeader()
  {
  }

  public DmxHeader( byte sequence, ushort universe )
  {
    _sequence = sequence;
    _universe = universe;
  }

  public byte[] ToBytes()
  {
    byte[] _cgen_bytes = new byte[ChunkLength()];
    WriteChunk( _cgen_bytes, 0 );
    return _cgen_bytes;
  }

  public int WriteChunk(byte [] dest, int offset)
  {
    offset = BigEndianCodec.WriteByte(dest,offset,Sequence);
    offset = BigEndianCodec.WriteUInt16(dest,offset,Universe);
    return offset ;
  }
  public static DmxHeader FromBytes( byte[] bytes )
  {
    return FromBytes( bytes, 0 );
  }
  public static DmxHeader FromBytes( byte[] bytes, int offset )
  {
    DmxHeader _cgen_result = new DmxHeader();
    _cgen_result.ReadChunk( bytes, offset );
    return _cgen_result;
  }
  public int ReadChunk(byte [] src, int offset)
  {
    offset = BigEndianCodec.ReadByte(src,offset,out _sequence);
    offset = BigEndianCodec.ReadUInt16(src,offset,out _universe);
    return offset ;
  }

  public int ChunkLength()
  {
    int ret = 0;
    ret++;
    ret += 2;
    return ret ;
  }
  public override string ToString()
  {
    string ret_string ;
    ret_string = StringLookup.GetString(23614) ;
    ret_string += StringLookup.GetString(20110) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Sequence.ToString( StringLookup.GetString(23495) );
    ret_string += StringLookup.GetString(23589) ;
    ret_string += StringLookup.GetString(31729) ;
    ret_string = ret_string + StringLookup.GetString(23326) + Universe.ToString( StringLookup.GetString(23325) );
    ret_string += StringLookup.GetString(24020) ;
    return ret_string ;
  }
}
