/*
 * Serializes a key block, a 32-bit counter, a one-byte flag and a fixed 32-byte digest, in that
 * order. The key is written and read by its own WriteTo and ReadFrom, the counter and flag go
 * through BigEndianCodec, and the digest is copied one byte at a time. deserialize fills the
 * objects that are already in the record, which is why the default constructor allocates both the
 * key and the digest array.
 */
using System;
using System.Text;



public class SignedDigestRecord : IRecordSerializer
{
  /// <summary>
  /// Matches the hard-coded 32 in serialLength. Keep them in step.
  /// </summary>
  public const uint DigestLength = 32u;
  private UShortBlockSet _key;
  private uint _counter;
  private byte _flag;
  /// <summary>
  /// Expected to hold at least DigestLength bytes; serialize, deserialize and ToString all index it
  /// from 0 to 31.
  /// </summary>
  private byte[] _digest;

  public UShortBlockSet Key
  {
    get { return _key; }
    set { _key = value; }
  }

  public uint Counter
  {
    get { return _counter; }
    set { _counter = value; }
  }

  public byte Flag
  {
    get { return _flag; }
    set { _flag = value; }
  }

  public byte[] Digest
  {
    get { return _digest; }
    set { _digest = value; }
  }

  /// <summary>
  /// Allocates the key and a DigestLength-byte array so FromBytesAt has objects to read into.
  /// </summary>
  public SignedDigestRecord()
  {
    _key = new UShortBlockSet();
    _digest = new byte[DigestLength];
  }

  /// <summary>
  /// The digest array is stored by reference, so later changes the caller makes to that array show
  /// up in the next serialize.
  /// </summary>
  public SignedDigestRecord(UShortBlockSet key, uint counter, byte flag, byte[] digest)
  {
    _key = key;
    _counter = counter;
    _flag = flag;
    _digest = digest;
  }

  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = this.Key.WriteTo(_cgen_dest, _cgen_offset);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Counter);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Flag);
    // Writes exactly DigestLength bytes whatever the array's real length: bytes past index 31 are
    // ignored, and a shorter array throws IndexOutOfRangeException after part of the buffer has
    // been written.
    for(int i = 0; i < DigestLength; ++i)
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Digest[i]);
    return _cgen_offset;
  }

  public static SignedDigestRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static SignedDigestRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    SignedDigestRecord _cgen_var = new SignedDigestRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = this.Key.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._counter);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._flag);
    // Each byte is read straight into the existing _digest array, so an array with fewer than 32
    // elements, set through Digest or the four-argument constructor, throws here.
    for(int i = 0; i < DigestLength; ++i)
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._digest[i]);
    return _cgen_offset;
  }

  /// <summary>
  /// Example: if Key.GetSize() returns 6, the record is 6 + 4 + 1 + 32 = 43 bytes.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += this.Key.GetSize();
    _cgen_byte_count += 4; //uint
    _cgen_byte_count += 1; //byte
    _cgen_byte_count += 32; //byte
    return _cgen_byte_count;
  }

  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(20139);
    _cgen_str += this.Key.ToString();
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20101);
    _cgen_str += StringLookup.GetString(23326) + this.Counter.ToString(StringLookup.GetString(23549));
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20110);
    _cgen_str += StringLookup.GetString(23326) + this.Flag.ToString(StringLookup.GetString(23495));
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20340);
    // The first digest byte is preceded by fragment 23497 and every later byte by 23589, the same
    // fragment that separates fields; 23479 then closes the list.
    String _cgen_array_sep = StringLookup.GetString(23497);
    for(int i = 0; i < DigestLength; ++i)
    {
      _cgen_str += _cgen_array_sep;
      _cgen_str += StringLookup.GetString(23326) + this.Digest[i].ToString(StringLookup.GetString(23495));
      _cgen_array_sep = StringLookup.GetString(23589);
    }
    _cgen_str += StringLookup.GetString(23479);
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
