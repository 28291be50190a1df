/*
 * Encodes and decodes a fixed 17-byte record: one status byte followed by a 16-byte block mask.
 * Serialize and Deserialize walk the fields in the same order and pass the offset returned by each
 * PrimitiveCodec call into the next, so both return the position just past the record.
 */
using System;

public class BlockMaskStatus : IGroupCodec {

public const uint MaskLength = 16;

private byte status;
/// <summary>
/// Must hold at least 16 bytes whenever Serialize, Deserialize or ToString runs. Only the first 16
/// are written or read, and a shorter array throws IndexOutOfRangeException.
/// </summary>
private byte[] receivedBlockMask;


public byte Status {
get { return status; }
set { status = value; }
}

public byte[] ReceivedBlockMask {
get { return receivedBlockMask; }
set { receivedBlockMask = value; }
}

public BlockMaskStatus() {
receivedBlockMask = new byte[16];
}

public BlockMaskStatus(
byte status,   byte[] receivedBlockMask
) {
this.status = status;
this.receivedBlockMask = receivedBlockMask;
}


public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.WriteByte(buffer, offset, Status);
for (int i = 0; i < 16; i++) {
offset = PrimitiveCodec.WriteByte(buffer, offset, ReceivedBlockMask[i]);
}
return offset;
}

public static BlockMaskStatus Deserialize(byte[] data) {
return Deserialize18(data, 0);
}

public static BlockMaskStatus Deserialize18(byte[] data, int offset) {
BlockMaskStatus obj = new BlockMaskStatus();
obj.Deserialize(data, offset);
return obj;
}

/// <summary>
/// Overwrites status and writes into the array the object already holds instead of allocating a new
/// one, so an array given to the constructor or setter is changed in place.
/// </summary>
public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out status);
for (int i = 0; i < 16; i++) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out receivedBlockMask[i]);
}
return offset;
}

public int SerialLength() {
int req = 0;
req += 1;
req += 16;
return req; 
}


public override string ToString() {
String str = "{";
str = str + "status: ";
str = str + "0x" + Status.ToString("x2");
str = str + ", ";
str = str + "received_block_mask: ";
String separator = "[";
for (int i = 0; i < 16; i++) {
str = str + separator;
str = str + "0x" + ReceivedBlockMask[i].ToString("x2");
separator = ", ";
}
str = str + "]";
str = str + "}\n";
return str;
}
}
