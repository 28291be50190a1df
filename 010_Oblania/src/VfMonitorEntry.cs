/// <summary>
/// A VfCalibration token (18 bytes) followed by one set byte, 19 bytes in all.
/// </summary>
public class VfMonitorEntry : SerializableBase
{
    // Private data members.
    private VfCalibration token;
    private byte setIndex;

    // Accessors and mutators.
    public VfCalibration Token
    {
        get { return token; }
        set { token = value; }
    }

    public byte SetIndex
    {
        get { return setIndex; }
        set { setIndex = value; }
    }

    // Default constructor.
    public VfMonitorEntry()
    {
        // Made ahead of time because deserialize reads into Token in place rather than building a
        // new one.
        Token = new VfCalibration();
    }

    // Construct from values
    public VfMonitorEntry(VfCalibration _vf_monitor_token, byte _set)
    {
        // Stored by reference; a null token makes serialize, deserialize and serialLength throw.
        token = _vf_monitor_token;
        setIndex = _set;
    }

    // Serialize the object and return the data.
    public byte[] ToBytes()
    {
        byte[] dest = new byte[serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    // Serialize the object into the given array.
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Serialize each member of the object
        _cgen_offset = Token.serialize(_cgen_dest, _cgen_offset);

        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, SetIndex);

        return _cgen_offset;
    }

    public static VfMonitorEntry FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static VfMonitorEntry FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        VfMonitorEntry newObj = new VfMonitorEntry();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Deserialize each member of the object.
        _cgen_offset = Token.deserialize(_cgen_src, _cgen_offset);

        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out setIndex);

        return _cgen_offset;
    }

    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        int byte_count = 0;

        // Worked out from the token so this stays right if VfCalibration grows.
        byte_count += Token.serialLength();

        byte_count += 1;
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "vf_monitor_token: ";
        resultString += Token.ToString();

        resultString += ", ";

        resultString += "set: ";
        resultString += "0x" + SetIndex.ToString("x2");

        resultString += "}\n";

        return resultString;
    }
}
