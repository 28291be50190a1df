/// <summary>
/// Wire layout: 16-bit target group, the lamp-state setting, then a 32-bit fade time.
/// </summary>
public class FadeLampCommand : SerializableBase
{
    // Private data members.
    private ushort targetGroup;  // single or multi-channel target.
    private LampStateSetting slsPayload;
    /// <summary>
    /// A uint in milliseconds reaches about 49.7 days (4294967295 ms).
    /// </summary>
    private uint fadeTimeMs;

    // Accessors and mutators.
    public ushort TargetGroup
    {
        get { return targetGroup; }
        set { targetGroup = value; }
    }

    public LampStateSetting SlsPayload
    {
        get { return slsPayload; }
        set { slsPayload = value; }
    }

    public uint FadeTimeMs
    {
        get { return fadeTimeMs; }
        set { fadeTimeMs = value; }
    }

    // Default constructor.
    public FadeLampCommand()
    {
        // Made ahead of time because deserialize reads into SlsPayload in place.
        SlsPayload = new LampStateSetting();
    }

    // Construct from values
    public FadeLampCommand(ushort _target_group, LampStateSetting _sls_payload, uint _fadeTimeMs)
    {
        targetGroup = _target_group;
        slsPayload = _sls_payload;
        fadeTimeMs = _fadeTimeMs;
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
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TargetGroup);

        // The payload sits between the two fixed fields, so its length sets where the fade time
        // lands.
        _cgen_offset = SlsPayload.serialize(_cgen_dest, _cgen_offset);

        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, FadeTimeMs);

        return _cgen_offset;
    }

    public static FadeLampCommand FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static FadeLampCommand FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        FadeLampCommand newObj = new FadeLampCommand();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Deserialize each member of the object.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out targetGroup);

        _cgen_offset = SlsPayload.deserialize(_cgen_src, _cgen_offset);

        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out fadeTimeMs);

        return _cgen_offset;
    }

    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        int byte_count = 0;

        byte_count += 2;

        // Example: with an N-byte payload the total is 2 + N + 4.
        byte_count += SlsPayload.serialLength();

        byte_count += 4;
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "target_group: ";
        resultString += "0x" + TargetGroup.ToString("x4");

        resultString += ", ";

        resultString += "sls_payload: ";
        resultString += SlsPayload.ToString();

        resultString += ", ";

        resultString += "fadeTimeMs: ";
        // Printed as 8 hex digits; 1000 ms shows as 0x000003e8.
        resultString += "0x" + FadeTimeMs.ToString("x8");

        resultString += "}\n";

        return resultString;
    }
}
