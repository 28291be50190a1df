/// <summary>
/// tokensPacket_response payload structure 
/// </summary>
public class TokensResponsePayload : SerializableBase {
	/// <summary>
	/// This must be non-null before any of the serialization methods or ToString run, since each
	/// delegates to it.
	/// </summary>
	private TokensPayload payload;

	public TokensPayload
	Payload {
		get { return payload; }
		set { payload = value; }
	}

	public TokensResponsePayload() {
		payload = new TokensPayload();
	}
	public TokensResponsePayload(
	TokensPayload payloadValue) {
		payload = payloadValue;
	}

	public byte[] ToBytes() {
		byte[] result = new byte[serialLength()];
		serialize(result, 0);
		return (result);
	}

	/// <summary>
	/// Adds no header or length prefix, so the bytes produced equal those of the wrapped
	/// TokensPayload, which in turn equal those of its SelfTestResult.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);
        return(_cgen_offset);
    }

	public static TokensResponsePayload FromBytes(byte[] data) {
			return FromBytes(data, 0);
	}

	/// <summary>
	/// Builds an instance whose default-constructed TokensPayload is then filled in place; the end
	/// offset from deserialize is not returned to the caller.
	/// </summary>
	public static TokensResponsePayload FromBytes(byte[] data, int offset) {
		TokensResponsePayload res = new TokensResponsePayload();
		res.deserialize(data, offset);
		return res;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);
        return(_cgen_offset);
    }

	public int serialLength() {
		int _cgen_sz = 0;
		_cgen_sz += Payload.serialLength(); //Payload
		return _cgen_sz;
	}

	public override string ToString() {
		string outStr = "{";
		// Each nesting level appends its own closing brace and newline, so the text ends with one
		// line break per level.
		outStr += "tokensPacket_response_payload: ";
		outStr += Payload.ToString();
        outStr += "}\n";
		return outStr;
	}

}
