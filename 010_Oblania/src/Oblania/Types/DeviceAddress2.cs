/*
 * Encodes and decodes a 2-byte device address: hardware type, then device number. These are the
 * same two bytes that open the page address, page header, data block and firmware records.
 */
using System;
namespace Oblania.Types;

/// <summary>
/// Declared in the file-scoped namespace Oblania.Types, so callers outside it need a using
/// directive or the fully qualified name.
/// </summary>
public class DeviceAddress2 : IGroupCodec {

private byte targetHwType;
private byte deviceNumber;


public byte TargetHwType {
get { return targetHwType; }
set { targetHwType = value; }
}

public byte DeviceNumber {
get { return deviceNumber; }
set { deviceNumber = value; }
}

public DeviceAddress2() {}

public DeviceAddress2(
byte targetHwType,   byte deviceNumber
) {
this.targetHwType = targetHwType;
this.deviceNumber = deviceNumber;
}


public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.WriteByte(buffer, offset, TargetHwType);
offset = PrimitiveCodec.WriteByte(buffer, offset, DeviceNumber);
return offset;
}

public static DeviceAddress2 Deserialize(byte[] data) {
return Deserialize19(data, 0);
}

public static DeviceAddress2 Deserialize19(byte[] data, int offset) {
DeviceAddress2 obj = new DeviceAddress2();
obj.Deserialize(data, offset);
return obj;
}

/// <summary>
/// Reads exactly two bytes and returns offset + 2, so a caller can go on parsing any fields that
/// follow in the same buffer.
/// </summary>
public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out targetHwType);
offset = PrimitiveCodec.ReadByte(buffer, offset,out deviceNumber);
return offset;
}

public int SerialLength() {
int req = 0;
req += 1;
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
str = str + "}\n";
return str;
}
}
