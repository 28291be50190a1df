/*
 * Handles a record consisting solely of a RangeRecord, and every member hands the work to that
 * record. WriteTo and ReadFrom move the bytes at the given offset and return the next one. GetSize
 * supplies the length that ToBytes allocates, and ToString embeds the record's text.
 */
using System;

public class ReferenceMessage : IRecordSerializer {

    public RangeRecord Reference { get; set; }

    /// <summary>
    /// FromBytes depends on this default record, since deserialize reads into Reference in place.
    /// </summary>
    public ReferenceMessage() { Reference = new RangeRecord(); }

    public ReferenceMessage(RangeRecord Reference)
    {
        this.Reference = Reference;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = Reference.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;

    }

    public static ReferenceMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static ReferenceMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        ReferenceMessage _cgen_tmp = new ReferenceMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = Reference.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
            int _cgen_tmp = 0;

            // The size comes only from the nested record; nothing is added for a header or a
            // length prefix.
            _cgen_tmp += Reference.GetSize();
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"remoteConnections\": ";
        _cgen_tmp += Reference;
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
