/// <summary>
/// Wrapper around a diagnostic command.
/// </summary>
public class SecondaryRecord : IRecordSerializer
{
    /// <summary>
    /// Every method forwards to this command, so the bytes this class produces are the command's
    /// own bytes.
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
    /// Creates a fresh DiagnosticCommand so deserialize has an object to read into.
    /// </summary>
    public SecondaryRecord()
    {
        _record = new DiagnosticCommand();
    }

    /// <param name="_record">Wrapped command.</param>
    public SecondaryRecord(DiagnosticCommand _record)
    {
        // Keeps the caller's reference, so changes made to that command later are reflected when
        // this wrapper is serialized.
        this._record = _record;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Passes the offset to the command's WriteTo and returns the offset it reports.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Record.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }


    public static SecondaryRecord FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Fills the default-constructed command through deserialize and discards the end offset.
    /// </summary>
    public static SecondaryRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        SecondaryRecord _instance = new SecondaryRecord();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Record.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }



    /// <summary>
    /// The length is the command's GetSerializedLength; the wrapper adds no bytes.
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
        // This prefix fragment is what tells this class's text apart from PrimaryRecord's, whose
        // encoding is the same.
        _cgen_sb += StringLookup.GetString(32284);
        _cgen_sb += Record.ToString();
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
