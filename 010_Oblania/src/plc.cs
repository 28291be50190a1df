#pragma warning disable 1591 // Disable warning for lack of XML comment

/// <summary>
/// Holds one neighbour link control request. The wire order is control, direction, link id, then
/// peer address, and Write, Read and GetSize all follow it.
/// </summary>
public class LinkControlMessage                    // neighbor_link_stat_payload_t
{
  private MmeCodec.LinkMcontrol       control;
  private MmeCodec.LinkStatsDirection direction;
  private MmeCodec.LinkId             linkIdentifier;
  public MmeCodec.LinkMcontrol      Control { get { return control; } set { control = value; } }  // mcontrol
  public MmeCodec.LinkStatsDirection                 Direction { get { return direction; } set { direction = value; } }  // direction
  public MmeCodec.LinkId            LinkIdentifier { get { return linkIdentifier; } set { linkIdentifier = value; } }  // link_id
  /// <summary>
  /// Returns the shared DeviceAddress object, which Read overwrites in place.
  /// </summary>
  public DeviceAddress                   Peer { get { return peer; } set { peer = value; } }  // peer

  /// <summary>
  /// Created up front so Read can call ReadFrom on it. A null Peer makes every serializer method
  /// throw.
  /// </summary>
  private DeviceAddress peer = new DeviceAddress();

  // CONSTRUCTOR
  public LinkControlMessage() {}  
  /// <summary>
  /// Keeps a reference to peerValue rather than a copy, so a later Read fills the caller's object.
  /// </summary>
  public LinkControlMessage(MmeCodec.LinkMcontrol controlValue, MmeCodec.LinkStatsDirection directionValue, MmeCodec.LinkId linkIdentifierValue, DeviceAddress peerValue) : this()
  {
    control = controlValue;
    direction = directionValue;
    linkIdentifier = linkIdentifierValue;
    peer = peerValue;
  }

  // BINARY SER/DES METHODS
  /// <summary> Serialize struct, returning byte array.
  /// </summary>
  /// <returns> byte[] :: Serialized struct byte array.
  /// </returns>
  public byte[] ToBytes()
  {
    byte[] buffer = new byte[GetSize()];
    Write(buffer, 0);
    return buffer;
  }

  /// <summary> Serialize struct into provided byte array
  ///           and starting offset.
  /// </summary>
  /// <returns> int :: New offset after serialized struct.
  /// </returns>
  public int Write(
    byte[] buffer,        // Serialized struct gets put here
    int    offset         // Starting offset for put
    )
  { offset = MmeCodec.WriteLinkMcontrol(buffer, offset, Control);  // Control has custom WriteLinkMcontrol
    offset = MmeCodec.WriteLinkStatsDirection(buffer, offset, Direction);  // Direction has custom WriteLinkStatsDirection
    offset = MmeCodec.WriteLinkId(buffer, offset, LinkIdentifier);  // LinkIdentifier has custom WriteLinkId
    // The peer address is written last. Its length comes from DeviceAddress.
    offset = Peer.WriteTo(buffer, offset);      // Peer is STRUCT
    return offset;
  }

  /// <summary> Deserialize byte array into struct.
  /// </summary>
  /// <returns> LinkControlMessage :: struct returned by this call.
  /// </returns>
  public static LinkControlMessage Parse(
    byte[] buffer         // Serialized struct byte array
    )
  {
    return ParseAt(buffer, 0);
  }

