/// <summary>
/// Describes one packet of a subtree reply: a status, the total packet count, this packet's number
/// and a nested XmlSubtree payload, encoded in that order. The two ushort fields take 2 bytes each.
/// The payload's encoding and length are handled by XmlSubtree's own serialize, deserialize and
/// serialLength, and the offset is passed through so the payload starts right after packetNum. The
/// parameterless constructor creates an empty XmlSubtree so that FromByteArrayAt can deserialize
/// into it.
/// </summary>
public class GetXmlSubtreeResponse : SerializableBase {
  private EnumCodec.GetXMLSubtreeFromConfigurationResponseStatus status;
  private ushort totalPackets;
  private ushort packetNum;
  private XmlSubtree xmlSubtreeData;
  public EnumCodec.GetXMLSubtreeFromConfigurationResponseStatus Status {
    get {
      return status;
    }
    set {
      status = value;
    }
  }
  public ushort TotalPackets {
    get {
      return totalPackets;
    }
    set {
      totalPackets = value;
    }
  }
  public ushort PacketNum {
    get {
      return packetNum;
    }
    set {
      packetNum = value;
    }
  }
  public XmlSubtree XmlSubtreeData {
    get {
      return xmlSubtreeData;
    }
    set {
      xmlSubtreeData = value;
    }
  }
  public GetXmlSubtreeResponse () {
    xmlSubtreeData = new XmlSubtree();
  }
  /// <summary>
  /// Keeps the passed XmlSubtree reference as it is. serialize, deserialize and serialLength all
  /// call into it, so it must not be null before any of them runs.
  /// </summary>
  public GetXmlSubtreeResponse (EnumCodec.GetXMLSubtreeFromConfigurationResponseStatus param_status, ushort param_totalPackets, ushort param_packetNum, XmlSubtree param_xmlSubtreeData) {
    status = param_status;
    totalPackets = param_totalPackets;
    packetNum = param_packetNum;
    xmlSubtreeData = param_xmlSubtreeData;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = EnumCodec.WriteGetXmlSubtreeResponseStatus(_cgenDest, _cgenOffset, status);
    _cgenOffset = PrimitiveCodec.WriteUInt16(_cgenDest, _cgenOffset, totalPackets);
    _cgenOffset = PrimitiveCodec.WriteUInt16(_cgenDest, _cgenOffset, packetNum);
    // The subtree is written last, and its returned offset becomes this message's end offset, so
    // anything after it in a buffer starts there.
    _cgenOffset = xmlSubtreeData.serialize(_cgenDest, _cgenOffset);
    return _cgenOffset;
  }

  public static GetXmlSubtreeResponse FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static GetXmlSubtreeResponse FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    GetXmlSubtreeResponse retVal = new GetXmlSubtreeResponse();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = EnumCodec.ReadGetXmlSubtreeResponseStatus(_cgenSrc, _cgenOffset, out status);
    _cgenOffset = PrimitiveCodec.ReadUInt16(_cgenSrc, _cgenOffset, out totalPackets);
    _cgenOffset = PrimitiveCodec.ReadUInt16(_cgenSrc, _cgenOffset, out packetNum);
    // Reads the payload into the existing xmlSubtreeData object rather than creating a new one, so
    // a reference a caller already holds sees the new contents.
    _cgenOffset = xmlSubtreeData.deserialize(_cgenSrc, _cgenOffset);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += EnumCodec.GetXmlSubtreeResponseStatusSize(status);
    serial_length += 2;
    serial_length += 2;
    // Example: a status of size s and a payload of p bytes give s + 4 + p, where the 4 is
    // totalPackets plus packetNum.
    serial_length += xmlSubtreeData.serialLength();
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "status: ";
    outStr += status.ToString();
    outStr += ", ";
    outStr += "total_packets: ";
    // totalPackets and packetNum are printed under snake_case labels as four hex digits, so 3
    // shows as 0x0003.
    outStr += "0x" + totalPackets.ToString("x4");
    outStr += ", ";
    outStr += "packet_num: ";
    outStr += "0x" + packetNum.ToString("x4");
    outStr += ", ";
    outStr += "xmlSubtreeData: ";
    outStr += xmlSubtreeData.ToString();
    outStr += "}\n";
    return outStr;
  }
}
