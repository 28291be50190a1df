/*
 * Encodes a 16-bit offset and a 16-bit length, followed by no more than one byte taken from the
 * data array. Serialize, Deserialize and SerialLength each cap the payload at min(Length, 1)
 * bytes, so a record is always four or five bytes long.
 */
using System;
public class DataSegment : IHeaderCodec {
public const uint FormatVersion = 1u;
private ushort offset;
private ushort length;
private byte[] data;
/// <summary>
/// Deserialize writes into data[0] without allocating, so the default instance needs this one-byte
/// array.
/// </summary>
public DataSegment() {
data = new byte[1];
}
public DataSegment(ushort offset, ushort length, byte[] data) {
this.offset = offset;
this.length = length;
this.data = data;
}
public ushort Offset {
get {
return offset;
}
set {
offset = value;
}
}
public ushort Length {
get {
return length;
}
set {
length = value;
}
}
public byte[] Data {
get {
return data;
}
set {
data = value;
}
}
public byte[] ToBytes() {
byte[] bytes = new byte[SerialLength()];
Serialize(bytes, 0);
return bytes;
}
/// <summary>
/// When Length is 0 only the four header bytes are written; otherwise exactly one byte of Data
/// follows.
/// </summary>
public int Serialize(byte[] buffer, int position) {
position = PrimitiveCodec.WriteUInt16(buffer, position, Offset);
position = PrimitiveCodec.WriteUInt16(buffer, position, Length);
for (int i = 0; i < Length && i < 1; i++) {
position = PrimitiveCodec.WriteByte(buffer, position, Data[i]);
}
return position;
}
public static DataSegment FromBytes(byte[] buffer) {
return FromBytesAt(buffer, 0);
}
public static DataSegment FromBytesAt(byte[] buffer, int position) {
DataSegment segment = new DataSegment();
segment.Deserialize(buffer, position);
return segment;
}
/// <summary>
/// Reads into the existing data array, so that array must already have at least one element
/// whenever Length is nonzero.
/// </summary>
public int Deserialize(byte[] buffer, int position) {
position = PrimitiveCodec.ReadUInt16(buffer, position, out offset);
position = PrimitiveCodec.ReadUInt16(buffer, position, out length);
for (int i = 0; i < Length && i < 1; i++) {
position = PrimitiveCodec.ReadByte(buffer, position, out data[i]);
}
return position;
}
public int SerialLength() {
int size = 0;
size += 2;
size += 2;
// For example, Length 5 gives min(5, 1) = 1, so the size is 2 + 2 + 1 = 5; Length 0 gives a size
// of 4.
size += (int)System.Math.Min((uint)Length, 1u);
return size;
}
public override string ToString() {
string text = "{";
text += "offset: ";
text = text + "0x" + Offset.ToString("x4");
text += ", ";
text += "length: ";
text = text + "0x" + Length.ToString("x4");
text += ", ";
text += "data: ";
string separator = "[";
int i;
// Prints min(Length, Data.Length) bytes, or none if Data is null, so this output can show more
// bytes than Serialize writes.
for (i = 0; i < Length && Data != null && i < Data.Length; i++) {
text += separator;
text = text + "0x" + Data[i].ToString("x2");
separator = ", ";
}
text += "]";
text += "}\n";
return text;
}
}
