/// <summary>
/// TDMXInputStatus.
/// </summary>
public class DmxInputStatusField : IRecordSerializer
{
    /// <summary>
    /// This is the only stored value; EnumCodec handles its encoding, decoding and size.
    /// </summary>
    private EnumCodec.TDMXInputStatus _status;

    /// <summary>
    /// DMX input status flags.
    /// </summary>
    public EnumCodec.TDMXInputStatus Status
    {
        get { return _status; }
        set { _status = value; }
    }

    /// <summary>
    /// TDMXInputStatus.
    /// </summary>
    public DmxInputStatusField()
    {
    }

    /// <summary>
    /// TDMXInputStatus.
    /// </summary>
    /// <param name="_status">DMX input status flags.</param>
    public DmxInputStatusField(EnumCodec.TDMXInputStatus _status)
    {
        this._status = _status;
    }

    /// <summary>
    /// serialLength asks EnumCodec for the size of the current Status, so the array length is
    /// whatever that helper reports for this value.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Passes the offset to EnumCodec's writer and returns the offset it reports, which lets this
    /// field sit inside a larger buffer.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDmxInputStatus(_cgen_dest, _cgen_offset, Status);
        return _cgen_offset;
    }


    public static DmxInputStatusField FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Starts from a default instance and overwrites _status through deserialize. The end offset is
    /// not returned.
    /// </summary>
    public static DmxInputStatusField FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        DmxInputStatusField _instance = new DmxInputStatusField();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// The out parameter writes the decoded status directly into the backing field, replacing its
    /// previous value.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadDmxInputStatus(_cgen_src, _cgen_offset, out _status);
        return _cgen_offset;
    }



    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += EnumCodec.SizeOfDmxInputStatus(Status);
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string _cgen_sb = StringLookup.GetString(23614);
        _cgen_sb += StringLookup.GetString(22354);
        // Status is rendered with its own ToString, placed between two fixed fragments.
        _cgen_sb += Status.ToString();
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
