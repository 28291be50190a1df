/** For UKE, this action is used to pass a UKE to the device to be Updated in the In Home State */
public class PayloadMessage : SerializableBase
{
    private DeviceFamilySetting payload;

    public DeviceFamilySetting Payload
    {
        get
        {
            return payload;
        }
        set
        {
            payload = value;
        }
    }

    public PayloadMessage()
    {
        // The setting is created here so that FromBytes has an object to decode into.
        payload = new DeviceFamilySetting();
    }

    public PayloadMessage(DeviceFamilySetting payloadValue)
    {
        payload = payloadValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The wire form is exactly the family setting's own encoding. This class adds no bytes of
        // its own, which is also why serialLength reports only the setting's length.
        _cgen_offset = this.Payload.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static PayloadMessage FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static PayloadMessage FromBytesAt(byte[] data, int offset)
    {
        PayloadMessage val = new PayloadMessage();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Payload.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length = length + this.Payload.SerialLength();
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "payload: ";
        // The setting's text is nested inside braces under the label payload.
        text = text + Payload.ToString();
        text = text + "}\n";
        return text;
    }
}
