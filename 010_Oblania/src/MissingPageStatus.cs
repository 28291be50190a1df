/*
 * Encodes and decodes a 3-byte record: a status byte followed by a 16-bit page number. Both are
 * written and read in that order, with the offset passed from one PrimitiveCodec call to the next,
 * so each method returns the position just past the record.
 */
using System;

public class MissingPageStatus : IGroupCodec {

private byte status;
/// <summary>
/// Only 16 bits wide, so page numbers run from 0 to 65535, the same width as PageNumber in the page
/// and block records.
/// </summary>
private ushort missingPage;


public byte Status {
get { return status; }
set { status = value; }
}

public ushort MissingPage {
get { return missingPage; }
set { missingPage = value; }
}

public MissingPageStatus() {}

public MissingPageStatus(
byte status,   ushort missingPage
) {
this.status = status;
this.missingPage = missingPage;
}


public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.WriteByte(buffer, offset, Status);
offset = PrimitiveCodec.WriteUInt16(buffer, offset, MissingPage);
return offset;
}

public static MissingPageStatus Deserialize(byte[] data) {
return Deserialize20(data, 0);
}

public static MissingPageStatus Deserialize20(byte[] data, int offset) {
MissingPageStatus obj = new MissingPageStatus();
obj.Deserialize(data, offset);
return obj;
}

public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out status);
offset = PrimitiveCodec.ReadUInt16(buffer, offset,out missingPage);
return offset;
}

public int SerialLength() {
int req = 0;
req += 1;
req += 2;
return req; 
}


public override string ToString() {
String str = "{";
str = str + "status: ";
str = str + "0x" + Status.ToString("x2");
str = str + ", ";
str = str + "missing_page: ";
// Padded to four hex digits, so page 5 prints as 0x0005.
str = str + "0x" + MissingPage.ToString("x4");
str = str + "}\n";
return str;
}
}
