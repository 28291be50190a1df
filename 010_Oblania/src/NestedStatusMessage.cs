/*
 * Handles a wrapper record whose bytes are exactly those of one SegmentBlock. serialize,
 * deserialize and serialLength delegate to WriteTo, ReadFrom and GetSerialLength on Payload, and
 * ToString embeds the payload's own text.
 */
using System;

public class NestedStatusMessage : IRecordSerializer {

    public SegmentBlock Payload { get; set; }

    /// <summary>
    /// Creates the payload up front because deserialize reads into the existing Payload rather than
    /// replacing it.
    /// </summary>
    public NestedStatusMessage() 
    { 
        Payload = new SegmentBlock();
    }

    /// <summary>
    /// Payload must be non-null, because every other member dereferences it.
    /// </summary>
    public NestedStatusMessage(SegmentBlock Payload)
    {
        this.Payload = Payload;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = Payload.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;

    }

    public static NestedStatusMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static NestedStatusMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        NestedStatusMessage _cgen_tmp = new NestedStatusMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        _cgen_offset = Payload.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
            int _cgen_tmp = 0;

            _cgen_tmp += Payload.GetSerialLength();
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"Btstatus\": ";
        _cgen_tmp += Payload;
        _cgen_tmp += "}";

        return _cgen_tmp;

    }
}
