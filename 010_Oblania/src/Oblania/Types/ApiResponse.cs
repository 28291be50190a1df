/*
 * Encodes and decodes an API response record and formats it as hex text. The layout is an 8-byte
 * request id, a 2-byte web status, the hub status encoded by MessageCodec, a 4-byte body length, a
 * one-byte compressed flag and a 4-byte uncompressed length. ToBytes sizes a buffer with
 * SerialLength and fills it with Serialize, while FromBytesAt creates a default instance and fills
 * it with Deserialize; all three walk the fields in the same order. Unlike the request record it
 * has no length-prefixed strings, so only the hub status can change its size.
 */
namespace Oblania.Types;

public class ApiResponse : IFieldCodec {
    public const uint RequestIdLength = 8;
    private byte[] requestId;
    private ushort webStatus;
    private MessageCodec.N4StatusCode hubStatus;
    private uint bodyLength;
    private byte bodyIsCompressed;
    private uint bodyUncompressedLength;
    public byte[] RequestId  {
        get {
            return requestId;
        }
        set {
            requestId = value;
        }
    }
    public ushort WebStatus  {
        get {
            return webStatus;
        }
        set {
            webStatus = value;
        }
    }
    public MessageCodec.N4StatusCode HubStatus  {
        get {
            return hubStatus;
        }
        set {
            hubStatus = value;
        }
    }
    public uint BodyLength  {
        get {
            return bodyLength;
        }
        set {
            bodyLength = value;
        }
    }
    public byte BodyIsCompressed  {
        get {
            return bodyIsCompressed;
        }
        set {
            bodyIsCompressed = value;
        }
    }
    public uint BodyUncompressedLength  {
        get {
            return bodyUncompressedLength;
        }
        set {
            bodyUncompressedLength = value;
        }
    }
    /// <summary>
    /// Allocates the 8-byte id array, which Deserialize then writes into in place.
    /// </summary>
    public ApiResponse() {
        requestId = new byte[8];
    }
    /// <summary>
    /// Stores the id array as given; Serialize reads its first 8 bytes, so the array must be at
    /// least that long.
    /// </summary>
    public ApiResponse(byte[] requestId, ushort webStatus, MessageCodec.N4StatusCode hubStatus, uint bodyLength, byte bodyIsCompressed, uint bodyUncompressedLength) {
        this.requestId = requestId;
        this.webStatus = webStatus;
        this.hubStatus = hubStatus;
        this.bodyLength = bodyLength;
        this.bodyIsCompressed = bodyIsCompressed;
        this.bodyUncompressedLength = bodyUncompressedLength;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// Returns the offset just past the final uncompressed-length field, so a caller can keep
    /// writing after it.
    /// </summary>
    public int Serialize(byte[] buffer, int offset) {
        for (int i = 0; i < 8; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, RequestId[i]);
        }
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, WebStatus);
        offset = MessageCodec.EncodeStatusCode(buffer, offset, HubStatus);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, BodyLength);
        offset = PrimitiveCodec.WriteByte(buffer, offset, BodyIsCompressed);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, BodyUncompressedLength);
        return offset;
    }
    public static ApiResponse FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static ApiResponse FromBytesAt(byte[] data, int offset) {
        ApiResponse result = new ApiResponse();
        result.Deserialize(data, offset);
        return result;
    }
    /// <summary>
    /// Reads into the existing requestId array and fields in the same order that Serialize writes
    /// them, and returns the offset past the last field.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset) {
        for (int i = 0; i < 8; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out requestId[i]);
        }
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out webStatus);
        offset = MessageCodec.DecodeStatusCode(buffer, offset, out hubStatus);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out bodyLength);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out bodyIsCompressed);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out bodyUncompressedLength);
        return offset;
    }
    /// <summary>
    /// The fixed fields total 8+2+4+1+4 = 19 bytes; the rest is whatever MessageCodec reports for
    /// the current hub status.
    /// </summary>
    public int SerialLength() {
        int size = 0;
        size += 8;
        size += 2;
        size += MessageCodec.StatusCodeSize(HubStatus);
        size += 4;
        size++;
        size += 4;
        return size;
    }
    /// <summary>
    /// Prints the request id as eight hex bytes and the hub status through its own ToString.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text += "request_id: ";
        string separator = "[";
        for (int i = 0; i < 8; i++) {
            text += separator;
            text = text + "0x" + RequestId[i].ToString("x2");
            separator = ", ";
        }
        text += "]";
        text += ", ";
        text += "web_status: ";
        text = text + "0x" + WebStatus.ToString("x4");
        text += ", ";
        text += "hub_status: ";
        text += HubStatus.ToString();
        text += ", ";
        text += "body_length: ";
        text = text + "0x" + BodyLength.ToString("x8");
        text += ", ";
        text += "body_is_compressed: ";
        text = text + "0x" + BodyIsCompressed.ToString("x2");
        text += ", ";
        text += "body_uncompressed_length: ";
        text = text + "0x" + BodyUncompressedLength.ToString("x8");
        text += "}\n";
        return text;
    }
}
