/*
 * Holds a serial number as a one-byte length followed by up to ten bytes, and converts it to and
 * from that form. Every method caps the byte count at ten while writing and reading the length
 * byte as stored, so the encoder, decoder, SerialLength and ToString all agree. A length of 4
 * takes 5 bytes, and a length of 15 takes 1 + 10 = 11. AuxBoardIdentity embeds one of these after
 * its firmware version.
 */
using System;

public class SerialNumberInfo : IEnvelopeCodec {
  public const uint MaxSerialNumberLength = 10;

  private byte serialNumberLength;
  private byte[] serialNumber;

  public byte SerialNumberLength {
    get {
        return this.serialNumberLength;
    }
    set {
        this.serialNumberLength = value;
    }
  }

  public byte[] SerialNumber {
    get {
        return this.serialNumber;
    }
    set {
        this.serialNumber = value;
    }
  }

  /// <summary>
  /// The ten-byte array fits the capped count, so Deserialize writes into it directly for any
  /// length byte.
  /// </summary>
  public SerialNumberInfo() {
    this.serialNumber = new byte[10];
  }

  public SerialNumberInfo(byte serialNumberLength, byte[] serialNumber) {
    this.serialNumberLength = serialNumberLength;
    this.serialNumber = serialNumber;
  }


  public byte[] Serialize() {
    byte[] data = new byte[SerialLength()];
    Serialize(data, 0);
    return data;
  }

  public int Serialize(byte[] buffer, int offset) {
    offset = PrimitiveCodec.WriteByte(buffer, offset, this.SerialNumberLength);
    {
    // The loop indexes SerialNumber, so when this object came from the second constructor, the
    // array must hold at least min(length, 10) bytes.
    int end = Math.Min((int)this.SerialNumberLength, 10);
    for (int i = 0; i < end; i++) {
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.SerialNumber[i]);
    }
    }
    return offset;
  }

  public static SerialNumberInfo Deserialize(byte[] data) {
        return DeserializeFrom(data, 0);
  }

  public static SerialNumberInfo DeserializeFrom(byte[] data, int offset) {
    SerialNumberInfo o = new SerialNumberInfo();
    o.Deserialize(data, offset);
    return o;
  }

  public int Deserialize(byte[] buffer, int offset) {
    offset = PrimitiveCodec.ReadByte(buffer, offset, out this.serialNumberLength);
    {
    int end = Math.Min((int)this.SerialNumberLength, 10);
    for (int i = 0; i < end; i++) {
        offset = PrimitiveCodec.ReadByte(buffer, offset, out this.serialNumber[i]);
    }
    }
    return offset;
  }

  public int SerialLength() {
    int b = 0;
    b++;
    b += (int)Math.Min((uint)this.SerialNumberLength, 10);
    return b;
  }


  public override string ToString()
  {
    string v = "{";
    v += "serialNumberLength: ";
    v += "0x" + this.SerialNumberLength.ToString("x2");
    v += ", ";
    v += "serialNumber: ";
    string d = "[";
    {
    int io = Math.Min((int)this.SerialNumberLength, 10);
    for (int i = 0; i < io; ++i)
    {
        v += d;
        v += "0x" + this.SerialNumber[i].ToString("x2");
        d = ", ";
    }
    }
    v += "]";
    v += "}\n";
    return v;
  }
}
