/// <summary>
/// Encodes and decodes one fixed-layout record: a 16-bit id, two single-byte counters and a nested
/// DataSegment, written in that order. Serialize and Deserialize each thread a position through
/// PrimitiveCodec calls and then hand off to the segment's own methods, returning the offset just
/// past the segment. ToBytes depends on SerialLength matching this layout exactly, and FromBytesAt
/// depends on the default constructor having already created a segment to fill.
/// </summary>
public class ChunkPacket : IHeaderCodec {
private ushort packetId;
private byte totalPackets;
private byte packetNum;
private DataSegment chunk;
/// <summary>
/// A segment is allocated here because Deserialize fills Chunk in place rather than creating one.
/// </summary>
public ChunkPacket() {
chunk = new DataSegment();
}
public ChunkPacket(ushort packetId, byte totalPackets, byte packetNum, DataSegment chunk) {
this.packetId = packetId;
this.totalPackets = totalPackets;
this.packetNum = packetNum;
this.chunk = chunk;
}
public ushort PacketId {
get {
return packetId;
}
set {
packetId = value;
}
}
public byte TotalPackets {
get {
return totalPackets;
}
set {
totalPackets = value;
}
}
public byte PacketNum {
get {
return packetNum;
}
set {
packetNum = value;
}
}
public DataSegment Chunk {
get {
return chunk;
}
set {
chunk = value;
}
}
public byte[] ToBytes() {
byte[] bytes = new byte[SerialLength()];
Serialize(bytes, 0);
return bytes;
}
/// <summary>
/// The returned position lies just past the segment, so callers can chain further writes into the
/// same buffer.
/// </summary>
public int Serialize(byte[] buffer, int position) {
position = PrimitiveCodec.WriteUInt16(buffer, position, PacketId);
position = PrimitiveCodec.WriteByte(buffer, position, TotalPackets);
position = PrimitiveCodec.WriteByte(buffer, position, PacketNum);
position = Chunk.Serialize(buffer, position);
return position;
}
public static ChunkPacket FromBytes(byte[] buffer) {
return FromBytesAt(buffer, 0);
}
public static ChunkPacket FromBytesAt(byte[] buffer, int position) {
ChunkPacket packet = new ChunkPacket();
packet.Deserialize(buffer, position);
return packet;
}
/// <summary>
/// Reads in the same order Serialize writes, storing straight into the fields through out
/// parameters.
/// </summary>
public int Deserialize(byte[] buffer, int position) {
position = PrimitiveCodec.ReadUInt16(buffer, position, out packetId);
position = PrimitiveCodec.ReadByte(buffer, position, out totalPackets);
position = PrimitiveCodec.ReadByte(buffer, position, out packetNum);
position = Chunk.Deserialize(buffer, position);
return position;
}
/// <summary>
/// For example, a segment whose Length is 3 takes 2 + 2 + 1 = 5 bytes, giving 4 + 5 = 9 in total.
/// </summary>
public int SerialLength() {
int size = 0;
size += 2;
size++;
size++;
size += Chunk.SerialLength();
return size;
}
public override string ToString() {
string text = "{";
text += "packet_id: ";
text = text + "0x" + PacketId.ToString("x4");
text += ", ";
text += "total_packets: ";
text = text + "0x" + TotalPackets.ToString("x2");
text += ", ";
text += "packet_num: ";
text = text + "0x" + PacketNum.ToString("x2");
text += ", ";
text += "oblania_packet_chunk: ";
text += Chunk.ToString();
text += "}\n";
return text;
}
}
