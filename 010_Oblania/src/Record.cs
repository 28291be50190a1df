/*
 * Serializes a composite of a kind byte, an origin record, two ByteQuad records and two unsigned
 * 16-bit dimensions, in that fixed order, into a flat buffer. serialLength adds 1 for the kind and
 * 2 each for width and height to the sizes the nested records report. serialize and deserialize
 * pass one running offset from field to field, so all three methods must list the fields
 * identically. The default constructor creates the nested objects that deserialize reads into, and
 * ToString joins labelled parts of all six fields from lookup strings.
 */
using System;
using System.Text;

public class Record : IRecordSerializer {
    private byte _kind;
    private Record2 _origin;
    private ByteQuad _first;
    private ByteQuad _second;
    private UInt16 _width;
    private UInt16 _height;

    public byte Kind {
        get { return _kind; }
        set { _kind = value; }
    }

    public Record2 Origin {
        get { return _origin; }
        set { _origin = value; }
    }

    public ByteQuad First {
        get { return _first; }
        set { _first = value; }
    }

    public ByteQuad Second {
        get { return _second; }
        set { _second = value; }
    }

    public UInt16 Width {
        get { return _width; }
        set { _width = value; }
    }

    public UInt16 Height {
        get { return _height; }
        set { _height = value; }
    }

    public Record() {
        _origin = new Record2();
        _first = new ByteQuad();
        _second = new ByteQuad();
    }

    /// <summary>
    /// Stores the nested records by reference and does not validate them. A null origin or quad
    /// would only fail later, during serialization or sizing.
    /// </summary>
    public Record(byte inKind, Record2 inOrigin, ByteQuad inFirst, ByteQuad inSecond, UInt16 inWidth, UInt16 inHeight) {
        _kind = inKind;
        _origin = inOrigin;
        _first = inFirst;
        _second = inSecond;
        _width = inWidth;
        _height = inHeight;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _kind);
        // The origin begins one byte in, right after the kind. With an origin of size s, the first
        // quad starts at 1+s from a zero start.
        _cgen_offset = _origin.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = _first.SerializeInto(_cgen_dest, _cgen_offset);
        _cgen_offset = _second.SerializeInto(_cgen_dest, _cgen_offset);
        // Width and height close the record. They take the last 4 bytes, so in a 20-byte record
        // they fill offsets 16 to 19.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _width);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _height);
        return _cgen_offset;
    }

    public static Record FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Record FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Record value = new Record();
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The read order mirrors serialize. Reading width before the quads, for example, would
        // parse quad bytes as dimensions.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _kind);
        _cgen_offset = _origin.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = _first.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = _second.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _width);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _height);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 1; //8 bits for _kind
        // The origin is sized with GetSize and each quad with GetSerializedSize. The total is 5
        // plus these three reported sizes.
        length += _origin.GetSize();
        length += _first.GetSerializedSize();
        length += _second.GetSerializedSize();
        // Width and height are fixed at 2 bytes each, whatever their values: 0 and 65535 both take
        // two bytes.
        length += 2; //16 bits for _width
        length += 2; //16 bits for _height
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(21758);
        // The kind byte uses the byte format string, while width and height below use the separate
        // 16-bit one.
        result = result + StringLookup.GetString(23326) + _kind.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30776);
        result += _origin.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30764);
        result += _first.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30736);
        result += _second.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(23612);
        result = result + StringLookup.GetString(23326) + _width.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30968);
        result = result + StringLookup.GetString(23326) + _height.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(24020);
        return result;
    }
}
