/// <summary>
/// Holds a one-byte channel and a 32-bit duration and converts them to and from a fixed five-byte
/// layout, which TpcalCommandFrame sends as the payload of its MoveoOffChannel command. ToBytes
/// sizes a buffer with serialLength and fills it with serialize, while FromBytesAt builds an empty
/// instance and lets deserialize fill its fields. All three methods must list the same fields in
/// the same order. For example, serializing at offset 3 puts the channel at byte 3 and the duration
/// at bytes 4 through 7, then returns 8.
/// </summary>
public class MoveOffChannelPayload : SerializableBase {
    private byte channel;
    private uint durationMs;
    public byte Channel {
        get {
            return channel;
        }
        set {
            channel = value;
        }
    }
    public uint DurationMs {
        get {
            return durationMs;
        }
        set {
            durationMs = value;
        }
    }
    public MoveOffChannelPayload() {
    }
    public MoveOffChannelPayload(byte channel, uint durationMs) {
        this.channel = channel;
        this.durationMs = durationMs;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Channel);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, DurationMs);
        return _cgen_offset;
    }
    public static MoveOffChannelPayload FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    public static MoveOffChannelPayload FromBytesAt(byte[] source, int offset) {
        MoveOffChannelPayload result = new MoveOffChannelPayload();
        result.deserialize(source, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out channel);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out durationMs);
        return _cgen_offset;
    }
    /// <summary>
    /// The result is always 5, one byte for the channel and four for the duration, whatever the
    /// field values are.
    /// </summary>
    public int serialLength() {
        int size = 0;
        size++;
        size += 4;
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "channel: ";
        text = text + "0x" + Channel.ToString("x2");
        text += ", ";
        text += "durationMS: ";
        text = text + "0x" + DurationMs.ToString("x8");
        text += "}\n";
        return text;
    }
}
