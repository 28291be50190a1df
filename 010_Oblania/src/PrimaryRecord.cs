/// <summary>
/// Wrapper around a diagnostic command.
/// </summary>
public class PrimaryRecord : IRecordSerializer
{
    /// <summary>
    /// Every method forwards to this command, so this wrapper's encoding is exactly the command's
    /// encoding.
    /// </summary>
    private DiagnosticCommand _record;

    /// <summary>
    /// Wrapped command.
    /// </summary>
    public DiagnosticCommand Record
    {
        get { return _record; }
        set { _record = value; }
    }

    /// <summary>
    /// Starts with a new DiagnosticCommand so deserialize has an object to fill.
    /// </summary>
    public PrimaryRecord()
    {
        _record = new DiagnosticCommand();
    }

    /// <param name="_record">Wrapped command.</param>
    public PrimaryRecord(DiagnosticCommand _record)
    {
        // Keeps the given reference, so later changes to that command change what this wrapper
        // writes.
        this._record = _record;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Delegates to the command's WriteTo at the given offset and returns the offset it reports.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Record.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }


    public static PrimaryRecord FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Reads into the command the default constructor created. The end offset is not returned.
    /// </summary>
    public static PrimaryRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        PrimaryRecord _instance = new PrimaryRecord();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Record.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }



    /// <summary>
    /// Uses the command's GetSerializedLength and adds nothing for the wrapper itself.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += Record.GetSerializedLength();
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string _cgen_sb = StringLookup.GetString(23614);
        // Only this prefix fragment differs from SecondaryRecord; the serialization in the two
        // classes is identical.
        _cgen_sb += StringLookup.GetString(20347);
        _cgen_sb += Record.ToString();
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
