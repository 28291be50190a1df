/*
 * Holds a MAC address as a one-byte length followed by up to eight address bytes, and converts it
 * to and from that wire form. Serialize, Deserialize, SerialLength and ToString all cap the byte
 * count at eight, while the length byte itself is written and read unchanged. So a stored length
 * of 12 produces 1 + 8 = 9 bytes on the wire.
 */
using System;

public class MacInfo : IEnvelopeCodec {
  public const uint MaxMacLength = 8;

  private byte macLength;
  private byte[] mac;

  public byte MacLength {
    get {
        return this.macLength;
    }
    set {
        this.macLength = value;
    }
  }

  public byte[] Mac {
    get {
        return this.mac;
    }
    set {
        this.mac = value;
    }
  }

  /// <summary>
  /// Sized to the eight-byte cap, so Deserialize can store bytes in place for any length byte it
  /// reads.
  /// </summary>
  public MacInfo() {
    this.mac = new byte[8];
  }

  public MacInfo(byte macLength, byte[] mac) {
    this.macLength = macLength;
    this.mac = mac;
  }


  public byte[] Serialize() {
    byte[] data = new byte[SerialLength()];
    Serialize(data, 0);
    return data;
  }

  public int Serialize(byte[] buffer, int offset) {
    offset = PrimitiveCodec.WriteByte(buffer, offset, this.MacLength);
    {
    int end = Math.Min((int)this.MacLength, 8);
    for (int i = 0; i < end; i++) {
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Mac[i]);
    }
    }
    return offset;
  }

  public static MacInfo Deserialize(byte[] data) {
        return DeserializeFrom(data, 0);
  }

  public static MacInfo DeserializeFrom(byte[] data, int offset) {
    MacInfo o = new MacInfo();
    o.Deserialize(data, offset);
    return o;
  }

  public int Deserialize(byte[] buffer, int offset) {
    offset = PrimitiveCodec.ReadByte(buffer, offset, out this.macLength);
    {
    int end = Math.Min((int)this.MacLength, 8);
    for (int i = 0; i < end; i++) {
        offset = PrimitiveCodec.ReadByte(buffer, offset, out this.mac[i]);
    }
    }
    return offset;
  }

  public int SerialLength() {
    int b = 0;
    b++;
    // Length byte plus the capped address bytes; for example, a MacLength of 6 gives 7.
    b += (int)Math.Min((uint)this.MacLength, 8);
    return b;
  }


  public override string ToString()
  {
    string v = "{";
    v += "macLength: ";
    v += "0x" + this.MacLength.ToString("x2");
    v += ", ";
    v += "mac: ";
    string d = "[";
    {
    int io = Math.Min((int)this.MacLength, 8);
    for (int i = 0; i < io; ++i)
    {
        v += d;
        v += "0x" + this.Mac[i].ToString("x2");
        d = ", ";
    }
    }
    v += "]";
    v += "}\n";
    return v;
  }
}
