/*
 * Encodes a payload whose first field, a payload type, decides which body follows: a Message for
 * the relay type or a ChannelTable2 for the noRelay type. serialize, deserialize, serialLength and
 * ToString all switch on the same value, so the type written first is the one a reader uses to
 * pick the body. Any other type value produces only the type field, with no body. Only the
 * selected body object is touched, so the other one may be null.
 */
using System.Text;

public class PayloadEnvelope2 : IRecordSerializer
{
    private EnumCodec.TDMXInputPayloadType payloadType;
    private Message relay;
    private ChannelTable2 table;

    public EnumCodec.TDMXInputPayloadType PayloadType
    {
        get { return payloadType; }
        set { payloadType = value; }
    }

    public Message Relay
    {
        get { return relay; }
        set { relay = value; }
    }

    public ChannelTable2 Table
    {
        get { return table; }
        set { table = value; }
    }

	public PayloadEnvelope2()
	{
        // Both bodies are allocated because the type is not known until deserialize reads it, and
        // either branch fills its object in place.
        relay = new Message();
        table = new ChannelTable2();
	}

	public PayloadEnvelope2(EnumCodec.TDMXInputPayloadType payloadType, Message relay)
	{
		// The table is left null here, and the relay is left null in the other constructor.
		// PayloadType must therefore keep selecting the body that was supplied, since serialize,
		// serialLength and ToString dereference the selected one.
		this.payloadType = payloadType;
		this.relay = relay;
	}

	public PayloadEnvelope2(EnumCodec.TDMXInputPayloadType payloadType, ChannelTable2 table)
	{
		this.payloadType = payloadType;
		this.table = table;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDmxInputPayloadType(_cgen_dest, _cgen_offset, PayloadType);
        switch (PayloadType)
        {
        case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_relay:
                _cgen_offset = Relay.serialize(_cgen_dest, _cgen_offset);
                break;
        case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                _cgen_offset = Table.serialize(_cgen_dest, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }

    public static PayloadEnvelope2 FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static PayloadEnvelope2 FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        PayloadEnvelope2 rval = new PayloadEnvelope2();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The type must be read before the switch, which then branches on the value just read
        // rather than on any earlier one.
        _cgen_offset = EnumCodec.ReadDmxInputPayloadType(_cgen_src, _cgen_offset, out payloadType);
        switch (PayloadType)
        {
        case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_relay:
                _cgen_offset = Relay.deserialize(_cgen_src, _cgen_offset);
                break;
        case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                _cgen_offset = Table.deserialize(_cgen_src, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
		// The size of the type field is asked of EnumCodec for this value instead of being a fixed
		// count; the selected body's length is added after it.
		rval += EnumCodec.GetDmxInputPayloadTypeSize(PayloadType);
        switch (PayloadType)
        {
        case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_relay:
                rval += Relay.serialLength();
                break;
        case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                rval += Table.serialLength();
                break;
        }
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(22363);
        // The type prints through its own ToString, between lookup text and the selected body's
        // text.
        retval += PayloadType.ToString();
        retval += StringLookup.GetString(23589);
        switch (PayloadType)
        {
        case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_relay:
                retval += StringLookup.GetString(31091);
                retval += Relay.ToString();
                break;
        case EnumCodec.TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                retval += StringLookup.GetString(31074);
                retval += Table.ToString();
                break;
        }
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