  /// <summary> Deserialize byte[] into struct, providing starting offset.
  /// </summary>
  /// <returns> LinkControlMessage :: struct returned by this call.
  /// </returns>
  public static LinkControlMessage ParseAt(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  {
    LinkControlMessage message = new LinkControlMessage();
    message.Read(buffer, offset);
    return message;
  }

  /// <summary> Deserialize byte array into existing struct,
  ///           providing starting offset.
  /// </summary>
  /// <returns> int :: New offset after deserializing into struct.
  /// </returns>
  public int Read(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  { offset = MmeCodec.ReadLinkMcontrol(buffer, offset,  out control);    // control has custom ReadLinkMcontrol
    offset = MmeCodec.ReadLinkStatsDirection(buffer, offset,  out direction);    // direction has custom ReadLinkStatsDirection
    offset = MmeCodec.ReadLinkId(buffer, offset,  out linkIdentifier);    // linkIdentifier has custom ReadLinkId
    // Fills the existing Peer object rather than replacing it.
    offset = Peer.ReadFrom(buffer, offset);              // Peer is STRUCT
    return offset;
  }

  /// <summary> Determine number of bytes needed to serialize struct.
  /// </summary>
  /// <returns> int :: Number of bytes needed to serialize struct.
  /// </returns>
  public int GetSize()
  { int size = 0;
    size += MmeCodec.GetLinkMcontrolLength(Control);           // Control has custom GetLinkMcontrolLength
    size += MmeCodec.GetLinkStatsDirectionLength(Direction);           // Direction has custom GetLinkStatsDirectionLength
    size += MmeCodec.GetLinkIdLength(LinkIdentifier);           // LinkIdentifier has custom GetLinkIdLength
    size += Peer.GetSerializedSize();                     // Peer has STRUCT
    return size;
  }


  /// <summary> Provide ToString() display for struct.
  /// </summary>
  /// <returns> string :: generated string for struct contents.
  /// </returns>
  public override string ToString()
  { string text = "{";
    text += "mcontrol: ";
    text += Control.ToString();                        // Control is enum, using its ToString
    text += ", ";
    text += "direction: ";
    text += Direction.ToString();                        // Direction is enum, using its ToString
    text += ", ";
    text += "link_id: ";
    text += LinkIdentifier.ToString();                        // LinkIdentifier is enum, using its ToString
    text += ", ";
    text += "peer: ";
    // Peer's text ends with whatever DeviceAddress.ToString produces, placed before the closing
    // brace.
    text += Peer.ToString();                      // Peer has STRUCT
    text += "}\n";
    return text;
  }
}

/// <summary>
/// Holds one neighbour link status reply. It has the same direction and link id encoding as
/// LinkControlMessage, followed by a single TEI byte.
/// </summary>
public class LinkStatusMessage                        // neighbor_link_status_payload_t
{
  private MmeCodec.LinkStatsStatus    status;
  private MmeCodec.LinkStatsDirection direction;
  private MmeCodec.LinkId             linkIdentifier;
  private byte                        tei;
  public MmeCodec.LinkStatsStatus                  Status { get { return status; } set { status = value; } }  // status
  public MmeCodec.LinkStatsDirection               Direction { get { return direction; } set { direction = value; } }  // direction
  public MmeCodec.LinkId           LinkIdentifier { get { return linkIdentifier; } set { linkIdentifier = value; } }  // link_id
  /// <summary>
  /// A single byte, so it adds exactly 1 to the size and always prints as two hex digits.
  /// </summary>
  public byte                        Tei { get { return tei; } set { tei = value; } }  // tei

  // CONSTRUCTOR
  public LinkStatusMessage() {}  
  public LinkStatusMessage(MmeCodec.LinkStatsStatus statusValue, MmeCodec.LinkStatsDirection directionValue, MmeCodec.LinkId linkIdentifierValue, byte teiValue) : this()
  {
    status = statusValue;
    direction = directionValue;
    linkIdentifier = linkIdentifierValue;
    tei = teiValue;
  }

  // BINARY SER/DES METHODS
  /// <summary> Serialize struct, returning byte array.
  /// </summary>
  /// <returns> byte[] :: Serialized struct byte array.
  /// </returns>
  public byte[] ToBytes()
  {
    byte[] buffer = new byte[GetSize()];
    Write(buffer, 0);
    return buffer;
  }

  /// <summary> Serialize struct into provided byte array
  ///           and starting offset.
  /// </summary>
  /// <returns> int :: New offset after serialized struct.
  /// </returns>
  public int Write(
    byte[] buffer,        // Serialized struct gets put here
    int    offset         // Starting offset for put
    )
  { offset = MmeCodec.WriteLinkStatsStatus(buffer, offset, Status);  // Status has custom WriteLinkStatsStatus
    offset = MmeCodec.WriteLinkStatsDirection(buffer, offset, Direction);  // Direction has custom WriteLinkStatsDirection
    offset = MmeCodec.WriteLinkId(buffer, offset, LinkIdentifier);  // LinkIdentifier has custom WriteLinkId
    // A one-byte value, so byte order does not affect how it is written.
    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, Tei);
    return offset;
  }

  /// <summary> Deserialize byte array into struct.
  /// </summary>
  /// <returns> LinkStatusMessage :: struct returned by this call.
  /// </returns>
  public static LinkStatusMessage Parse(
    byte[] buffer         // Serialized struct byte array
    )
  {
    return ParseAt(buffer, 0);
  }

  /// <summary> Deserialize byte[] into struct, providing starting offset.
  /// </summary>
  /// <returns> LinkStatusMessage :: struct returned by this call.
  /// </returns>
  public static LinkStatusMessage ParseAt(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  {
    LinkStatusMessage message = new LinkStatusMessage();
    message.Read(buffer, offset);
    return message;
  }

  /// <summary> Deserialize byte array into existing struct,
  ///           providing starting offset.
  /// </summary>
  /// <returns> int :: New offset after deserializing into struct.
  /// </returns>
  public int Read(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  { offset = MmeCodec.ReadLinkStatsStatus(buffer, offset,  out status);    // status has custom ReadLinkStatsStatus
    offset = MmeCodec.ReadLinkStatsDirection(buffer, offset,  out direction);    // direction has custom ReadLinkStatsDirection
    offset = MmeCodec.ReadLinkId(buffer, offset,  out linkIdentifier);    // linkIdentifier has custom ReadLinkId
    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out tei);
    return offset;
  }

  /// <summary> Determine number of bytes needed to serialize struct.
  /// </summary>
  /// <returns> int :: Number of bytes needed to serialize struct.
  /// </returns>
  public int GetSize()
  { int size = 0;
    size += MmeCodec.GetLinkStatsStatusLength(Status);           // Status has custom GetLinkStatsStatusLength
    size += MmeCodec.GetLinkStatsDirectionLength(Direction);           // Direction has custom GetLinkStatsDirectionLength
    size += MmeCodec.GetLinkIdLength(LinkIdentifier);           // LinkIdentifier has custom GetLinkIdLength
    size += 1;                                           //  for Tei
    return size;
  }


  /// <summary> Provide ToString() display for struct.
  /// </summary>
  /// <returns> string :: generated string for struct contents.
  /// </returns>
  public override string ToString()
  { string text = "{";
    text += "status: ";
    text += Status.ToString();                        // Status is enum, using its ToString
    text += ", ";
    text += "direction: ";
    text += Direction.ToString();                        // Direction is enum, using its ToString
    text += ", ";
    text += "link_id: ";
    text += LinkIdentifier.ToString();                        // LinkIdentifier is enum, using its ToString
    text += ", ";
    text += "tei: ";
    text += "0x" + Tei.ToString("x2");           //  for Tei
    text += "}\n";
    return text;
  }
}

/// <summary>
/// Transmit statistics: five 8-byte arrays written back to back, 40 bytes in all. The array order
/// is ackd, coll, fail, pbs passed, pbs failed.
/// </summary>
public class TxStatistics                   // stat_mac_tx_t
{
  /// <summary>
  /// These constants are not used by the loops, which hard-code 8. Keep both in step if the count
  /// changes.
  /// </summary>
  public const uint AckdLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint CollLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint FailLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint PbsPassedLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint PbsFailedLength = 8;       // (8*8)/8
  /// <summary>
  /// The arrays are exposed directly. Read fills whichever arrays are currently assigned, so an
  /// assigned array with fewer than 8 elements makes Read, Write and ToString throw.
  /// </summary>
  public byte[] TxMpduAckd { get { return txMpduAckd; } set { txMpduAckd = value; } }  // tx_mpdu_ackd
  public byte[] TxMpduColl { get { return txMpduColl; } set { txMpduColl = value; } }  // tx_mpdu_coll
  public byte[] TxMpduFail { get { return txMpduFail; } set { txMpduFail = value; } }  // tx_mpdu_fail
  public byte[] TxPbsPassed { get { return txPbsPassed; } set { txPbsPassed = value; } }  // tx_pbs_passed
  public byte[] TxPbsFailed { get { return txPbsFailed; } set { txPbsFailed = value; } }  // tx_pbs_failed

  /// <summary>
  /// Preallocated so Read can fill the arrays by index without allocating.
  /// </summary>
  private byte[] txMpduAckd = new byte[8];
  private byte[] txMpduColl = new byte[8];
  private byte[] txMpduFail = new byte[8];
  private byte[] txPbsPassed = new byte[8];
  private byte[] txPbsFailed = new byte[8];

  // CONSTRUCTOR
  public TxStatistics() {}  
  /// <summary>
  /// Stores the caller's arrays by reference. A later Read overwrites the caller's data.
  /// </summary>
  public TxStatistics(byte[] txMpduAckdValue, byte[] txMpduCollValue, byte[] txMpduFailValue, byte[] txPbsPassedValue, byte[] txPbsFailedValue) : this()
  {
    txMpduAckd = txMpduAckdValue;
    txMpduColl = txMpduCollValue;
    txMpduFail = txMpduFailValue;
    txPbsPassed = txPbsPassedValue;
    txPbsFailed = txPbsFailedValue;
  }

  // BINARY SER/DES METHODS
  /// <summary> Serialize struct, returning byte array.
  /// </summary>
  /// <returns> byte[] :: Serialized struct byte array.
  /// </returns>
  public byte[] ToBytes()
  {
    byte[] buffer = new byte[GetSize()];
    Write(buffer, 0);
    return buffer;
  }

  /// <summary> Serialize struct into provided byte array
  ///           and starting offset.
  /// </summary>
  /// <returns> int :: New offset after serialized struct.
  /// </returns>
  public int Write(
    byte[] buffer,        // Serialized struct gets put here
    int    offset         // Starting offset for put
    )
  { for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, TxMpduAckd[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, TxMpduColl[i]);
    }
    // This block is bytes 16 to 23 of the 40-byte record when the record starts at offset 0.
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, TxMpduFail[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, TxPbsPassed[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, TxPbsFailed[i]);
    }
    return offset;
  }

  /// <summary> Deserialize byte array into struct.
  /// </summary>
  /// <returns> TxStatistics :: struct returned by this call.
  /// </returns>
  public static TxStatistics Parse(
    byte[] buffer         // Serialized struct byte array
    )
  {
    return ParseAt(buffer, 0);
  }

  /// <summary> Deserialize byte[] into struct, providing starting offset.
  /// </summary>
  /// <returns> TxStatistics :: struct returned by this call.
  /// </returns>
  public static TxStatistics ParseAt(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  {
    TxStatistics statistics = new TxStatistics();
    statistics.Read(buffer, offset);
    return statistics;
  }

  /// <summary> Deserialize byte array into existing struct,
  ///           providing starting offset.
  /// </summary>
  /// <returns> int :: New offset after deserializing into struct.
  /// </returns>
  public int Read(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  { for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out txMpduAckd[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out txMpduColl[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out txMpduFail[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out txPbsPassed[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out txPbsFailed[i]);
    }
    return offset;
  }

  /// <summary> Determine number of bytes needed to serialize struct.
  /// </summary>
  /// <returns> int :: Number of bytes needed to serialize struct.
  /// </returns>
  public int GetSize()
  { int size = 0;
    size += 8;                                           //  for txMpduAckd, 
                                                        //  for TxMpduAckd
    size += 8;                                           //  for txMpduColl, 
                                                        //  for TxMpduColl
    size += 8;                                           //  for txMpduFail, 
                                                        //  for TxMpduFail
    size += 8;                                           //  for txPbsPassed, 
                                                        //  for TxPbsPassed
    size += 8;                                           //  for txPbsFailed, 
                                                        //  for TxPbsFailed
    return size;
  }


  /// <summary> Provide ToString() display for struct.
  /// </summary>
  /// <returns> string :: generated string for struct contents.
  /// </returns>
  public override string ToString()
  { string text = "{";
    text += "tx_mpdu_ackd: ";
    string separator1 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator1;
      text += "0x" + TxMpduAckd[i].ToString("x2");    //  for TxMpduAckd
      separator1 = ", ";
    }
    text += "]";
    text += ", ";
    text += "tx_mpdu_coll: ";
    string separator2 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator2;
      text += "0x" + TxMpduColl[i].ToString("x2");    //  for TxMpduColl
      separator2 = ", ";
    }
    text += "]";
    text += ", ";
    text += "tx_mpdu_fail: ";
    string separator3 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator3;
      text += "0x" + TxMpduFail[i].ToString("x2");    //  for TxMpduFail
      separator3 = ", ";
    }
    text += "]";
    text += ", ";
    text += "tx_pbs_passed: ";
    string separator4 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator4;
      text += "0x" + TxPbsPassed[i].ToString("x2");    //  for TxPbsPassed
      separator4 = ", ";
    }
    text += "]";
    text += ", ";
    text += "tx_pbs_failed: ";
    string separator5 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator5;
      text += "0x" + TxPbsFailed[i].ToString("x2");    //  for TxPbsFailed
      separator5 = ", ";
    }
    text += "]";
    text += "}\n";
    return text;
  }
}

