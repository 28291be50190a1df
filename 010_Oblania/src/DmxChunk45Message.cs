/// <summary>
/// Carries one 45-byte slice of DMX data with its packet number and total packet count, and encodes
/// it as a fixed block: two header bytes followed by the data bytes in order. FromBytesAt builds a
/// blank instance, whose constructor allocates the 45-byte buffer, and fills it in place with
/// deserialize.
/// </summary>
public class DmxChunk45Message: SerializableBase {
    public const uint DmxDataLength = 45;
    byte packetNumber;
    byte totalPackets;
    byte[] dmxData;

    public byte PacketNumber {
      get { return packetNumber; }
      set { packetNumber = value; }
    }

    public byte TotalPackets {
      get { return totalPackets; }
      set { totalPackets = value; }
    }

    public byte[] DmxData {
      get { return dmxData; }
      set { dmxData = value; }
    }

    public DmxChunk45Message() {
      dmxData = new byte[DmxDataLength];
    }

    /// <summary>
    /// Stores the array reference as given. serialize and ToString index it up to DmxDataLength, so
    /// it must hold at least 45 bytes.
    /// </summary>
    public DmxChunk45Message(byte packetNumber, byte totalPackets, byte[] dmxData) {
      this.packetNumber = packetNumber;
      this.totalPackets = totalPackets;
      this.dmxData = dmxData;
    }

    public byte[] ToBytes() {
      byte[] bytes = new byte[serialLength()];
      serialize(bytes, 0);
      return bytes;
    }

    /// <summary>
    /// The new modifier hides SerializableBase's serialize, so this version runs only when called
    /// through a DmxChunk45Message reference.
    /// </summary>
    public new int serialize(byte[] _cgen_dest, int _cgen_offset) {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, PacketNumber); // packetNumber
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, TotalPackets); // totalPackets
      for(int i=0; i < DmxDataLength; i++)
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, DmxData[i]); // dmxData[i]
      return _cgen_offset;
    }

    public static DmxChunk45Message FromBytes(byte[] bytes) {
      return FromBytesAt(bytes, 0);
    }

    public static DmxChunk45Message FromBytesAt(byte[] bytes, int _cgen_offset) {
      DmxChunk45Message message = new DmxChunk45Message();
      message.deserialize(bytes, _cgen_offset);
      return message;
    }

    /// <summary>
    /// Reads into the existing dmxData buffer. After the three-argument constructor that buffer is
    /// the caller's array, which this overwrites.
    /// </summary>
    public new int deserialize(byte[] _cgen_src, int _cgen_offset) {
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out packetNumber); // packetNumber
      _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out totalPackets); // totalPackets
      for(int i=0; i < DmxDataLength; i++)
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out dmxData[i]); // dmxData[i]
      return _cgen_offset;
    }

    /// <summary>
    /// Fixed at 1 + 1 + 45 = 47 bytes. The 45 must match DmxDataLength, which serialize and
    /// deserialize loop over; otherwise ToBytes allocates the wrong size.
    /// </summary>
    public int serialLength() {
      int length = 0;
      length += 1;  // packetNumber
      length += 1;  // totalPackets
      length += 45;  // dmxData
      return length;
    }

    /// <summary>
    /// Prints each byte as two lowercase hex digits, so 10 becomes 0x0a, and separates the 45 data
    /// items with commas.
    /// </summary>
    public override string ToString() {

      string _cgen_str = "{";

      _cgen_str += "packet_number: ";
      _cgen_str += "0x" + PacketNumber.ToString("x2");
      _cgen_str += ", ";
      _cgen_str += "total_packets: ";
      _cgen_str += "0x" + TotalPackets.ToString("x2");
      _cgen_str += ", ";
      _cgen_str += "dmx_packet: ";
      string _cgen_strSep_dmx_packet = "[";
      for(int i=0; i < DmxDataLength; i++) {
        _cgen_str += _cgen_strSep_dmx_packet;
        _cgen_str += "0x" + DmxData[i].ToString("x2"); // dmxData[i]
        _cgen_strSep_dmx_packet = ", ";
      }
      _cgen_str += "]";
      _cgen_str += "}\n";

      return _cgen_str;
    }
}
