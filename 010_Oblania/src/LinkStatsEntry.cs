/// <summary>
/// Link Status
/// </summary>
public class LinkStatsEntry
{
  private MmeCodec.LinkStatsStatus _status;
  public MmeCodec.LinkStatsStatus Status
  {
    get
    {
      return _status;
    }
    set
    {
      _status = value;
    }
  }
  private MmeCodec.LinkStatsDirection _direction;
  public MmeCodec.LinkStatsDirection Direction
  {
    get
    {
      return _direction;
    }
    set
    {
      _direction = value;
    }
  }
  private MmeCodec.LinkId _link;
  public MmeCodec.LinkId Link
  {
    get
    {
      return _link;
    }
    set
    {
      _link = value;
    }
  }
  private byte _count;
  public byte Count
  {
    get
    {
      return _count;
    }
    set
    {
      _count = value;
    }
  }
  public LinkStatsEntry()
  {
  }
  /// <summary>
  /// Runs the empty constructor, which adds nothing beyond default values, then assigns all four
  /// fields.
  /// </summary>
  public LinkStatsEntry(MmeCodec.LinkStatsStatus status, MmeCodec.LinkStatsDirection direction, MmeCodec.LinkId link, byte count)
    : this()
  {
    _status = status;
    _direction = direction;
    _link = link;
    _count = count;
  }
  public byte[] ToBytes()
  {
    byte[] result = new byte[GetSize()];
    WriteTo(result, 0);
    return result;
  }
  /// <summary>
  /// Writes status, direction and link id through MmeCodec, then Count as a single byte. Returns
  /// the offset just past Count and needs GetSize() bytes of room from offset.
  /// </summary>
  public int WriteTo(byte[] buffer, int offset)
  {
    offset = MmeCodec.WriteLinkStatsStatus(buffer, offset, Status);
    offset = MmeCodec.WriteLinkStatsDirection(buffer, offset, Direction);
    offset = MmeCodec.WriteLinkId(buffer, offset, Link);
    offset = BigEndianCodec.WriteByteLE(buffer, offset, Count);
    return offset;
  }
  public static LinkStatsEntry FromBytes(byte[] data)
  {
    return FromBytesAt(data, 0);
  }
  /// <summary>
  /// Reads into a new instance starting at offset and discards the end offset that ReadFrom
  /// returns.
  /// </summary>
  public static LinkStatsEntry FromBytesAt(byte[] data, int offset)
  {
    LinkStatsEntry result = new LinkStatsEntry();
    result.ReadFrom(data, offset);
    return result;
  }
  /// <summary>
  /// Reads in the same order WriteTo writes. The final single byte becomes Count, so the largest
  /// count an entry can carry is 255.
  /// </summary>
  public int ReadFrom(byte[] buffer, int offset)
  {
    offset = MmeCodec.ReadLinkStatsStatus(buffer, offset, out _status);
    offset = MmeCodec.ReadLinkStatsDirection(buffer, offset, out _direction);
    offset = MmeCodec.ReadLinkId(buffer, offset, out _link);
    offset = BigEndianCodec.ReadByteLE(buffer, offset, out _count);
    return offset;
  }
  /// <summary>
  /// Adds the MmeCodec widths of the three enum fields plus 1 byte for Count. For example, if each
  /// enum took 1 byte, the entry would be 4 bytes long.
  /// </summary>
  public int GetSize()
  {
    int size = 0;
    size += MmeCodec.GetLinkStatsStatusSize(Status);
    size += MmeCodec.GetLinkStatsDirectionSize(Direction);
    size += MmeCodec.GetLinkIdSize(Link);
    size++;
    return size;
  }
  /// <summary>
  /// Labels come from numbered StringLookup entries. Count is formatted with a looked-up format
  /// string.
  /// </summary>
  public override string ToString()
  {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(22354);
    text += ((object)Status).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(18442);
    text += ((object)Direction).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(85706);
    text += ((object)Link).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73002);
    text = text + StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23495));
    text += StringLookup.GetString(24020);
    return text;
  }
}
