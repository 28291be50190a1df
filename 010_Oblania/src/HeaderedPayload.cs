/// <summary>
/// Represents a header made of a 16-bit code, a mode byte and a level byte, followed by an embedded
/// SizedPayload header. WriteHeader and ReadHeader walk these fields in that fixed order and hand
/// the running offset to the nested payload, so the result is one contiguous block. HeaderLength
/// adds the four fixed bytes to the payload's own length, and ToBytes uses that sum to size its
/// buffer.
/// </summary>
public class HeaderedPayload : IHeaderSerializer {

    private ushort code;
    
    private byte mode;
    
    private byte level;
    
    private SizedPayload payload;


    public ushort Code {

        get {
            return code;
        }

        set {
            code = value;
        }
    }

    public byte Mode {

        get {
            return mode;
        }

        set {
            mode = value;
        }
    }

    public byte Level {

        get {
            return level;
        }

        set {
            level = value;
        }
    }

    public SizedPayload Payload {

        get {
            return payload;
        }

        set {
            payload = value;
        }
    }

    /// <summary>
    /// The payload is created up front because ReadHeader delegates to it and needs an existing
    /// instance to fill.
    /// </summary>
    public HeaderedPayload() {
        this.payload = new SizedPayload();
    }

    public HeaderedPayload(ushort code, byte mode, byte level, SizedPayload payload) {
        this.code = code;
        this.mode = mode;
        this.level = level;
        this.payload = payload;
    }

    public byte[] ToBytes() {
        byte[] buffer1 = new byte[this.HeaderLength()];
        this.WriteHeader(buffer1, 0);
        return buffer1;
    }

    /// <summary>
    /// Returns the offset after the nested payload, so callers can keep writing behind the whole
    /// header.
    /// </summary>
    public int WriteHeader(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Code);

        offset = BigEndianCodec.WriteByte(buffer, offset, this.Mode);

        offset = BigEndianCodec.WriteByte(buffer, offset, this.Level);

        offset = this.Payload.WriteHeader(buffer, offset);
        return offset;
    }

    public static HeaderedPayload FromBytes(byte[] buffer) {
        return HeaderedPayload.FromBytesAt(buffer, 0);
    }

    public static HeaderedPayload FromBytesAt(byte[] buffer, int offset) {
        HeaderedPayload instance = new HeaderedPayload();
        instance.ReadHeader(buffer,offset);
        return instance;
    }

    /// <summary>
    /// Reads the fields back into the backing fields in the order WriteHeader wrote them, then lets
    /// the existing Payload consume the rest.
    /// </summary>
    public int ReadHeader(byte[] buffer, int offset) {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.code);

        offset = BigEndianCodec.ReadByte(buffer, offset, out this.mode);

        offset = BigEndianCodec.ReadByte(buffer, offset, out this.level);

        offset = this.Payload.ReadHeader(buffer, offset);
        return offset;
    }

    /// <summary>
    /// Four fixed bytes plus the payload's header; e.g. a payload with Length 3 contributes
    /// 2+2+min(3,1)=5, for 9 in total.
    /// </summary>
    public int HeaderLength() {
        int retval = 0;
        retval += 2;
        retval += 1;
        retval += 1;

        retval += this.Payload.HeaderLength();
        return retval;
    }

    public override string ToString() {
        string retval = StringLookup.GetString(23614);
        retval += StringLookup.GetString(28852);
        retval += (StringLookup.GetString(23326) + (this.Code.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589)));
        retval += StringLookup.GetString(21992);
        retval += (StringLookup.GetString(23326) + (this.Mode.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589)));
        retval += StringLookup.GetString(31306);
        retval += (StringLookup.GetString(23326) + (this.Level.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589)));
        retval += StringLookup.GetString(28856);
        retval += this.Payload.ToString();
        retval += StringLookup.GetString(24020);
        return retval;
    }
}
