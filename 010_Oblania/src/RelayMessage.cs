/*
 * Describes data to be forwarded to a device address: the destination, a 16-bit length, then up to
 * MaxPayloadLength payload bytes. As with the program chunk, WriteTo, ReadFrom, GetSize and
 * ToString use the smaller of Length and MaxPayloadLength as the byte count, while the length
 * field is sent unchanged. The destination encodes itself and reports its width through
 * GetSerializedSize.
 */
using System;
using System.Linq;

public class RelayMessage
{
    public const uint MaxPayloadLength = 1024;

    private DeviceAddress destination = new DeviceAddress();
    private ushort length;
    /// <summary>
    /// Fixed 1024-byte buffer filled in place by ReadFrom. An array assigned through Payload must
    /// hold at least min(Length, MaxPayloadLength) bytes.
    /// </summary>
    private byte[] payload = new byte[MaxPayloadLength];

    public DeviceAddress Destination
    {
        get { return destination; }
        set { destination = value; }
    }

    public ushort Length
    {
        get { return length; }
        set { length = value; }
    }

    public byte[] Payload
    {
        get { return payload; }
        set { payload = value; }
    }

    public RelayMessage() {}

    public RelayMessage(DeviceAddress destination, ushort length, byte[] payload) : this()
    {
        this.destination = destination;
        this.length = length;
        this.payload = payload;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSize()];
        WriteTo(bytes, 0);
        return bytes;
    }

    public int WriteTo(byte[] buffer, int offset) {
        offset = Destination.WriteTo(buffer, offset);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, Length);
        for (int i = 0; i < Length && i < MaxPayloadLength; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, Payload[i]);
        }
        return offset;
    }

    public static RelayMessage Parse(byte[] buffer) {
        return Parse(buffer, 0);
    }

    public static RelayMessage Parse(byte[] buffer, int offset) {
        RelayMessage x = new RelayMessage();
        x.ReadFrom(buffer, offset);
        return x;
    }

    /// <summary>
    /// The destination is read first, then the length that decides how many payload bytes follow;
    /// for Length 2000 only 1024 are consumed, and the returned offset reflects that.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = Destination.ReadFrom(buffer, offset);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out length);
        for (int i = 0; i < Length && i < MaxPayloadLength; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out payload[i]);
        }
        return offset;
    }

    /// <summary>
    /// For example a 6-byte destination and Length 10 give 6 + 2 + 10 = 18 bytes.
    /// </summary>
    public int GetSize() {
        int sz = 0;
        sz += Destination.GetSerializedSize();
        sz += 2; // length
        sz += (int)Math.Min(Length, MaxPayloadLength);
        return sz;
    }

    public override string ToString() {
        string result = "{";
        result += "dest: ";
        result += Destination;
        result += ", ";
        result += "length: ";
        result += "0x" + (Length.ToString("x4"));
        result += ", ";
        result += "payload: ";
        var separator = "[";
        // Like the codec methods, this loop is capped at MaxPayloadLength.
        for (int i = 0; i < Length && i < MaxPayloadLength; i++) {
          result += separator;
          result += "0x" + (Payload[i].ToString("x2"));
          separator = ", ";
        }
        result += "]";
        result += "}\n";

        return result;
    }
};
