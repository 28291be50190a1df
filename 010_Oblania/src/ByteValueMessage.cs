/*
 * Handles a single-byte record in which Value is the whole payload, written and read through
 * BigEndianCodec at a caller-given offset. ToBytes returns a one-byte array, and FromBytes reads
 * the byte at the given offset into a new instance.
 */
using System;
using System.Text;

public class ByteValueMessage : IRecordSerializer {

    private Byte _value;
    public Byte Value { get { return _value; } set { _value = value; } }

    public ByteValueMessage() { }

    public ByteValueMessage(Byte Value)
    {
        this.Value = Value;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    /// <summary>
    /// Returns the offset plus 1, the position for the next field.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Value);
        return _cgen_offset;

    }

    public static ByteValueMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static ByteValueMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        ByteValueMessage _cgen_tmp = new ByteValueMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _value);
        return _cgen_offset;
    }

    public int serialLength() {
            int _cgen_tmp = 0;

                _cgen_tmp += 1;
        return _cgen_tmp;
    }

    /// <summary>
    /// Formats Value under a fixed label, using a prefix and a format string looked up by id in
    /// StringLookup.
    /// </summary>
    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"TDMXNumFreq\": ";
        _cgen_tmp += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
