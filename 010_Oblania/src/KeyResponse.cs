/*
 * Holds a key response and converts it to and from a flat byte layout. WriteTo and ReadFrom walk
 * one fixed field order: result, key type, key id, sequence, header block, key select, flags,
 * duration, padding, then 16 key bytes. Each step chains the offset its helper returns. ToBytes
 * allocates exactly GetSize bytes before writing, so GetSize must account for every field WriteTo
 * emits, including the fixed 16-byte key. ToString renders each field and lists the key bytes
 * between looked-up separators.
 */
using System;
/// <summary>
/// Key Response based on HSPA 10.2.32
/// </summary>
public class KeyResponse
{
  public const uint KeyLength = 16u;
  private MmeCodec.KeyRequestResult _result;
  public MmeCodec.KeyRequestResult Result
  {
    get
    {
      return _result;
    }
    set
    {
      _result = value;
    }
  }
  private MmeCodec.KeyType _keyType;
  public MmeCodec.KeyType KeyType
  {
    get
    {
      return _keyType;
    }
    set
    {
      _keyType = value;
    }
  }
  private uint _keyId;
  public uint KeyId
  {
    get
    {
      return _keyId;
    }
    set
    {
      _keyId = value;
    }
  }
  private uint _sequence;
  public uint Sequence
  {
    get
    {
      return _sequence;
    }
    set
    {
      _sequence = value;
    }
  }
  /// <summary>
  /// Created up front so ReadFrom has an object to decode the header block into.
  /// </summary>
  private ShortKeyBlock _header = new ShortKeyBlock();
  public ShortKeyBlock Header
  {
    get
    {
      return _header;
    }
    set
    {
      _header = value;
    }
  }
  private MmeCodec.EncryptionKeySelect _keySelect;
  public MmeCodec.EncryptionKeySelect KeySelect
  {
    get
    {
      return _keySelect;
    }
    set
    {
      _keySelect = value;
    }
  }
  private byte _flags;
  public byte Flags
  {
    get
    {
      return _flags;
    }
    set
    {
      _flags = value;
    }
  }
  private ushort _duration;
  public ushort Duration
  {
    get
    {
      return _duration;
    }
    set
    {
      _duration = value;
    }
  }
  private byte _padding;
  public byte Padding
  {
    get
    {
      return _padding;
    }
    set
    {
      _padding = value;
    }
  }
  /// <summary>
  /// Allocated at 16 bytes so ReadFrom can fill it in place. Key must keep at least 16 elements,
  /// since WriteTo, ReadFrom and ToString each index positions 0 through 15.
  /// </summary>
  private byte[] _key = new byte[16];
  public byte[] Key
  {
    get
    {
      return _key;
    }
    set
    {
      _key = value;
    }
  }
  public KeyResponse()
  {
  }
  /// <summary>
  /// Stores the given header and key array by reference, replacing the instances made by the field
  /// initializers. Later ReadFrom calls then write straight into those caller-owned objects.
  /// </summary>
  public KeyResponse(MmeCodec.KeyRequestResult result, MmeCodec.KeyType keyType, uint keyId, uint sequence, ShortKeyBlock header, MmeCodec.EncryptionKeySelect keySelect, byte flags, ushort duration, byte padding, byte[] key)
    : this()
  {
    _result = result;
    _keyType = keyType;
    _keyId = keyId;
    _sequence = sequence;
    _header = header;
    _keySelect = keySelect;
    _flags = flags;
    _duration = duration;
    _padding = padding;
    _key = key;
  }
  public byte[] ToBytes()
  {
    byte[] result = new byte[GetSize()];
    WriteTo(result, 0);
    return result;
  }
  /// <summary>
  /// Needs GetSize() bytes of room from offset and returns the offset just after the last key byte.
  /// </summary>
  public int WriteTo(byte[] buffer, int offset)
  {
    offset = MmeCodec.WriteKeyRequestResult(buffer, offset, Result);
    offset = MmeCodec.WriteKeyType(buffer, offset, KeyType);
    offset = BigEndianCodec.WriteUInt32LE(buffer, offset, KeyId);
    offset = BigEndianCodec.WriteUInt32LE(buffer, offset, Sequence);
    offset = Header.WriteTo(buffer, offset);
    offset = MmeCodec.WriteEncryptionKeySelect(buffer, offset, KeySelect);
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Flags);
    offset = BigEndianCodec.WriteUInt16LE(buffer, offset, Duration);
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Padding);
    // Emits exactly the first 16 key bytes, one call per byte. Any extra elements in a longer Key
    // array are not written.
    for (int i = 0; i < 16; i++)
    {
      offset = BigEndianCodec.WriteByteLE(buffer, offset, Key[i]);
    }
    return offset;
  }
  public static KeyResponse FromBytes(byte[] data)
  {
    return FromBytesAt(data, 0);
  }
  public static KeyResponse FromBytesAt(byte[] data, int offset)
  {
    KeyResponse result = new KeyResponse();
    result.ReadFrom(data, offset);
    return result;
  }
  /// <summary>
  /// Mirrors WriteTo field for field. Header and the Key array are filled in place rather than
  /// replaced, so anything sharing those objects sees the new values.
  /// </summary>
  public int ReadFrom(byte[] buffer, int offset)
  {
    offset = MmeCodec.ReadKeyRequestResult(buffer, offset, out _result);
    offset = MmeCodec.ReadKeyType(buffer, offset, out _keyType);
    offset = BigEndianCodec.ReadUInt32LE(buffer, offset, out _keyId);
    offset = BigEndianCodec.ReadUInt32LE(buffer, offset, out _sequence);
    offset = Header.ReadFrom(buffer, offset);
    offset = MmeCodec.ReadEncryptionKeySelect(buffer, offset, out _keySelect);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _flags);
    offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out _duration);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _padding);
    // Reads exactly 16 bytes into the existing Key array. Any bytes after them stay in the buffer,
    // and the returned offset tells the caller where they start.
    for (int i = 0; i < 16; i++)
    {
      offset = BigEndianCodec.ReadByteLE(buffer, offset, out _key[i]);
    }
    return offset;
  }
  public int GetSize()
  {
    int size = 0;
    size += MmeCodec.GetKeyRequestResultSize(Result);
    size += MmeCodec.GetKeyTypeSize(KeyType);
    // KeyId and Sequence take 4 bytes each. With the later 1 + 2 + 1 + 16, this method adds 28
    // fixed bytes to the variable-size result, key type, header and key select parts.
    size += 4;
    size += 4;
    size += Header.GetSize();
    size += MmeCodec.GetEncryptionKeySelectSize(KeySelect);
    size++;
    size += 2;
    size++;
    size += 16;
    return size;
  }
  /// <summary>
  /// Numbered StringLookup entries frame each field label and value. Numeric fields use looked-up
  /// format strings.
  /// </summary>
  public override string ToString()
  {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(91674);
    text += ((object)Result).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73119);
    text += ((object)KeyType).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73288);
    text = text + StringLookup.GetString(23326) + KeyId.ToString(StringLookup.GetString(23549));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73279);
    text = text + StringLookup.GetString(23326) + Sequence.ToString(StringLookup.GetString(23549));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73213);
    text += Header.ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73032);
    text += ((object)KeySelect).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73328);
    text = text + StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73314);
    text = text + StringLookup.GetString(23326) + Duration.ToString(StringLookup.GetString(23325));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73297);
    text = text + StringLookup.GetString(23326) + Padding.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73248);
    // The first key byte gets the initial looked-up separator, and every later byte gets the
    // string used between fields. Because the separator is added before each byte, nothing trails
    // the last byte.
    string separator = StringLookup.GetString(23497);
    int i;
    for (i = 0; i < 16; i++)
    {
      text += separator;
      text = text + StringLookup.GetString(23326) + Key[i].ToString(StringLookup.GetString(23495));
      separator = StringLookup.GetString(23589);
    }
    text += StringLookup.GetString(23479);
    text += StringLookup.GetString(24020);
    return text;
  }
}
