/*
 * Encodes and decodes a command carrying one byte, Pass. SerialLength is 1, and both instance
 * methods return the offset one past that byte.
 */
using System;

public class PassCommand : IGroupCodec {

private byte pass;


public byte Pass {
get { return pass; }
set { pass = value; }
}

public PassCommand() {}

public PassCommand(
byte pass
) {
this.pass = pass;
}


public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.WriteByte(buffer, offset, Pass);
return offset;
}

public static PassCommand Deserialize(byte[] data) {
return Deserialize10(data, 0);
}

public static PassCommand Deserialize10(byte[] data, int offset) {
PassCommand obj = new PassCommand();
obj.Deserialize(data, offset);
return obj;
}

/// <summary>
/// Deserialize10 calls this on a new object, so pass is the only field it sets.
/// </summary>
public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out pass);
return offset;
}

public int SerialLength() {
int req = 0;
req += 1;
return req; 
}


/// <summary>
/// Prints the value as two hex digits followed by a newline, so Pass 1 gives "{pass: 0x01}".
/// </summary>
public override string ToString() {
String str = "{";
str = str + "pass: ";
str = str + "0x" + Pass.ToString("x2");
str = str + "}\n";
return str;
}
}
