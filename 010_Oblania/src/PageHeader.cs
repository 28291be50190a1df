/*
 * Encodes and decodes a 5-byte page header: hardware type, device number, 16-bit page number and a
 * block count. Its first four bytes match the page address layout, with the block count added at
 * the end. Serialize and Deserialize pass the offset returned by each PrimitiveCodec call into the
 * next, so both return the position just past the header.
 */
using System;

public class PageHeader : IGroupCodec {

private byte targetHwType;
private byte deviceNumber;
private ushort pageNumber;
/// <summary>
/// One byte wide, so a page can announce at most 255 blocks; a count of 0 is carried as given.
/// </summary>
private byte numBlocksInPage;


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

public byte NumBlocksInPage {
get { return numBlocksInPage; }
set { numBlocksInPage = value; }
}

public PageHeader() {}

public PageHeader(
byte targetHwType,   byte deviceNumber,   ushort pageNumber,   byte numBlocksInPage
) {
this.targetHwType = targetHwType;
this.deviceNumber = deviceNumber;
this.pageNumber = pageNumber;
this.numBlocksInPage = numBlocksInPage;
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
offset = PrimitiveCodec.WriteByte(buffer, offset, NumBlocksInPage);
return offset;
}

public static PageHeader Deserialize(byte[] data) {
return Deserialize14(data, 0);
}

public static PageHeader Deserialize14(byte[] data, int offset) {
PageHeader obj = new PageHeader();
obj.Deserialize(data, offset);
return obj;
}

public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out targetHwType);
offset = PrimitiveCodec.ReadByte(buffer, offset,out deviceNumber);
offset = PrimitiveCodec.ReadUInt16(buffer, offset,out pageNumber);
offset = PrimitiveCodec.ReadByte(buffer, offset,out numBlocksInPage);
return offset;
}

/// <summary>
/// 1 + 1 + 2 + 1 = 5. Changing a field width here without changing Serialize and Deserialize would
/// make Serialize() allocate the wrong buffer size.
/// </summary>
public int SerialLength() {
int req = 0;
req += 1;
req += 1;
req += 2;
req += 1;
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
str = str + "num_blocks_in_page: ";
// Printed in hex, so a page of 16 blocks shows num_blocks_in_page: 0x10.
str = str + "0x" + NumBlocksInPage.ToString("x2");
str = str + "}\n";
return str;
}
}