/// <summary>
/// Receive statistics: six 8-byte arrays followed by one interval byte, 6 × 8 + 1 = 49 bytes.
/// </summary>
public class RxStatistics                   // stat_mac_rx_t
{
  public const uint RxAckdLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint RxFailLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint RxPbsPassedLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint RxPbsFailedLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint TurboBerPassedLength = 8;       // STAT_NUM_LM_PACKET_TYPES
  public const uint TurboBerFailedLength = 8;       // (8*8)/8
  public byte[] RxMpduAckd { get { return rxMpduAckd; } set { rxMpduAckd = value; } }  // rx_mpdu_ackd
  public byte[] RxMpduFail { get { return rxMpduFail; } set { rxMpduFail = value; } }  // rx_mpdu_fail
  public byte[] RxPbsPassed { get { return rxPbsPassed; } set { rxPbsPassed = value; } }  // rx_pbs_passed
  public byte[] RxPbsFailed { get { return rxPbsFailed; } set { rxPbsFailed = value; } }  // rx_pbs_failed
  public byte[] TurboBerPassed { get { return turboBerPassed; } set { turboBerPassed = value; } }  // turbo_ber_passed
  public byte[] TurboBerFailed { get { return turboBerFailed; } set { turboBerFailed = value; } }  // turbo_ber_failed
  /// <summary>
  /// The only scalar in the record. It is written after all six arrays, at byte 48.
  /// </summary>
  private byte rxIntervals;
  public byte RxIntervals { get { return rxIntervals; } set { rxIntervals = value; } }  // rx_intervals

