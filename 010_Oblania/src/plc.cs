#pragma warning disable 1591 // Disable warning for lack of XML comment

/// <summary>
/// Holds one key exchange result. Write, Read and GetSize walk the fields in the same order, so a
/// field added, removed or moved must change all three together or the offsets stop matching.
/// </summary>
public class KeyExchangeMessage                         // key_exchange_result_t
{
  /// <summary>
  /// Only records the key size. The serializer loops use the literal 16, so changing this value
  /// alone changes nothing on the wire.
  /// </summary>
  public const uint KeyLength = 16;            // FIELDSIZE
  private MmeCodec.KeyRequestResult          result;
  private MmeCodec.KeyType                   requestedKeyType;
  private uint                               myNonce;
  private uint                               yourNonce;
  private MmeCodec.EncryptionKeySelect       eks;
  private byte                               protocolId;
  private ushort                             protocolRunNum;
  private byte                               protocolMessageNum;
  public MmeCodec.KeyRequestResult  Result { get { return result; } set { result = value; } }  // key_exchange_result_code_t
  public MmeCodec.KeyType           RequestedKeyType { get { return requestedKeyType; } set { requestedKeyType = value; } }  // key_type_t
  public uint                         MyNonce { get { return myNonce; } set { myNonce = value; } }  // my_nonce
  public uint                         YourNonce { get { return yourNonce; } set { yourNonce = value; } }  // your_nonce
  public NetworkId                   Nid { get { return nid; } set { nid = value; } }  // egress_nid_t
  public MmeCodec.EncryptionKeySelect                  Eks { get { return eks; } set { eks = value; } }  // egress_eks_index_t
  public byte                         ProtocolId { get { return protocolId; } set { protocolId = value; } }  // protocol_id
  public ushort                       ProtocolRunNum { get { return protocolRunNum; } set { protocolRunNum = value; } }  // protocol_run_num
  public byte                         ProtocolMessageNum { get { return protocolMessageNum; } set { protocolMessageNum = value; } }  // protocol_message_num
  /// <summary>
  /// Returns the live array, not a copy. Read fills this same array in place, so a caller holding
  /// it sees it change after a Read.
  /// </summary>
  public byte[]                       Key { get { return key; } set { key = value; } }  // key (packed bytes)

  /// <summary>
  /// Created up front because Read calls ReadFrom on the existing object rather than making a new
  /// one. Setting Nid to null makes Read, Write, GetSize and ToString fail.
  /// </summary>
  private NetworkId nid = new NetworkId();
  /// <summary>
  /// Preallocated at 16 bytes so Read can store into key[i] directly. Write and ToString index 0 to
  /// 15, so a shorter array assigned through Key makes them throw.
  /// </summary>
  private byte[] key = new byte[16];

  // CONSTRUCTOR
  public KeyExchangeMessage() {}  
  /// <summary>
  /// Stores nidValue and keyValue as references, so later changes the caller makes to those objects
  /// show up in this message. keyValue needs at least 16 elements for Write to succeed.
  /// </summary>
  public KeyExchangeMessage(MmeCodec.KeyRequestResult resultValue, MmeCodec.KeyType requestedKeyTypeValue, uint myNonceValue, uint yourNonceValue, NetworkId nidValue, MmeCodec.EncryptionKeySelect eksValue, byte protocolIdValue, ushort protocolRunNumValue, byte protocolMessageNumValue, byte[] keyValue) : this()
  {
    result = resultValue;
    requestedKeyType = requestedKeyTypeValue;
    myNonce = myNonceValue;
    yourNonce = yourNonceValue;
    nid = nidValue;
    eks = eksValue;
    protocolId = protocolIdValue;
    protocolRunNum = protocolRunNumValue;
    protocolMessageNum = protocolMessageNumValue;
    key = keyValue;
  }

