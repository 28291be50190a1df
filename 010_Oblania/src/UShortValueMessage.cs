/*
 * Handles a two-byte record for one 16-bit value, ShortValue, written and read through
 * BigEndianCodec. serialize and deserialize return the offset past the value, and ToBytes and
 * FromBytes wrap them for a buffer starting at zero.
 */
using System;
using System.Text;

public class UShortValueMessage : IRecordSerializer {

    private UInt16 _shortValue;
    public UInt16 ShortValue { get { return _shortValue; } set { _shortValue = value; } }

    public UShortValueMessage() { }

    public UShortValueMessage(UInt16 ShortValue)
    {
        this.ShortValue = ShortValue;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        // Both bytes come from ShortValue. deserialize must read them back with the matching
        // ReadUInt16 to restore the same number.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ShortValue);
        return _cgen_offset;

    }

    public static UShortValueMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static UShortValueMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        UShortValueMessage _cgen_tmp = new UShortValueMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _shortValue);
        return _cgen_offset;
    }

    public int serialLength() {
            int _cgen_tmp = 0;

                _cgen_tmp += 2;
        return _cgen_tmp;
    }

    /// <summary>
    /// Formats with id 23325, the same id DmxPacketMessage uses for its 16-bit fields, rather than
    /// the 23495 used for single bytes.
    /// </summary>
    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"DIPSwitchAddress\": ";
        _cgen_tmp += StringLookup.GetString(23326) + ShortValue.ToString(StringLookup.GetString(23325));
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