  /// <summary>
  /// Preallocated so Read can store by index. An assigned array with fewer than 8 elements makes
  /// the serializers throw.
  /// </summary>
  private byte[] rxMpduAckd = new byte[8];
  private byte[] rxMpduFail = new byte[8];
  private byte[] rxPbsPassed = new byte[8];
  private byte[] rxPbsFailed = new byte[8];
  private byte[] turboBerPassed = new byte[8];
  private byte[] turboBerFailed = new byte[8];

  // CONSTRUCTOR
  public RxStatistics() {}  
  /// <summary>
  /// Keeps references to the arrays passed in, so a later Read changes the caller's arrays.
  /// </summary>
  public RxStatistics(byte[] rxMpduAckdValue, byte[] rxMpduFailValue, byte[] rxPbsPassedValue, byte[] rxPbsFailedValue, byte[] turboBerPassedValue, byte[] turboBerFailedValue, byte rxIntervalsValue) : this()
  {
    rxMpduAckd = rxMpduAckdValue;
    rxMpduFail = rxMpduFailValue;
    rxPbsPassed = rxPbsPassedValue;
    rxPbsFailed = rxPbsFailedValue;
    turboBerPassed = turboBerPassedValue;
    turboBerFailed = turboBerFailedValue;
    rxIntervals = rxIntervalsValue;
  }

