/*
 * Handles a record made of a single MacAddress, with no bytes of its own. Serialization, parsing
 * and sizing delegate to WriteTo, ReadFrom and GetSize on Nested, so the wire format is whatever
 * MacAddress defines.
 */
using System;

public class WrappedStatusMessage : IRecordSerializer {

    public MacAddress Nested { get; set; }

    /// <summary>
    /// The default instance is needed because deserialize reads into Nested in place, and FromBytes
    /// always starts from this constructor.
    /// </summary>
    public WrappedStatusMessage() { Nested = new MacAddress(); }

    public WrappedStatusMessage(MacAddress Nested)
    {
        this.Nested = Nested;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = Nested.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;

    }

    public static WrappedStatusMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static WrappedStatusMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        WrappedStatusMessage _cgen_tmp = new WrappedStatusMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = Nested.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// Equals Nested.GetSize(), which ToBytes uses to allocate its buffer exactly.
    /// </summary>
    public int serialLength() {
            int _cgen_tmp = 0;

            _cgen_tmp += Nested.GetSize();
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"status\": ";
        _cgen_tmp += Nested;
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
