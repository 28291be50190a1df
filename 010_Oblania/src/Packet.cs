/*
 * Lays out a 16-bit id, a body record and two ByteQuad records back to back in a flat buffer, and
 * reads them back in that same order. serialLength sums the id's 2 bytes with the size each nested
 * record reports, and ToBytes uses that total to allocate the exact array. serialize and
 * deserialize thread one running offset through every field. FromBytesAt depends on the default
 * constructor having created each nested object before the read.
 */
using System;
using System.Text;

public class Packet : IRecordSerializer {
    private UInt16 _id;
    private Record2 _body;
    private ByteQuad _first;
    private ByteQuad _second;

    public UInt16 Id {
        get { return _id; }
        set { _id = value; }
    }

    public Record2 Body {
        get { return _body; }
        set { _body = value; }
    }

    public ByteQuad First {
        get { return _first; }
        set { _first = value; }
    }

    public ByteQuad Second {
        get { return _second; }
        set { _second = value; }
    }

    public Packet() {
        _body = new Record2();
        _first = new ByteQuad();
        _second = new ByteQuad();
    }

    /// <summary>
    /// Stores the given nested objects by reference. Passing null for any of them makes serialize,
    /// serialLength and ToString throw when they reach that field.
    /// </summary>
    public Packet(UInt16 inId, Record2 inBody, ByteQuad inFirst, ByteQuad inSecond) {
        _id = inId;
        _body = inBody;
        _first = inFirst;
        _second = inSecond;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Field order here must match deserialize and serialLength. Starting at offset 10, the id
        // fills offsets 10 and 11, and the body begins at 12.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, _id);
        _cgen_offset = _body.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = _first.SerializeInto(_cgen_dest, _cgen_offset);
        _cgen_offset = _second.SerializeInto(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static Packet FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static Packet FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        Packet value = new Packet();
        value.deserialize(_cgen_src, _cgen_offset);
        return value;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _id);
        // Each nested ReadFrom continues from the offset returned by the previous step, so a size
        // mismatch in any one field shifts every field after it.
        _cgen_offset = _body.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = _first.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = _second.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
        int length = 0;
        length += 2; //16 bits for _id
        // The body reports its size through GetSize, while the quads use GetSerializedSize. The
        // total is 2 plus these three values.
        length += _body.GetSize();
        length += _first.GetSerializedSize();
        length += _second.GetSerializedSize();
        return length;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(30768);
        // The id uses a different lookup format string from the one that the byte-sized fields in
        // other records use.
        result = result + StringLookup.GetString(23326) + _id.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30776);
        result += _body.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30764);
        result += _first.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(30736);
        result += _second.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
