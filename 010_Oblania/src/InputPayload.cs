/*
 * Encodes a tagged choice between two payloads: a payload-type tag written by EnumCodec, followed
 * by a DmxMessage for the relay tag or a FixtureConfig for the no-relay tag. Every operation
 * switches on PayloadType, so only the selected branch is written, read, measured or printed, and
 * the other branch is ignored. The parameterless constructor allocates both branches so
 * deserialize can fill whichever one the tag read from the buffer selects.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class InputPayload : SerializableBase
{
    private EnumCodec.TDMXInputPayloadType payloadType;
    private DmxMessage relayPayload;
    private FixtureConfig noRelayPayload;

    public EnumCodec.TDMXInputPayloadType PayloadType { get { return payloadType; } set { payloadType = value; } }
    public DmxMessage RelayPayload { get { return relayPayload; } set { relayPayload = value; } }
    public FixtureConfig NoRelayPayload { get { return noRelayPayload; } set { noRelayPayload = value; } }

    public InputPayload()
    {
        this.relayPayload = new DmxMessage();
        this.noRelayPayload = new FixtureConfig();
    }

    /// <summary>
    /// Leaves NoRelayPayload null. The tag passed must be the relay tag for serialize, serialLength
    /// and ToString to reach a non-null branch.
    /// </summary>
    public InputPayload(EnumCodec.TDMXInputPayloadType payloadType, DmxMessage relayPayload)
    {
        this.payloadType = payloadType;
        this.relayPayload = relayPayload;
    }

    /// <summary>
    /// Mirrors the relay constructor: RelayPayload stays null, so this constructor fits only the
    /// no-relay tag.
    /// </summary>
    public InputPayload(EnumCodec.TDMXInputPayloadType payloadType, FixtureConfig noRelayPayload)
    {
        this.payloadType = payloadType;
        this.noRelayPayload = noRelayPayload;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDmxInputPayloadType(_cgen_dest, _cgen_offset, this.PayloadType);

        // A tag matching neither case writes nothing after it, so the record is just the tag.
        switch(this.PayloadType)
        {
            case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_relay:
                _cgen_offset = this.RelayPayload.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                _cgen_offset = this.NoRelayPayload.serialize(_cgen_dest, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }

    public static InputPayload FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static InputPayload FromBytesAt(byte[] bytes, int offset)
    {
        InputPayload _cgen_obj = new InputPayload();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The tag is read first because it decides which branch, if any, consumes the following
        // bytes.
        _cgen_offset = EnumCodec.ReadDmxInputPayloadType(_cgen_src, _cgen_offset, out this.payloadType);

        switch(this.PayloadType)
        {
            case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_relay:
                _cgen_offset = this.RelayPayload.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                _cgen_offset = this.NoRelayPayload.deserialize(_cgen_src, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        // The tag's size comes from EnumCodec for the given value rather than from a fixed count.
        _cgen_length += EnumCodec.SizeOfDmxInputPayloadType(this.PayloadType);

        // Must pick the same branch as serialize so that ToByteArray's buffer matches the bytes
        // written.
        switch(this.PayloadType)
        {
            case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_relay:
                _cgen_length += this.RelayPayload.serialLength();
                break;
            case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                _cgen_length += this.NoRelayPayload.serialLength();
                break;
        }
        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "payloadType: ";
        outStr += (this.PayloadType).ToString();
        outStr += ", ";
        // An unknown tag prints only the tag, leaving a trailing separator before the closing
        // brace.
        switch(this.PayloadType)
        {
            case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_relay:
                outStr += "relayPayload: ";
                outStr += this.RelayPayload.ToString();
                break;
            case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                outStr += "noRelayPayload: ";
                outStr += this.NoRelayPayload.ToString();
                break;
        }
        outStr += "}\n";
        return outStr;
    }
}
