/*
 * Holds a station status record with up to 100 nested KeyExchangeMessage entries and converts it
 * to and from a flat byte layout. WriteTo, ReadFrom and GetSize walk the same order: version,
 * header block, priority, channel, role, MacAddress, mode, entry count, then the entries. Each
 * caps the entry loop at the smaller of EntryCount and 100. ReadFrom fills the header, address and
 * entries in place, so it relies on the objects the constructor created. ToString lists the same
 * fields, with the counted entries between separators.
 */
using System;
/// <summary>
/// Structure with Station ID data based on HSPA 7.4.8
/// </summary>
public class StationStatus
{
  public const uint MaxEntries = 100u;
  private byte _version;
  public byte Version
  {
    get
    {
      return _version;
    }
    set
    {
      _version = value;
    }
  }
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
  private byte _priority;
  public byte Priority
  {
    get
    {
      return _priority;
    }
    set
    {
      _priority = value;
    }
  }
  private byte _channel;
  public byte Channel
  {
    get
    {
      return _channel;
    }
    set
    {
      _channel = value;
    }
  }
  private MmeCodec.StationRole _role;
  public MmeCodec.StationRole Role
  {
    get
    {
      return _role;
    }
    set
    {
      _role = value;
    }
  }
  private MacAddress _details = new MacAddress();
  public MacAddress Details
  {
    get
    {
      return _details;
    }
    set
    {
      _details = value;
    }
  }
  private byte _mode;
  public byte Mode
  {
    get
    {
      return _mode;
    }
    set
    {
      _mode = value;
    }
  }
  private byte _entryCount;
  public byte EntryCount
  {
    get
    {
      return _entryCount;
    }
    set
    {
      _entryCount = value;
    }
  }
  /// <summary>
  /// Preallocated to 100 slots to match the loop cap. Only the first EntryCount slots, at most 100,
  /// take part in encoding, decoding, sizing and text.
  /// </summary>
  private KeyExchangeMessage[] _entries = new KeyExchangeMessage[100];
  public KeyExchangeMessage[] Entries
  {
    get
    {
      return _entries;
    }
    set
    {
      _entries = value;
    }
  }
  /// <summary>
  /// Fills every slot with an empty KeyExchangeMessage so ReadFrom can decode into existing objects
  /// without creating any.
  /// </summary>
  public StationStatus()
  {
    for (int i = 0; i < Entries.Length; i++)
    {
      Entries[i] = new KeyExchangeMessage();
    }
  }
  /// <summary>
  /// Runs the filling constructor first, then swaps in the caller's array. That array needs a
  /// non-null entry at each index below the smaller of entryCount and 100, since WriteTo, ReadFrom
  /// and GetSize index it directly.
  /// </summary>
  public StationStatus(byte version, ShortKeyBlock header, byte priority, byte channel, MmeCodec.StationRole role, MacAddress details, byte mode, byte entryCount, KeyExchangeMessage[] entries)
    : this()
  {
    _version = version;
    _header = header;
    _priority = priority;
    _channel = channel;
    _role = role;
    _details = details;
    _mode = mode;
    _entryCount = entryCount;
    _entries = entries;
  }
  public byte[] ToBytes()
  {
    byte[] result = new byte[GetSize()];
    WriteTo(result, 0);
    return result;
  }
  public int WriteTo(byte[] buffer, int offset)
  {
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Version);
    offset = Header.WriteTo(buffer, offset);
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Priority);
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Channel);
    offset = MmeCodec.WriteStationRole(buffer, offset, Role);
    offset = Details.WriteTo(buffer, offset);
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Mode);
    // The count byte is written as set, but the loop stops at 100. With EntryCount 120, the byte
    // reads 120 while only 100 entries follow it.
    offset = BigEndianCodec.WriteByteLE(buffer, offset, EntryCount);
    for (int i = 0; i < EntryCount && i < 100; i++)
    {
      offset = Entries[i].WriteTo(buffer, offset);
    }
    return offset;
  }
  public static StationStatus FromBytes(byte[] data)
  {
    return FromBytesAt(data, 0);
  }
  public static StationStatus FromBytesAt(byte[] data, int offset)
  {
    StationStatus result = new StationStatus();
    result.ReadFrom(data, offset);
    return result;
  }
  /// <summary>
  /// Must match WriteTo's order. EntryCount is decoded before the loop that uses it, so the number
  /// of entries read comes from the buffer itself.
  /// </summary>
  public int ReadFrom(byte[] buffer, int offset)
  {
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _version);
    offset = Header.ReadFrom(buffer, offset);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _priority);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _channel);
    offset = MmeCodec.ReadStationRole(buffer, offset, out _role);
    offset = Details.ReadFrom(buffer, offset);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _mode);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _entryCount);
    // Decodes into the existing entry objects. Slots past the count keep whatever they held
    // before.
    for (int i = 0; i < EntryCount && i < 100; i++)
    {
      offset = Entries[i].ReadFrom(buffer, offset);
    }
    return offset;
  }
  /// <summary>
  /// Version, priority, channel, mode and entry count add 1 byte each. A record with no entries is
  /// therefore 5 bytes plus the header, role and address widths.
  /// </summary>
  public int GetSize()
  {
    int size = 0;
    size++;
    size += Header.GetSize();
    size++;
    size++;
    size += MmeCodec.GetStationRoleSize(Role);
    size += Details.GetSize();
    size++;
    size++;
    for (int i = 0; i < EntryCount && i < 100; i++)
    {
      size += Entries[i].GetSize();
    }
    return size;
  }
  public override string ToString()
  {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(73191);
    text = text + StringLookup.GetString(23326) + Version.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73213);
    text += Header.ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73195);
    text = text + StringLookup.GetString(23326) + Priority.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73002);
    text = text + StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73170);
    text += ((object)Role).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73157);
    text += Details.ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73160);
    text = text + StringLookup.GetString(23326) + Mode.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73150);
    text = text + StringLookup.GetString(23326) + EntryCount.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73125);
    // The first entry follows the initial looked-up separator and later ones follow the
    // between-field string, so no separator trails the last entry. With zero entries, only the
    // closing strings are added after the entries label.
    string separator = StringLookup.GetString(23497);
    int i;
    for (i = 0; i < EntryCount && i < 100; i++)
    {
      text += separator;
      text += Entries[i].ToString();
      separator = StringLookup.GetString(23589);
    }
    text += StringLookup.GetString(23479);
    text += StringLookup.GetString(24020);
    return text;
  }
}