  // BINARY SER/DES METHODS
  /// <summary> Serialize struct, returning byte array.
  /// </summary>
  /// <returns> byte[] :: Serialized struct byte array.
  /// </returns>
  public byte[] ToBytes()
  {
    // Sized by GetSize, so the buffer is exactly as long as the bytes Write produces. The two must
    // stay in step.
    byte[] buffer = new byte[GetSize()];
    // The returned offset is ignored because it always equals the buffer length here.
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
  { offset = MmeCodec.WriteKeyRequestResult(buffer, offset, Result);  // Result has custom WriteKeyRequestResult
    // Each writer returns the offset just past what it wrote, and the next field starts there. The
    // byte layout is this sequence of calls.
    offset = MmeCodec.WriteKeyType(buffer, offset, RequestedKeyType);  // RequestedKeyType has custom WriteKeyType
    // Multi-byte integers go out least significant byte first. For example, 0x01020304 is written
    // as 04 03 02 01.
    offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, MyNonce);
    offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, YourNonce);
    // The width of the network id comes from NetworkId itself, so GetSize must ask it the same
    // way.
    offset = Nid.WriteTo(buffer, offset);      // Nid is STRUCT
    offset = MmeCodec.WriteEncryptionKeySelect(buffer, offset, Eks);  // Eks has custom WriteEncryptionKeySelect
    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, ProtocolId);
    offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ProtocolRunNum);
    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, ProtocolMessageNum);
    // Copies exactly 16 bytes. Any key bytes past index 15 are never written.
    for (int i = 0; i < 16; i++)
    {
      offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, Key[i]);
    }
    return offset;
  }

  /// <summary> Deserialize byte array into struct.
  /// </summary>
  /// <returns> KeyExchangeMessage :: struct returned by this call.
  /// </returns>
  public static KeyExchangeMessage Parse(
    byte[] buffer         // Serialized struct byte array
    )
  {
    // Starts at offset 0. Use ParseAt when the message sits after a header inside a larger frame.
    return ParseAt(buffer, 0);
  }

  /// <summary> Deserialize byte[] into struct, providing starting offset.
  /// </summary>
  /// <returns> KeyExchangeMessage :: struct returned by this call.
  /// </returns>
  public static KeyExchangeMessage ParseAt(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  {
    // A fresh instance has its own preallocated key array and NetworkId for Read to fill in.
    KeyExchangeMessage message = new KeyExchangeMessage();
    // The end offset is dropped. Callers who need to know where the message ends should call Read
    // on an instance instead.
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
  { offset = MmeCodec.ReadKeyRequestResult(buffer, offset,  out result);    // result has custom ReadKeyRequestResult
    offset = MmeCodec.ReadKeyType(buffer, offset,  out requestedKeyType);    // requestedKeyType has custom ReadKeyType
    offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out myNonce);
    offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out yourNonce);
    // Fills the existing Nid object. Any other holder of that object sees the new value.
    offset = Nid.ReadFrom(buffer, offset);              // Nid is STRUCT
    offset = MmeCodec.ReadEncryptionKeySelect(buffer, offset,  out eks);    // eks has custom ReadEncryptionKeySelect
    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out protocolId);
    offset = PrimitiveCodec.ReadUInt16LittleEndian(buffer, offset, out protocolRunNum);
    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out protocolMessageNum);
    for (int i = 0; i < 16; i++)
    {
      // Writes into the existing key array. After a Key assignment this is the caller's array, and
      // it must have at least 16 elements.
      offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out key[i]);
    }
    return offset;
  }

  /// <summary> Determine number of bytes needed to serialize struct.
  /// </summary>
  /// <returns> int :: Number of bytes needed to serialize struct.
  /// </returns>
  public int GetSize()
  { int size = 0;
    size += MmeCodec.GetKeyRequestResultLength(Result);           // Result has custom GetKeyRequestResultLength
    size += MmeCodec.GetKeyTypeLength(RequestedKeyType);           // RequestedKeyType has custom GetKeyTypeLength
    size += 4;                                           //  for MyNonce
    size += 4;                                           //  for YourNonce
    size += Nid.GetSerializedSize();                     // Nid has STRUCT
    size += MmeCodec.GetEncryptionKeySelectLength(Eks);           // Eks has custom GetEncryptionKeySelectLength
    size += 1;                                           //  for ProtocolId
    size += 2;                                           //  for ProtocolRunNum
    size += 1;                                           //  for ProtocolMessageNum
    size += 16;                                          //  for Key
    return size;
  }


  /// <summary> Provide ToString() display for struct.
  /// </summary>
  /// <returns> string :: generated string for struct contents.
  /// </returns>
  public override string ToString()
  { string text = "{";
    // Each field is labelled with its wire-struct field name rather than the property name.
    text += "result: ";
    text += Result.ToString();                        // Result is enum, using its ToString
    text += ", ";
    text += "requested_key_type: ";
    text += RequestedKeyType.ToString();                        // RequestedKeyType is enum, using its ToString
    text += ", ";
    text += "my_nonce: ";
    // "x8" pads to the full 32 bits, so 5 prints as 0x00000005.
    text += "0x" + MyNonce.ToString("x8");           //  for MyNonce
    text += ", ";
    text += "your_nonce: ";
    text += "0x" + YourNonce.ToString("x8");           //  for YourNonce
    text += ", ";
    text += "nid: ";
    text += Nid.ToString();                      // Nid has STRUCT
    text += ", ";
    text += "eks: ";
    text += Eks.ToString();                        // Eks is enum, using its ToString
    text += ", ";
    text += "protocol_id: ";
    text += "0x" + ProtocolId.ToString("x2");           //  for ProtocolId
    text += ", ";
    text += "protocol_run_num: ";
    text += "0x" + ProtocolRunNum.ToString("x4");           //  for ProtocolRunNum
    text += ", ";
    text += "protocol_message_num: ";
    text += "0x" + ProtocolMessageNum.ToString("x2");           //  for ProtocolMessageNum
    text += ", ";
    text += "key: ";
    string separator = "[";
    for (int i = 0; i < 16; i++)
    { text += separator;
      // Every key byte is printed in full, so this text exposes the key wherever it is logged.
      text += "0x" + Key[i].ToString("x2");    //  for Key
      separator = ", ";
    }
    text += "]";
    // Ends with a newline, so concatenated dumps put each message on its own line.
    text += "}\n";
    return text;
  }
}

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

