/// <summary>
/// Packs and unpacks fixed-width integers of 1, 2 and 4 bytes in byte arrays: the unsuffixed
/// methods use big-endian order and the LittleEndian methods use little-endian order. Every method
/// works at the given offset and returns that offset advanced by the width, so calls chain through
/// a buffer. No method checks for room; an index past the end of the array throws
/// IndexOutOfRangeException.
/// </summary>
public class PrimitiveCodec {
  /* packers */

  public static int WriteByte(byte[] buffer, int offset, byte value) {
    buffer[offset] = value;
    return offset+1;
  }

  public static int WriteSByte(byte[] buffer, int offset, sbyte value) {
    // The cast keeps the bit pattern, so -1 is stored as 0xFF.
    return WriteByte(buffer, offset, (byte)value);
  }

  public static int WriteUInt16(byte[] buffer, int offset, ushort value) {
    // The most significant byte comes first: 0x1234 is stored as 0x12 then 0x34.
    buffer[offset] = (byte)((value>>8) & 0xff);
    buffer[offset+1] = (byte)((value) & 0xff);
    return offset+2;
  }

  public static int WriteInt16(byte[] buffer, int offset, short value) {
    return WriteUInt16(buffer, offset, (ushort)value);
  }

  public static int WriteUInt32(byte[] buffer, int offset, uint value) {
    // The value 0x01020304 is stored as 01 02 03 04 from offset upward.
    buffer[offset] = (byte)((value>>24) & 0xff);
    buffer[offset+1] = (byte)((value>>16) & 0xff);
    buffer[offset+2] = (byte)((value>>8) & 0xff);
    buffer[offset+3] = (byte)((value) & 0xff);
    return offset+4;
  }

  public static int WriteInt32(byte[] buffer, int offset, int value) {
    // Negative values are written in two's complement, so -2 becomes FF FF FF FE.
    return WriteUInt32(buffer, offset, (uint)value);
  }

  /* unpackers */

  public static int ReadByte(byte[] buffer, int offset, out byte value) {
    value = buffer[offset];
    return offset+1;
  }

  public static int ReadSByte(byte[] buffer, int offset, out sbyte value) {
    value = (sbyte)buffer[offset];
    return offset+1;
  }

  public static int ReadUInt16(byte[] buffer, int offset, out ushort value) {
    value = buffer[offset];
    // The first byte lands in the high half, so bytes 0x12 0x34 read back as 0x1234.
    value = (ushort)((value<<8) | buffer[offset+1]);
    return offset+2;
  }

  public static int ReadInt16(byte[] buffer, int offset, out short value) {
    value = buffer[offset];
    // The shift is done in int, and the cast back to short restores the sign, so FF FE reads as -2
    // in an unchecked context.
    value = (short)((value<<8) | buffer[offset+1]);
    return offset+2;
  }

  public static int ReadUInt32(byte[] buffer, int offset, out uint value) {
    value = buffer[offset];
    value = (value<<8) | buffer[offset+1];
    value = (value<<8) | buffer[offset+2];
    value = (value<<8) | buffer[offset+3];
    return offset+4;
  }

  public static int ReadInt32(byte[] buffer, int offset, out int value) {
    value = buffer[offset];
    // Shifting the first byte into bit 31 makes the result negative without any overflow check, so
    // FF FF FF FE reads as -2.
    value = (value<<8) | buffer[offset+1];
    value = (value<<8) | buffer[offset+2];
    value = (value<<8) | buffer[offset+3];
    return offset+4;
  }

  public static int WriteByteLittleEndian(byte[] buffer, int offset, byte value) {
    // This matches WriteByte, since a single byte has no order to reverse.
    buffer[offset] = value;
    return offset+1;
  }

  public static int WriteSByteLittleEndian(byte[] buffer, int offset, sbyte value) {
    return WriteByteLittleEndian(buffer, offset, (byte)value);
  }

  public static int WriteUInt16LittleEndian(byte[] buffer, int offset, ushort value) {
    // The low byte comes first: 0x1234 is stored as 0x34 at offset and 0x12 at offset+1.
    buffer[offset+1] = (byte)((value>>8) & 0xff);
    buffer[offset] = (byte)((value) & 0xff);
    return offset+2;
  }

  public static int WriteInt16LittleEndian(byte[] buffer, int offset, short value) {
    return WriteUInt16LittleEndian(buffer, offset, (ushort)value);
  }

  public static int WriteUInt32LittleEndian(byte[] buffer, int offset, uint value) {
    // The high byte goes to offset+3 first, so 0x01020304 ends up as 04 03 02 01 from offset
    // upward.
    buffer[offset+3] = (byte)((value>>24) & 0xff);
    buffer[offset+2] = (byte)((value>>16) & 0xff);
    buffer[offset+1] = (byte)((value>>8) & 0xff);
    buffer[offset] = (byte)((value) & 0xff);
    return offset+4;
  }

  public static int WriteInt32LittleEndian(byte[] buffer, int offset, int value) {
    return WriteUInt32LittleEndian(buffer, offset, (uint)value);
  }

  public static int ReadByteLittleEndian(byte[] buffer, int offset, out byte value) {
    value = buffer[offset];
    return offset+1;
  }

  public static int ReadSByteLittleEndian(byte[] buffer, int offset, out sbyte value) {
    value = (sbyte)buffer[offset];
    return offset+1;
  }

  public static int ReadUInt16LittleEndian(byte[] buffer, int offset, out ushort value) {
    // Reading starts from the high byte at offset+1, so 0x34 0x12 reads as 0x1234.
    value = buffer[offset+1];
    value = (ushort)((value<<8) | buffer[offset]);
    return offset+2;
  }

  public static int ReadInt16LittleEndian(byte[] buffer, int offset, out short value) {
    value = buffer[offset+1];
    value = (short)((value<<8) | buffer[offset]);
    return offset+2;
  }

  public static int ReadUInt32LittleEndian(byte[] buffer, int offset, out uint value) {
    value = buffer[offset+3];
    value = (value<<8) | buffer[offset+2];
    value = (value<<8) | buffer[offset+1];
    value = (value<<8) | buffer[offset];
    return offset+4;
  }

  public static int ReadInt32LittleEndian(byte[] buffer, int offset, out int value) {
    // Bytes 04 03 02 01 build 0x01020304, and a top byte at offset+3 of 0x80 or more gives a
    // negative result.
    value = buffer[offset+3];
    value = (value<<8) | buffer[offset+2];
    value = (value<<8) | buffer[offset+1];
    value = (value<<8) | buffer[offset];
    return offset+4;
  }
}
