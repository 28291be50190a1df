/*
 * Encodes and decodes a one-byte command that holds a signed power level from -128 to 127, using
 * PrimitiveCodec's signed byte calls.
 */
using System;

public class PowerCommand : IGroupCodec {

private sbyte powerLevel;


public sbyte PowerLevel {
get { return powerLevel; }
set { powerLevel = value; }
}

public PowerCommand() {}

public PowerCommand(
sbyte powerLevel
) {
this.powerLevel = powerLevel;
}


public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.WriteSByte(buffer, offset, PowerLevel);
return offset;
}

public static PowerCommand Deserialize(byte[] data) {
return Deserialize11(data, 0);
}

public static PowerCommand Deserialize11(byte[] data, int offset) {
PowerCommand obj = new PowerCommand();
obj.Deserialize(data, offset);
return obj;
}

public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadSByte(buffer, offset,out powerLevel);
return offset;
}

public int SerialLength() {
int req = 0;
req += 1;
return req; 
}


/// <summary>
/// Unlike the other codecs, this prints the level in signed decimal under the label power, so -5
/// appears as "{power: -5}" followed by a newline.
/// </summary>
public override string ToString() {
String str = "{";
str = str + "power: ";
str = str + PowerLevel;
str = str + "}\n";
return str;
}
}