/// <summary>
/// A fixed 16-byte segment header: 2+4+2+2+2+4. It has no nested structs, so its size never varies.
/// </summary>
public class ModuleHeader                    // xroute_segment_header_t
{
  /// <summary>
  /// These values are written exactly as set. Nothing here checks StructLength or DataLength
  /// against the real size of any payload.
  /// </summary>
  private ushort structLength;
  private uint   reserved;
  private ushort moduleId;
  private ushort moduleSubId;
  private ushort dataLength;
  private uint   offsetIntoModule;
  public ushort StructLength { get { return structLength; } set { structLength = value; } }  // struct_length
  /// <summary>
  /// Carried through unchanged, so whatever value is read is written back out the same.
  /// </summary>
  public uint   Reserved { get { return reserved; } set { reserved = value; } }  // rsvd
  public ushort ModuleId { get { return moduleId; } set { moduleId = value; } }  // module_id
  public ushort ModuleSubId { get { return moduleSubId; } set { moduleSubId = value; } }  // module_sub_id
  public ushort DataLength { get { return dataLength; } set { dataLength = value; } }  // data_length
  public uint   OffsetIntoModule { get { return offsetIntoModule; } set { offsetIntoModule = value; } }  // offset_into_module

  // CONSTRUCTOR
  public ModuleHeader() {}  
  public ModuleHeader(ushort structLengthValue, uint reservedValue, ushort moduleIdValue, ushort moduleSubIdValue, ushort dataLengthValue, uint offsetIntoModuleValue) : this()
  {
    structLength = structLengthValue;
    reserved = reservedValue;
    moduleId = moduleIdValue;
    moduleSubId = moduleSubIdValue;
    dataLength = dataLengthValue;
    offsetIntoModule = offsetIntoModuleValue;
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
  { offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, StructLength);
    offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, Reserved);
    offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ModuleId);
    offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, ModuleSubId);
    offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, DataLength);
    offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, OffsetIntoModule);
    return offset;
  }

  /// <summary> Deserialize byte array into struct.
  /// </summary>
  /// <returns> ModuleHeader :: struct returned by this call.
  /// </returns>
  public static ModuleHeader Parse(
    byte[] buffer         // Serialized struct byte array
    )
  {
    return ParseAt(buffer, 0);
  }

  /// <summary> Deserialize byte[] into struct, providing starting offset.
  /// </summary>
  /// <returns> ModuleHeader :: struct returned by this call.
  /// </returns>
  public static ModuleHeader ParseAt(
    byte[] buffer,        // Serialized struct gets gotten from here
    int    offset         // Starting offset for get
    )
  {
    ModuleHeader header = new ModuleHeader();
    header.Read(buffer, offset);
    return header;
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
  { offset = PrimitiveCodec.ReadUInt16LittleEndian(buffer, offset, out structLength);
    offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out reserved);
    offset = PrimitiveCodec.ReadUInt16LittleEndian(buffer, offset, out moduleId);
    offset = PrimitiveCodec.ReadUInt16LittleEndian(buffer, offset, out moduleSubId);
    offset = PrimitiveCodec.ReadUInt16LittleEndian(buffer, offset, out dataLength);
    offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out offsetIntoModule);
    return offset;
  }

  /// <summary> Determine number of bytes needed to serialize struct.
  /// </summary>
  /// <returns> int :: Number of bytes needed to serialize struct.
  /// </returns>
  public int GetSize()
  { int size = 0;
    size += 2;                                           //  for StructLength
    size += 4;                                           //  for Reserved
    size += 2;                                           //  for ModuleId
    size += 2;                                           //  for ModuleSubId
    size += 2;                                           //  for DataLength
    size += 4;                                           //  for OffsetIntoModule
    return size;
  }


  /// <summary> Provide ToString() display for struct.
  /// </summary>
  /// <returns> string :: generated string for struct contents.
  /// </returns>
  public override string ToString()
  { string text = "{";
    text += "struct_length: ";
    // Fixed-width hex per field type: four digits for ushort and eight for uint.
    text += "0x" + StructLength.ToString("x4");           //  for StructLength
    text += ", ";
    text += "rsvd: ";
    text += "0x" + Reserved.ToString("x8");           //  for Reserved
    text += ", ";
    text += "module_id: ";
    text += "0x" + ModuleId.ToString("x4");           //  for ModuleId
    text += ", ";
    text += "module_sub_id: ";
    text += "0x" + ModuleSubId.ToString("x4");           //  for ModuleSubId
    text += ", ";
    text += "data_length: ";
    text += "0x" + DataLength.ToString("x4");           //  for DataLength
    text += ", ";
    text += "offset_into_module: ";
    text += "0x" + OffsetIntoModule.ToString("x8");           //  for OffsetIntoModule
    text += "}\n";
    return text;
  }
}
