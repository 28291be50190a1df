/// <summary>
/// A LightSettings block followed by the options enum, whose width comes from EnumCodec.
/// </summary>
public class LampStateSetting : SerializableBase
{
    // Private data members.
    private LightSettings visualLampState;
    private EnumCodec.SetLampStateOptions setLampStateOptions;

    // Accessors and mutators.
    public LightSettings VisualLampState
    {
        get { return visualLampState; }
        set { visualLampState = value; }
    }

    public EnumCodec.SetLampStateOptions SetLampStateOptions
    {
        get { return setLampStateOptions; }
        set { setLampStateOptions = value; }
    }

    // Default constructor.
    public LampStateSetting()
    {
        // Made ahead of time so deserialize can fill it in place.
        VisualLampState = new LightSettings();
    }

    // Construct from values
    public LampStateSetting(LightSettings _visual_lamp_state, EnumCodec.SetLampStateOptions _set_lamp_state_options)
    {
        visualLampState = _visual_lamp_state;
        setLampStateOptions = _set_lamp_state_options;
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
        _cgen_offset = VisualLampState.Serialize(_cgen_dest, _cgen_offset);

        // The options come after the lamp state; deserialize reads them in the same order.
        _cgen_offset = EnumCodec.WriteSetLampStateOptions(_cgen_dest, _cgen_offset, SetLampStateOptions);

        return _cgen_offset;
    }

    public static LampStateSetting FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static LampStateSetting FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        LampStateSetting newObj = new LampStateSetting();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Deserialize each member of the object.
        _cgen_offset = VisualLampState.Deserialize(_cgen_src, _cgen_offset);

        _cgen_offset = EnumCodec.ReadSetLampStateOptions(_cgen_src, _cgen_offset, out setLampStateOptions);

        return _cgen_offset;
    }

    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        int byte_count = 0;

        byte_count += VisualLampState.SerialLength();

        // Taken from the current options value, as the width is set by EnumCodec.
        byte_count += EnumCodec.SizeOfSetLampStateOptions(SetLampStateOptions);
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "visual_lamp_state: ";
        resultString += VisualLampState.ToString();

        resultString += ", ";

        resultString += "set_lamp_state_options: ";
        resultString += SetLampStateOptions.ToString();

        resultString += "}\n";

        return resultString;
    }
}
