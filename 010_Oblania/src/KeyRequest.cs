/*
 * Holds the fields of a key request and converts them to and from a flat byte layout. WriteTo and
 * ReadFrom walk the same field order: request type, key type, header block, key id, index, length,
 * counter. Each helper returns the offset just past what it handled, so the calls chain and the
 * final offset goes back to the caller. ToBytes sizes its array with GetSize before writing, so
 * GetSize must count every field WriteTo emits. ToString joins numbered text pieces with each
 * field's value.
 */
using System;
/// <summary>
/// Key Request based on HSPA 10.2.29
/// </summary>
public class KeyRequest
{
  private MmeCodec.KeyRequestType _requestType;
  public MmeCodec.KeyRequestType RequestType
  {
    get
    {
      return _requestType;
    }
    set
    {
      _requestType = value;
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
  /// <summary>
  /// Created here so ReadFrom can decode into it in place. ReadFrom writes into whatever
  /// ShortKeyBlock this field holds at the time, including one handed to the constructor.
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
  private byte _index;
  public byte Index
  {
    get
    {
      return _index;
    }
    set
    {
      _index = value;
    }
  }
  private ushort _length;
  public ushort Length
  {
    get
    {
      return _length;
    }
    set
    {
      _length = value;
    }
  }
  private byte _counter;
  public byte Counter
  {
    get
    {
      return _counter;
    }
    set
    {
      _counter = value;
    }
  }
  public KeyRequest()
  {
  }
  /// <summary>
  /// Chains to the empty constructor and then overwrites every field, so the header built by the
  /// field initializer is replaced by the caller's object, which is kept by reference rather than
  /// copied.
  /// </summary>
  public KeyRequest(MmeCodec.KeyRequestType requestType, MmeCodec.KeyType keyType, ShortKeyBlock header, uint keyId, byte index, ushort length, byte counter)
    : this()
  {
    _requestType = requestType;
    _keyType = keyType;
    _header = header;
    _keyId = keyId;
    _index = index;
    _length = length;
    _counter = counter;
  }
  public byte[] ToBytes()
  {
    byte[] result = new byte[GetSize()];
    WriteTo(result, 0);
    return result;
  }
  /// <summary>
  /// Writes at offset without checking room, so the buffer needs at least GetSize() bytes from
  /// offset. The return value is the offset after Counter: for example, starting at 10 with a
  /// 20-byte request returns 30.
  /// </summary>
  public int WriteTo(byte[] buffer, int offset)
  {
    offset = MmeCodec.WriteKeyRequestType(buffer, offset, RequestType);
    offset = MmeCodec.WriteKeyType(buffer, offset, KeyType);
    offset = Header.WriteTo(buffer, offset);
    offset = BigEndianCodec.WriteUInt32LE(buffer, offset, KeyId);
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Index);
    offset = BigEndianCodec.WriteUInt16LE(buffer, offset, Length);
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Counter);
    return offset;
  }
  public static KeyRequest FromBytes(byte[] data)
  {
    return FromBytesAt(data, 0);
  }
  /// <summary>
  /// Decodes into a fresh instance and drops the end offset that ReadFrom returns, so callers who
  /// need the consumed length should call ReadFrom directly.
  /// </summary>
  public static KeyRequest FromBytesAt(byte[] data, int offset)
  {
    KeyRequest result = new KeyRequest();
    result.ReadFrom(data, offset);
    return result;
  }
  /// <summary>
  /// Must read the fields in exactly the order WriteTo writes them. Swapping any two breaks
  /// round-tripping.
  /// </summary>
  public int ReadFrom(byte[] buffer, int offset)
  {
    offset = MmeCodec.ReadKeyRequestType(buffer, offset, out _requestType);
    offset = MmeCodec.ReadKeyType(buffer, offset, out _keyType);
    offset = Header.ReadFrom(buffer, offset);
    offset = BigEndianCodec.ReadUInt32LE(buffer, offset, out _keyId);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _index);
    offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out _length);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _counter);
    return offset;
  }
  public int GetSize()
  {
    int size = 0;
    size += MmeCodec.GetKeyRequestTypeSize(RequestType);
    size += MmeCodec.GetKeyTypeSize(KeyType);
    size += Header.GetSize();
    // These are the fixed widths: 4 for KeyId, then 1 for Index, 2 for Length and 1 for Counter.
    // Together they add 8 bytes to the variable-size type and header parts.
    size += 4;
    size++;
    size += 2;
    size++;
    return size;
  }
  public override string ToString()
  {
    // Built from numbered StringLookup entries plus each field's value. Numeric fields use
    // looked-up format strings.
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(73132);
    text += ((object)RequestType).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73119);
    text += ((object)KeyType).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73213);
    text += Header.ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73096);
    text = text + StringLookup.GetString(23326) + KeyId.ToString(StringLookup.GetString(23549));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73328);
    text = text + StringLookup.GetString(23326) + Index.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73314);
    text = text + StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23325));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73297);
    text = text + StringLookup.GetString(23326) + Counter.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(24020);
    return text;
  }
}
