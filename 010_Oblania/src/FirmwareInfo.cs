/*
 * Encodes and decodes a 16-byte firmware description. It holds the hardware type, device number,
 * build configuration and three version bytes at one byte each, then a 32-bit file length, a
 * 32-bit CRC and a 16-bit page count. Serialize and Deserialize visit the fields in that order and
 * pass the offset returned by each PrimitiveCodec call into the next. They stay inverses only
 * while their sequences match each other and SerialLength. Version is derived from the three
 * version bytes and is not part of the encoded form.
 */
using System;

public class FirmwareInfo : IGroupCodec {

private byte targetHwType;
private byte deviceNumber;
private byte buildConfig;
private byte fwVersionMajor;
private byte fwVersionMinor;
private byte fwVersionBuild;
private uint fileLength;
/// <summary>
/// Stored and carried exactly as given; nothing in this class computes it or checks it against any
/// data.
/// </summary>
private uint crc32;
private ushort numPages;


public byte TargetHwType {
get { return targetHwType; }
set { targetHwType = value; }
}

public byte DeviceNumber {
get { return deviceNumber; }
set { deviceNumber = value; }
}

public byte BuildConfig {
get { return buildConfig; }
set { buildConfig = value; }
}

public byte FwVersionMajor {
get { return fwVersionMajor; }
set { fwVersionMajor = value; }
}

public byte FwVersionMinor {
get { return fwVersionMinor; }
set { fwVersionMinor = value; }
}

public byte FwVersionBuild {
get { return fwVersionBuild; }
set { fwVersionBuild = value; }
}

public uint FileLength {
get { return fileLength; }
set { fileLength = value; }
}

public uint Crc32 {
get { return crc32; }
set { crc32 = value; }
}

public ushort NumPages {
get { return numPages; }
set { numPages = value; }
}

/// <summary>
/// The firmware version as one number, as the version handler reads it: major, minor and build,
/// most significant first (1.4.2 is 0x010402).
/// </summary>
public uint Version {
// The shifts work in int. Since each byte is at most 255, the result fits in 24 bits and the top
// byte of Version is always 0; for example, 255.255.255 gives 0xFFFFFF.
get { return (uint)((fwVersionMajor << 16) | (fwVersionMinor << 8) | fwVersionBuild); }
}

/// <summary>
/// Leaves every field at 0, and Deserialize12 then overwrites them all from the buffer.
/// </summary>
public FirmwareInfo() {}

public FirmwareInfo(
byte targetHwType,   byte deviceNumber,   byte buildConfig,   byte fwVersionMajor,   byte fwVersionMinor,   byte fwVersionBuild,   uint fileLength,   uint crc32,   ushort numPages
) {
this.targetHwType = targetHwType;
this.deviceNumber = deviceNumber;
this.buildConfig = buildConfig;
this.fwVersionMajor = fwVersionMajor;
this.fwVersionMinor = fwVersionMinor;
this.fwVersionBuild = fwVersionBuild;
this.fileLength = fileLength;
this.crc32 = crc32;
this.numPages = numPages;
}


public byte[] Serialize() {
byte[] buf = new byte[SerialLength()];
Serialize(buf, 0);
return buf;
}

public int Serialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.WriteByte(buffer, offset, TargetHwType);
offset = PrimitiveCodec.WriteByte(buffer, offset, DeviceNumber);
offset = PrimitiveCodec.WriteByte(buffer, offset, BuildConfig);
offset = PrimitiveCodec.WriteByte(buffer, offset, FwVersionMajor);
offset = PrimitiveCodec.WriteByte(buffer, offset, FwVersionMinor);
offset = PrimitiveCodec.WriteByte(buffer, offset, FwVersionBuild);
offset = PrimitiveCodec.WriteUInt32(buffer, offset, FileLength);
offset = PrimitiveCodec.WriteUInt32(buffer, offset, Crc32);
offset = PrimitiveCodec.WriteUInt16(buffer, offset, NumPages);
return offset;
}

public static FirmwareInfo Deserialize(byte[] data) {
return Deserialize12(data, 0);
}

public static FirmwareInfo Deserialize12(byte[] data, int offset) {
FirmwareInfo obj = new FirmwareInfo();
obj.Deserialize(data, offset);
return obj;
}

public int Deserialize(byte[] buffer, int offset) {
offset = PrimitiveCodec.ReadByte(buffer, offset,out targetHwType);
offset = PrimitiveCodec.ReadByte(buffer, offset,out deviceNumber);
offset = PrimitiveCodec.ReadByte(buffer, offset,out buildConfig);
offset = PrimitiveCodec.ReadByte(buffer, offset,out fwVersionMajor);
offset = PrimitiveCodec.ReadByte(buffer, offset,out fwVersionMinor);
offset = PrimitiveCodec.ReadByte(buffer, offset,out fwVersionBuild);
offset = PrimitiveCodec.ReadUInt32(buffer, offset,out fileLength);
offset = PrimitiveCodec.ReadUInt32(buffer, offset,out crc32);
offset = PrimitiveCodec.ReadUInt16(buffer, offset,out numPages);
return offset;
}

/// <summary>
/// Six single bytes, two 4-byte values and one 2-byte value make 6 + 8 + 2 = 16, the size
/// Serialize() allocates.
/// </summary>
public int SerialLength() {
int req = 0;
req += 1;
req += 1;
req += 1;
req += 1;
req += 1;
req += 1;
req += 4;
req += 4;
req += 2;
return req; 
}


/// <summary>
/// Prints each field in hex, padded to the field's size (x2, x8, x4), so a file length of 4096
/// appears as 0x00001000. Version is not printed.
/// </summary>
public override string ToString() {
String str = "{";
str = str + "target_hw_type: ";
str = str + "0x" + TargetHwType.ToString("x2");
str = str + ", ";
str = str + "device_number: ";
str = str + "0x" + DeviceNumber.ToString("x2");
str = str + ", ";
str = str + "build_config: ";
str = str + "0x" + BuildConfig.ToString("x2");
str = str + ", ";
str = str + "fw_version_major: ";
str = str + "0x" + FwVersionMajor.ToString("x2");
str = str + ", ";
str = str + "fw_version_minor: ";
str = str + "0x" + FwVersionMinor.ToString("x2");
str = str + ", ";
str = str + "fw_version_build: ";
str = str + "0x" + FwVersionBuild.ToString("x2");
str = str + ", ";
str = str + "file_length: ";
str = str + "0x" + FileLength.ToString("x8");
str = str + ", ";
str = str + "crc32: ";
str = str + "0x" + Crc32.ToString("x8");
str = str + ", ";
str = str + "num_pages: ";
str = str + "0x" + NumPages.ToString("x4");
str = str + "}\n";
return str;
}
}
