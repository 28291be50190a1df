/// <summary>
/// Encodes a fixed 4-byte header holding two 16-bit values, a payload count and then a total
/// payload size, both written and read through PrimitiveCodec. SerialLength is the constant 2 + 2 =
/// 4, so ToBytes always returns a 4-byte array. The class stores the two numbers as given and never
/// checks them against any payloads. Serialize and Deserialize return the offset PrimitiveCodec
/// gives after the second field. ToString prints both values as 0x with four hex digits, so a count
/// of 3 and a size of 288 appear as num_payloads: 0x0003, total_payload_size: 0x0120.
/// </summary>
public class MultiPayloadHeader : IFieldCodec {
    private ushort payloadCount;
    private ushort totalPayloadSize;
    public ushort PayloadCount  {
        get {
            return payloadCount;
        }
        set {
            payloadCount = value;
        }
    }
    public ushort TotalPayloadSize  {
        get {
            return totalPayloadSize;
        }
        set {
            totalPayloadSize = value;
        }
    }
    public MultiPayloadHeader() {
    }
    public MultiPayloadHeader(ushort payloadCount, ushort totalPayloadSize) {
        this.payloadCount = payloadCount;
        this.totalPayloadSize = totalPayloadSize;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }
    public int Serialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, PayloadCount);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, TotalPayloadSize);
        return offset;
    }
    public static MultiPayloadHeader FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static MultiPayloadHeader FromBytesAt(byte[] data, int offset) {
        MultiPayloadHeader result = new MultiPayloadHeader();
        result.Deserialize(data, offset);
        return result;
    }
    public int Deserialize(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out payloadCount);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out totalPayloadSize);
        return offset;
    }
    public int SerialLength() {
        int size = 0;
        size += 2;
        size += 2;
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "num_payloads: ";
        text = text + "0x" + PayloadCount.ToString("x4");
        text += ", ";
        text += "total_payload_size: ";
        text = text + "0x" + TotalPayloadSize.ToString("x4");
        text += "}\n";
        return text;
    }
}
