/// <summary>
/// Link Stats Commands based on HSPA 10.2.41
/// </summary>
public class LinkControl
{
  private MmeCodec.LinkMcontrol _control;
  public MmeCodec.LinkMcontrol Control
  {
    get
    {
      return _control;
    }
    set
    {
      _control = value;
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
  /// <summary>
  /// Created up front so ReadFrom can decode into it in place. ReadFrom fills whichever MacAddress
  /// this field holds at the time.
  /// </summary>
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
  public LinkControl()
  {
  }
  /// <summary>
  /// Stores the given MacAddress by reference, so a later ReadFrom also changes the caller's
  /// object.
  /// </summary>
  public LinkControl(MmeCodec.LinkMcontrol control, MmeCodec.LinkStatsDirection direction, MmeCodec.LinkId link, MacAddress details)
    : this()
  {
    _control = control;
    _direction = direction;
    _link = link;
    _details = details;
  }
  public byte[] ToBytes()
  {
    byte[] result = new byte[GetSize()];
    WriteTo(result, 0);
    return result;
  }
  /// <summary>
  /// Writes control, direction and link id through MmeCodec, then the MacAddress. Each step returns
  /// the next offset, and the buffer needs GetSize() bytes of room from offset.
  /// </summary>
  public int WriteTo(byte[] buffer, int offset)
  {
    offset = MmeCodec.WriteLinkMcontrol(buffer, offset, Control);
    offset = MmeCodec.WriteLinkStatsDirection(buffer, offset, Direction);
    offset = MmeCodec.WriteLinkId(buffer, offset, Link);
    offset = Details.WriteTo(buffer, offset);
    return offset;
  }
  public static LinkControl FromBytes(byte[] data)
  {
    return FromBytesAt(data, 0);
  }
  /// <summary>
  /// Decodes into a new instance and drops the end offset. Use ReadFrom when the consumed length
  /// matters.
  /// </summary>
  public static LinkControl FromBytesAt(byte[] data, int offset)
  {
    LinkControl result = new LinkControl();
    result.ReadFrom(data, offset);
    return result;
  }
  /// <summary>
  /// Must follow WriteTo's field order exactly for bytes to round-trip. The address is decoded into
  /// the existing Details object.
  /// </summary>
  public int ReadFrom(byte[] buffer, int offset)
  {
    offset = MmeCodec.ReadLinkMcontrol(buffer, offset, out _control);
    offset = MmeCodec.ReadLinkStatsDirection(buffer, offset, out _direction);
    offset = MmeCodec.ReadLinkId(buffer, offset, out _link);
    offset = Details.ReadFrom(buffer, offset);
    return offset;
  }
  /// <summary>
  /// Every part's width comes from MmeCodec or MacAddress, so the total is whatever they report.
  /// ToBytes relies on this sum to size its array, so it must match what WriteTo writes.
  /// </summary>
  public int GetSize()
  {
    int size = 0;
    size += MmeCodec.GetLinkMcontrolSize(Control);
    size += MmeCodec.GetLinkStatsDirectionSize(Direction);
    size += MmeCodec.GetLinkIdSize(Link);
    size += Details.GetSize();
    return size;
  }
  /// <summary>
  /// Joins numbered StringLookup entries with the three enum names and the address's own text.
  /// </summary>
  public override string ToString()
  {
    string text = StringLookup.GetString(23614);
    text += StringLookup.GetString(73258);
    text += ((object)Control).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(18442);
    text += ((object)Direction).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(85706);
    text += ((object)Link).ToString();
    text += StringLookup.GetString(23589);
    text += StringLookup.GetString(73233);
    text += Details.ToString();
    text += StringLookup.GetString(24020);
    return text;
  }
}
