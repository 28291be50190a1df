/*
 * Encodes and decodes a reply made of a single status byte. SerialLength is always 1, and both
 * Serialize and Deserialize return the offset one past the byte they touch.
 */
using System;

public class DeviceStatusReply : IGroupCodec {

private byte status;


public byte Status {
get { return status; }
set { status = value; }
}

public DeviceStatusReply() {}

public DeviceStatusReply(
byte status
) {
this.status = status;
}


public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.WriteByte(buffer, offset, Status);
return offset;
}

public static DeviceStatusReply Deserialize(byte[] data) {
return Deserialize13(data, 0);
}

public static DeviceStatusReply Deserialize13(byte[] data, int offset) {
DeviceStatusReply obj = new DeviceStatusReply();
obj.Deserialize(data, offset);
return obj;
}

public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out status);
return offset;
}

public int SerialLength() {
int req = 0;
req += 1;
return req; 
}


/// <summary>
/// Prints the byte as two lowercase hex digits followed by a newline, so status 10 becomes
/// "{status: 0x0a}".
/// </summary>
public override string ToString() {
String str = "{";
str = str + "status: ";
str = str + "0x" + Status.ToString("x2");
str = str + "}\n";
return str;
}
}
