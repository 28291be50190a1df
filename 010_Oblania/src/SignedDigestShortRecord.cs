/*
 * Serializes a key block, a one-byte flag and a 32-byte digest, in that order, with the same
 * layout as SignedDigestRecord except that there is no counter. The key handles its own bytes
 * through WriteTo, ReadFrom and GetSize, and the digest is copied byte by byte. deserialize fills
 * the key and the digest array already held by the record.
 */
using System;
using System.Text;



public class SignedDigestShortRecord : IRecordSerializer
{
  /// <summary>
  /// serialize, deserialize, serialLength, ToString and the default constructor all use the literal
  /// 32, so changing this constant alone does not change the layout.
  /// </summary>
  public const uint DigestLength = 32u;
  private UShortBlockSet _key;
  private byte _flag;
  private byte[] _digest;

  public UShortBlockSet Key
  {
    get { return _key; }
    set { _key = value; }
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
  /// Allocates a key and a 32-byte digest so that deserialize has objects to read into.
  /// </summary>
  public SignedDigestShortRecord()
  {
    _key = new UShortBlockSet();
    _digest = new byte[32];
  }

  /// <summary>
  /// The digest array is kept by reference, not copied.
  /// </summary>
  public SignedDigestShortRecord(UShortBlockSet key, byte flag, byte[] digest)
  {
    _key = key;
    _flag = flag;
    _digest = digest;
  }

  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  /// <summary>
  /// The flag follows the key directly, and then exactly 32 digest bytes are written; a digest
  /// shorter than 32 bytes throws IndexOutOfRangeException partway through.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = this.Key.WriteTo(_cgen_dest, _cgen_offset);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Flag);
    for(int i = 0; i < 32; ++i)
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Digest[i]);
    return _cgen_offset;
  }

  public static SignedDigestShortRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static SignedDigestShortRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    SignedDigestShortRecord _cgen_var = new SignedDigestShortRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  /// <summary>
  /// Reads into the existing _digest array, which must have at least 32 elements.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = this.Key.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._flag);
    for(int i = 0; i < 32; ++i)
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this._digest[i]);
    return _cgen_offset;
  }

  /// <summary>
  /// Example: if Key.GetSize() returns 6, the total is 6 + 1 + 32 = 39 bytes.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += this.Key.GetSize();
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
    _cgen_str += StringLookup.GetString(22406);
    _cgen_str += StringLookup.GetString(23326) + this.Flag.ToString(StringLookup.GetString(23495));
    _cgen_str += StringLookup.GetString(23589);
    _cgen_str += StringLookup.GetString(20340);
    // The separator switches from fragment 23497 to 23589 after the first digest byte.
    String _cgen_array_sep = StringLookup.GetString(23497);
    for(int i = 0; i < 32; ++i)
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
