/*
 * Handles a record holding one store-timestamp response status, whose bytes and length both come
 * from EnumCodec. Status and the lowercase status property share the single backing field. ToBytes
 * allocates the size EnumCodec reports for the current value and serializes into it. FromBytes
 * decodes from a given offset into a new instance.
 */
using System;

public class TimestampStatusMessage : IRecordSerializer {

    private EnumCodec.StoreTimestampResponseStatus _status;
    public EnumCodec.StoreTimestampResponseStatus Status { get { return _status; } set { _status = value; } }

    public TimestampStatusMessage() {    }

    public TimestampStatusMessage(EnumCodec.StoreTimestampResponseStatus Status)
    {
        this.Status = Status;
    }

    public byte[] ToBytes() {
        byte[] buf = new byte[serialLength()];
        serialize(buf,0);
        return buf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {

        _cgen_offset = EnumCodec.WriteStoreTimestampResponseStatus(_cgen_dest, _cgen_offset, Status);
        return _cgen_offset;

    }

    public static TimestampStatusMessage FromBytes(byte[] buf) {
        return FromBytes(buf,0);
    }

    public static TimestampStatusMessage FromBytes(byte[] _cgen_src, int _cgen_offset) {
        TimestampStatusMessage _cgen_tmp = new TimestampStatusMessage();
        _cgen_tmp.deserialize(_cgen_src,_cgen_offset);
        return _cgen_tmp;
    }

public int deserialize(byte[] _cgen_src, int _cgen_offset) {

        // Writes through the out argument into _status, so both properties see the decoded value.
        _cgen_offset = EnumCodec.ReadStoreTimestampResponseStatus(_cgen_src, _cgen_offset, out _status);
        return _cgen_offset;
    }

    /// <summary>
    /// The size is asked for the current value, so Status should be set before ToBytes is called.
    /// </summary>
    public int serialLength() {
            int _cgen_tmp = 0;

            _cgen_tmp += EnumCodec.GetStoreTimestampResponseStatusSize(Status);
        return _cgen_tmp;
    }

    public override String ToString() {
        String _cgen_tmp = "{";
        _cgen_tmp += "\"Status\": ";
        _cgen_tmp += Status;
        _cgen_tmp += "}";

        return _cgen_tmp;

    }

    // The status (an alias of Status).
    public EnumCodec.StoreTimestampResponseStatus status { get { return _status; } set { _status = value; } }
}
