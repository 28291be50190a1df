/*
 * Encodes and decodes an operation status as one byte, the same single-byte layout as the device
 * status reply. SerialLength is 1, and each method returns the offset one past that byte.
 */
using System;

public class OperationStatus : IGroupCodec {

private byte status;


public byte Status {
get { return status; }
set { status = value; }
}

public OperationStatus() {}

public OperationStatus(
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

public static OperationStatus Deserialize(byte[] data) {
return Deserialize15(data, 0);
}

public static OperationStatus Deserialize15(byte[] data, int offset) {
OperationStatus obj = new OperationStatus();
obj.Deserialize(data, offset);
return obj;
}

/// <summary>
/// Overwrites only status and returns offset + 1; Deserialize15 runs it on a fresh object.
/// </summary>
public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out status);
return offset;
}

public int SerialLength() {
int req = 0;
req += 1;
return req; 
}


public override string ToString() {
String str = "{";
str = str + "status: ";
str = str + "0x" + Status.ToString("x2");
str = str + "}\n";
return str;
}
}
