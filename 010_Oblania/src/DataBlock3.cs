/*
 * Encodes and decodes a data block: a 13-byte header (hardware type, device number, 16-bit page
 * number, block number, 32-bit block offset, 16-bit checksum, 16-bit length) followed by up to 64
 * payload bytes. BlockLength decides how many payload bytes Serialize, Deserialize, SerialLength
 * and ToString touch, and each of them caps that count at 64. Serialize and Deserialize pass the
 * offset returned by each PrimitiveCodec call into the next, so both return the position just past
 * the block.
 */
using System;

public class DataBlock3 : IGroupCodec {

public const uint MaxDataLength = 64;

private byte targetHwType;
private byte deviceNumber;
private ushort pageNumber;
private byte blockNumber;
private uint blockOffset;
private ushort checksum;
private ushort blockLength;
/// <summary>
/// The default constructor allocates 64 bytes. The other constructor and the setter keep the
/// caller's array, which must hold at least min(BlockLength, 64) bytes for Serialize and ToString.
/// </summary>
private byte[] data;


public byte TargetHwType {
get { return targetHwType; }
set { targetHwType = value; }
}

public byte DeviceNumber {
get { return deviceNumber; }
set { deviceNumber = value; }
}

public ushort PageNumber {
get { return pageNumber; }
set { pageNumber = value; }
}

public byte BlockNumber {
get { return blockNumber; }
set { blockNumber = value; }
}

public uint BlockOffset {
get { return blockOffset; }
set { blockOffset = value; }
}

public ushort Checksum {
get { return checksum; }
set { checksum = value; }
}

public ushort BlockLength {
get { return blockLength; }
set { blockLength = value; }
}

public byte[] Data {
get { return data; }
set { data = value; }
}

public DataBlock3() {
data = new byte[64];
}

public DataBlock3(
byte targetHwType,   byte deviceNumber,   ushort pageNumber,   byte blockNumber,   uint blockOffset,   ushort checksum,   ushort blockLength,   byte[] data
) {
this.targetHwType = targetHwType;
this.deviceNumber = deviceNumber;
this.pageNumber = pageNumber;
this.blockNumber = blockNumber;
this.blockOffset = blockOffset;
this.checksum = checksum;
this.blockLength = blockLength;
this.data = data;
}


public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.WriteByte(buffer, offset, TargetHwType);
offset = PrimitiveCodec.WriteByte(buffer, offset, DeviceNumber);
offset = PrimitiveCodec.WriteUInt16(buffer, offset, PageNumber);
offset = PrimitiveCodec.WriteByte(buffer, offset, BlockNumber);
offset = PrimitiveCodec.WriteUInt32(buffer, offset, BlockOffset);
offset = PrimitiveCodec.WriteUInt16(buffer, offset, Checksum);
offset = PrimitiveCodec.WriteUInt16(buffer, offset, BlockLength);
// BlockLength goes into the header unchanged, but at most 64 payload bytes follow it. With
// BlockLength 100 the header says 100 and only bytes 0 to 63 of Data are written.
for (int i = 0; i < BlockLength; i++) {
if(i >= 64) {
break;
}
offset = PrimitiveCodec.WriteByte(buffer, offset, Data[i]);
}
return offset;
}

public static DataBlock3 Deserialize(byte[] data) {
return Deserialize16(data, 0);
}

public static DataBlock3 Deserialize16(byte[] data, int offset) {
DataBlock3 obj = new DataBlock3();
obj.Deserialize(data, offset);
return obj;
}

public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out targetHwType);
offset = PrimitiveCodec.ReadByte(buffer, offset,out deviceNumber);
offset = PrimitiveCodec.ReadUInt16(buffer, offset,out pageNumber);
offset = PrimitiveCodec.ReadByte(buffer, offset,out blockNumber);
offset = PrimitiveCodec.ReadUInt32(buffer, offset,out blockOffset);
offset = PrimitiveCodec.ReadUInt16(buffer, offset,out checksum);
offset = PrimitiveCodec.ReadUInt16(buffer, offset,out blockLength);
// Payload is read into the existing data array. With a stored length of 10, only indexes 0 to 9
// change, and later bytes keep what the array held before (zeros on a fresh object from
// Deserialize16). With a stored length of 100, 64 bytes are read and the returned offset is 77
// past the start.
for (int i = 0; i < BlockLength; i++) {
if(i >= 64) {
break;
}
offset = PrimitiveCodec.ReadByte(buffer, offset,out data[i]);
}
return offset;
}

public int SerialLength() {
int req = 0;
req += 1;
req += 1;
req += 2;
req += 1;
req += 4;
req += 2;
req += 2;
// Matches the bytes Serialize writes: BlockLength 10 gives 13 + 10 = 23, and BlockLength 100 gives
// 13 + 64 = 77.
req += (int)Math.Min((uint)BlockLength, MaxDataLength);
return req; 
}


public override string ToString() {
String str = "{";
str = str + "target_hw_type: ";
str = str + "0x" + TargetHwType.ToString("x2");
str = str + ", ";
str = str + "device_number: ";
str = str + "0x" + DeviceNumber.ToString("x2");
str = str + ", ";
str = str + "page_number: ";
str = str + "0x" + PageNumber.ToString("x4");
str = str + ", ";
str = str + "block_number: ";
str = str + "0x" + BlockNumber.ToString("x2");
str = str + ", ";
str = str + "block_offset: ";
str = str + "0x" + BlockOffset.ToString("x8");
str = str + ", ";
str = str + "checksum: ";
str = str + "0x" + Checksum.ToString("x4");
str = str + ", ";
str = str + "block_length: ";
str = str + "0x" + BlockLength.ToString("x4");
str = str + ", ";
str = str + "data: ";
String separator = "[";
for (int i = 0; i < BlockLength && i < MaxDataLength; i++) {
str = str + separator;
str = str + "0x" + Data[i].ToString("x2");
separator = ", ";
}
str = str + "]";
str = str + "}\n";
return str;
}
}
