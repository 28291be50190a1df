/// <summary>
/// Encodes a record of a status enum, a 16-bit code and a one-byte flag, in that order. The enum is
/// written, read and measured by EnumCodec, so the record size comes from what EnumCodec reports
/// for the current Status rather than a fixed constant. The other two fields go through
/// BigEndianCodec. All steps thread one offset, and FromBytesAt decodes into a default instance.
/// </summary>
public class OtpMtpStatusInfo : IRecordSerializer {
    private EnumCodec.OtpMtpStatus status;

    private ushort code;

    private byte flag;

    public EnumCodec.OtpMtpStatus Status {
        get { return status; }
        set { status = value; }
    }

    public ushort Code {
        get { return code; }
        set { code = value; }
    }

    public byte Flag {
        get { return flag; }
        set { flag = value; }
    }

    public OtpMtpStatusInfo() {
    }

    public OtpMtpStatusInfo(EnumCodec.OtpMtpStatus status, ushort code, byte flag) {
        this.status = status;
        this.code = code;
        this.flag = flag;
    }

    public byte[] ToBytes() {
        byte[] _cgen_bytebuf = new byte[this.serialLength()];
        this.serialize(_cgen_bytebuf, 0);
        return _cgen_bytebuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Status goes first, and its encoded width decides where Code begins.
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, this.Status);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Code);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Flag);
        return _cgen_offset;
    }

    public static OtpMtpStatusInfo FromBytes(byte[] data) {
        return OtpMtpStatusInfo.FromBytesAt(data, 0);
    }

    public static OtpMtpStatusInfo FromBytesAt(byte[] data, int offset) {
        OtpMtpStatusInfo _cgen_tmp_obj = new OtpMtpStatusInfo();
        _cgen_tmp_obj.deserialize(data, offset);
        return _cgen_tmp_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The offset EnumCodec returns is where Code is read, so a wrong width for the enum
        // misaligns both later fields.
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.status);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.code);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.flag);
        return _cgen_offset;
    }

    public int serialLength() {
        int _cgen_sub_count = 0;
        // Depends on the current Status value, so ToBytes recomputes the length on every call
        // rather than caching it.
        _cgen_sub_count += EnumCodec.GetOtpMtpStatusLength(this.Status);
        _cgen_sub_count += 2;
        _cgen_sub_count += 1;
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(19569);
        // String concatenation calls the enum's ToString, giving the member name, or the number
        // for a value with no named member.
        _cgen_str += ("" + this.Status + "");
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19552);
        _cgen_str += (StringLookup.GetString(23326) + this.Code.ToString(StringLookup.GetString(23325)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21405);
        _cgen_str += (StringLookup.GetString(23326) + this.Flag.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
    }
}
