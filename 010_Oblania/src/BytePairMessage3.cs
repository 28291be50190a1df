/*
 * Handles a two-byte record holding FirstByte then SecondByte, each written and read as one byte
 * through BigEndianCodec. serialize and deserialize take an offset and return the offset past the
 * two bytes, so records can be packed back to back. ToBytes and FromBytes wrap them for a buffer
 * that starts at zero. ToString prints both bytes under fixed labels, formatting each with a
 * prefix and a format string fetched from StringLookup.
 */
using System;
using System.Text;

public class BytePairMessage3 : IRecordSerializer {

    private byte _firstByte;
    private byte _secondByte;
    public byte FirstByte { get { return _firstByte; } set { _firstByte = value; } }
    public byte SecondByte { get { return _secondByte; } set { _secondByte = value; } }

    public BytePairMessage3() { }

    public BytePairMessage3(byte FirstByte, byte SecondByte)
    {
        this.FirstByte = FirstByte;
        this.SecondByte = SecondByte;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    /// <summary>
    /// Writes FirstByte before SecondByte, and deserialize must keep the same order. Returns the
    /// offset plus 2.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FirstByte);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, SecondByte);
        return _cgen_offset;

    }

    public static BytePairMessage3 FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    /// <summary>
    /// The offset returned by deserialize is dropped here. Call deserialize directly when the
    /// number of consumed bytes is needed.
    /// </summary>
    public static BytePairMessage3 FromBytes(byte[] _cgen_src, int _cgen_offset) {
        BytePairMessage3 _cgen_tmp = new BytePairMessage3();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _firstByte);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _secondByte);
        return _cgen_offset;
    }

    /// <summary>
    /// Constant 2 bytes.
    /// </summary>
    public int serialLength() {
            int _cgen_tmp = 0;

                _cgen_tmp += 1;
                _cgen_tmp += 1;
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"BleModeGpio\": ";
        _cgen_tmp += StringLookup.GetString(23326) + FirstByte.ToString(StringLookup.GetString(23495));
        _cgen_tmp += ", ";
        _cgen_tmp += "\"BleChangeDelay\": ";
        _cgen_tmp += StringLookup.GetString(23326) + SecondByte.ToString(StringLookup.GetString(23495));
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