  // BINARY SER/DES METHODS
  /// <summary> Serialize struct, returning byte array.
  /// </summary>
  /// <returns> byte[] :: Serialized struct byte array.
  /// </returns>
  public byte[] ToBytes()
  {
    byte[] buffer = new byte[GetSize()];
    Write(buffer, 0);
    return buffer;
  }

  /// <summary> Serialize struct into provided byte array
  ///           and starting offset.
  /// </summary>
  /// <returns> int :: New offset after serialized struct.
  /// </returns>
  public int Write(
    byte[] buffer,        // Serialized struct gets put here
    int    offset         // Starting offset for put
    )
  { for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, RxMpduAckd[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, RxMpduFail[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, RxPbsPassed[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, RxPbsFailed[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, TurboBerPassed[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, TurboBerFailed[i]);
    }
    // Written last. Moving it ahead of the arrays would shift every counter by one byte.
    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, RxIntervals);
    return offset;
  }

  /// <summary> Deserialize byte array into struct.
  /// </summary>
  /// <returns> RxStatistics :: struct returned by this call.
  /// </returns>
  public static RxStatistics Parse(
    byte[] buffer         // Serialized struct byte array
    )
  {
    return ParseAt(buffer, 0);
  }

  /// <summary> Deserialize byte[] into struct, providing starting offset.
  /// </summary>
  /// <returns> RxStatistics :: struct returned by this call.
  /// </returns>
  public static RxStatistics ParseAt(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  {
    RxStatistics statistics = new RxStatistics();
    statistics.Read(buffer, offset);
    return statistics;
  }

  /// <summary> Deserialize byte array into existing struct,
  ///           providing starting offset.
  /// </summary>
  /// <returns> int :: New offset after deserializing into struct.
  /// </returns>
  public int Read(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  { for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out rxMpduAckd[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out rxMpduFail[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out rxPbsPassed[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out rxPbsFailed[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out turboBerPassed[i]);
    }
    for (int i = 0; i < 8; i++)
    {
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out turboBerFailed[i]);
    }
    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out rxIntervals);
    return offset;
  }

  /// <summary> Determine number of bytes needed to serialize struct.
  /// </summary>
  /// <returns> int :: Number of bytes needed to serialize struct.
  /// </returns>
  public int GetSize()
  { int size = 0;
    size += 8;                                           //  for rxMpduAckd, 
                                                        //  for RxMpduAckd
    size += 8;                                           //  for rxMpduFail, 
                                                        //  for RxMpduFail
    size += 8;                                           //  for rxPbsPassed, 
                                                        //  for RxPbsPassed
    size += 8;                                           //  for rxPbsFailed, 
                                                        //  for RxPbsFailed
    size += 8;                                           //  for turboBerPassed, 
                                                        //  for TurboBerPassed
    size += 8;                                           //  for turboBerFailed, 
                                                        //  for TurboBerFailed
    size += 1;                                           //  for rxIntervals, 
                                                        //  for RxIntervals
    return size;
  }


  /// <summary> Provide ToString() display for struct.
  /// </summary>
  /// <returns> string :: generated string for struct contents.
  /// </returns>
  public override string ToString()
  { string text = "{";
    text += "rx_mpdu_ackd: ";
    string separator1 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator1;
      text += "0x" + RxMpduAckd[i].ToString("x2");    //  for RxMpduAckd
      separator1 = ", ";
    }
    text += "]";
    text += ", ";
    text += "rx_mpdu_fail: ";
    string separator2 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator2;
      text += "0x" + RxMpduFail[i].ToString("x2");    //  for RxMpduFail
      separator2 = ", ";
    }
    text += "]";
    text += ", ";
    text += "rx_pbs_passed: ";
    string separator3 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator3;
      text += "0x" + RxPbsPassed[i].ToString("x2");    //  for RxPbsPassed
      separator3 = ", ";
    }
    text += "]";
    text += ", ";
    text += "rx_pbs_failed: ";
    string separator4 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator4;
      text += "0x" + RxPbsFailed[i].ToString("x2");    //  for RxPbsFailed
      separator4 = ", ";
    }
    text += "]";
    text += ", ";
    text += "turbo_ber_passed: ";
    string separator5 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator5;
      text += "0x" + TurboBerPassed[i].ToString("x2");    //  for TurboBerPassed
      separator5 = ", ";
    }
    text += "]";
    text += ", ";
    text += "turbo_ber_failed: ";
    string separator6 = "[";
    for (int i = 0; i < 8; i++)
    { text += separator6;
      text += "0x" + TurboBerFailed[i].ToString("x2");    //  for TurboBerFailed
      separator6 = ", ";
    }
    text += "]";
    text += ", ";
    text += "rx_intervals: ";
    // Printed as two hex digits, for example 12 shows as 0x0c.
    text += "0x" + RxIntervals.ToString("x2");           //  for RxIntervals
    text += "}\n";
    return text;
  }
}

