/*
 * Encodes and decodes a 4-byte page address: hardware type, device number and a 16-bit page
 * number. The layout is the same as the first four bytes of the page header and data block
 * records. Serialize, Deserialize and SerialLength must keep the same field order and widths to
 * stay in step.
 */
using System;

public class PageAddress : IGroupCodec {

private byte targetHwType;
private byte deviceNumber;
/// <summary>
/// 16 bits wide, so page numbers run from 0 to 65535 and take two of the four bytes.
/// </summary>
private ushort pageNumber;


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

public PageAddress() {}

public PageAddress(
byte targetHwType,   byte deviceNumber,   ushort pageNumber
) {
this.targetHwType = targetHwType;
this.deviceNumber = deviceNumber;
this.pageNumber = pageNumber;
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
return offset;
}

public static PageAddress Deserialize(byte[] data) {
return Deserialize17(data, 0);
}

public static PageAddress Deserialize17(byte[] data, int offset) {
PageAddress obj = new PageAddress();
obj.Deserialize(data, offset);
return obj;
}

public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out targetHwType);
offset = PrimitiveCodec.ReadByte(buffer, offset,out deviceNumber);
offset = PrimitiveCodec.ReadUInt16(buffer, offset,out pageNumber);
return offset;
}

/// <summary>
/// 1 + 1 + 2 = 4. This is the size Serialize() allocates and how far both instance methods advance
/// the offset.
/// </summary>
public int SerialLength() {
int req = 0;
req += 1;
req += 1;
req += 2;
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
str = str + "}\n";
return str;
}
}
