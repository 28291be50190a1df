/*
 * Encodes two Descriptor records and then signed 16-bit width and height into a flat buffer, with
 * no leading tag byte. serialLength adds the reported sizes of both descriptors to a fixed 4 bytes
 * for the dimensions, and ToBytes uses that total to allocate its array. serialize and deserialize
 * visit the fields in the same order with one running offset. The default constructor creates both
 * descriptors so that deserialize has objects to read into.
 */
using System;
using System.Text;

public class Region : IRecordSerializer {
    private Descriptor _start;
    private Descriptor _end;
    /// <summary>
    /// Width and height are signed 16-bit values, so negative values such as -1 are stored and read
    /// back like any other.
    /// </summary>
    private Int16 _width;
    private Int16 _height;

    public Descriptor Start {
        get { return _start; }
        set { _start = value; }
    }

    public Descriptor End {
        get { return _end; }
        set { _end = value; }
    }

    public Int16 Width {
        get { return _width; }
        set { _width = value; }
    }

    public Int16 Height {
        get { return _height; }
        set { _height = value; }
    }

    public Region() {
        _start = new Descriptor();
        _end = new Descriptor();
    }

    /// <summary>
    /// The descriptors are stored by reference, so the same Descriptor object passed as both start
    /// and end is written twice.
    /// </summary>
    public Region(Descriptor inStart, Descriptor inEnd, Int16 inWidth, Int16 inHeight) {
        _start = inStart;
        _end = inEnd;
        _width = inWidth;
        _height = inHeight;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = _start.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = _end.WriteTo(_cgen_dest, _cgen_offset);
        // The dimensions follow both descriptors. If each descriptor reports 6 bytes, width is at
        // offsets 12–13 and height at 14–15, and the method returns 16.
        _cgen_offset = BigEndianCodec.WriteInt16(_cgen_dest, _cgen_offset, _width);
        _cgen_offset = BigEndianCodec.WriteInt16(_cgen_dest, _cgen_offset, _height);
        return _cgen_offset;
    }

    public static Region FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Region FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Region value = new Region();
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = _start.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = _end.ReadFrom(_cgen_src, _cgen_offset);
        // This relies on the descriptor reads having returned offsets that end exactly where the
        // dimensions begin.
        _cgen_offset = BigEndianCodec.ReadInt16(_cgen_src, _cgen_offset, out _width);
        _cgen_offset = BigEndianCodec.ReadInt16(_cgen_src, _cgen_offset, out _height);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += _start.GetSize();
        length += _end.GetSize();
        length += 2; //16 bits for _width
        length += 2; //16 bits for _height
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(32653);
        result += _start.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30833);
        result += _end.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30804);
        // The dimensions are appended with the default ToString, without the lookup format strings
        // and prefix used for fields in other records.
        result += _width.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30789);
        result += _height.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
