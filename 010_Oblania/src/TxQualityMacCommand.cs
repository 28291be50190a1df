/// <summary>
/// Encodes and decodes a command made of a LinkQuality value followed by an OblaniaEUI64 target
/// address, handing each part to that type's own write, read and length methods. Serialize writes
/// the quality first, then starts the address at the offset the quality writer returns. Deserialize
/// reads in the same order, and SerialLength is the sum of the sizes the two parts report.
/// Deserialize9 builds an object with the no-argument constructor, which creates a new LinkQuality
/// and OblaniaEUI64, then has each part read its own bytes.
/// </summary>
public class TxQualityMacCommand : IGroupCodec {
private LinkQuality txConnectionQuality;
private Oblania.Generated.OblaniaEUI64 targetMac;


public LinkQuality TxConnectionQuality {
get
{
return txConnectionQuality;
}
set
{
txConnectionQuality = value;
}
}

public Oblania.Generated.OblaniaEUI64 TargetMac {
get
{
return targetMac;
}
set
{
targetMac = value;
}
}

public TxQualityMacCommand() {
txConnectionQuality = new LinkQuality();
targetMac = new Oblania.Generated.OblaniaEUI64();
}

public TxQualityMacCommand(LinkQuality txConnectionQuality, Oblania.Generated.OblaniaEUI64 targetMac) {
this.txConnectionQuality = txConnectionQuality;
this.targetMac = targetMac;
}

public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = TxConnectionQuality.WriteTo(buffer, offset);
offset = TargetMac.serialize(buffer, offset);
return offset;
}

public static TxQualityMacCommand Deserialize(byte[] data) {
return Deserialize9(data, 0);
}

public static TxQualityMacCommand Deserialize9(byte[] data, int offset) {
TxQualityMacCommand obj = new TxQualityMacCommand();
obj.Deserialize(data, offset);
return obj;
}

public int Deserialize(byte[] buffer, int offset) {
offset = TxConnectionQuality.ReadFrom(buffer, offset);
offset = TargetMac.deserialize(buffer, offset);
return offset;
}

public int SerialLength() {
int req = 0;
req += TxConnectionQuality.GetSerializedSize();
req += TargetMac.serialLength();
return req;
}

public override string ToString() {
string str = "{";
str += "txConnectionQuality: ";
str += TxConnectionQuality.ToString();
str += ", ";
str += "targetMAC: ";
str += TargetMac.ToString();
str += "}\n";
return str;
}
}
