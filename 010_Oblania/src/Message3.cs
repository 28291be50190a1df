/*
 * Frames a one-byte kind followed by a payload record into a flat buffer, and reads the same
 * layout back. serialLength adds 1 to the payload's reported size, ToBytes allocates an array of
 * that size, and serialize writes the kind first and then hands the running offset to the payload.
 * deserialize reads in the same order into an instance whose payload the default constructor has
 * already created.
 */
using System.Text;

public class Message3 : IRecordSerializer {
    private byte _kind;
    private FixedByteArrayRecord _payload;

    public byte Kind {
        get { return _kind; }
        set { _kind = value; }
    }

    public FixedByteArrayRecord Payload {
        get { return _payload; }
        set { _payload = value; }
    }

    public Message3() {
        _payload = new FixedByteArrayRecord();
    }

    public Message3(byte inKind, FixedByteArrayRecord inPayload) {
        _kind = inKind;
        _payload = inPayload;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _kind);
        // The payload starts right after the kind byte. Starting at offset 0, it is handed offset
        // 1 and returns its own end offset, which becomes this method's result.
        _cgen_offset = _payload.SerializeInto(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static Message3 FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Message3 FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Message3 value = new Message3();
        // The end offset returned by deserialize is dropped here. A caller that needs to know how
        // many bytes were used should call deserialize on an instance directly.
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _kind);
        // Reads into the _payload object that already exists, so a null Payload set through the
        // property would throw here.
        _cgen_offset = _payload.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 1; //8 bits for _kind
        length += _payload.GetSerializedSize();
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(30768);
        result = result + StringLookup.GetString(23326) + _kind.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30729);
        result += _payload.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
