/// <summary>
/// tokensPacket payload structure 
/// </summary>
public class TokensPacketPayload : SerializableBase {
	private byte set;
	/// <summary>
	/// This must be non-null before serialize, deserialize, serialLength or ToString. The
	/// parameterless constructor supplies an empty TokenEntry for deserialize to fill in place.
	/// </summary>
	private TokenEntry payload;

	public byte
	Set {
		get { return set; }
		set { set = value; }
	}

	public TokenEntry
	Payload {
		get { return payload; }
		set { payload = value; }
	}

	public TokensPacketPayload() {
		payload = new TokenEntry();
	}
	public TokensPacketPayload(
	byte setValue, TokenEntry payloadValue) {
		set = setValue;
		payload = payloadValue;
	}

	public byte[] ToBytes() {
		byte[] result = new byte[serialLength()];
		serialize(result, 0);
		return (result);
	}

	/// <summary>
	/// The layout is one byte for Set followed by the TokenEntry. Written at offset 0, Set occupies
	/// byte 0 and the token id starts at byte 1.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Set);
		_cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);
        return(_cgen_offset);
    }

	public static TokensPacketPayload FromBytes(byte[] data) {
			return FromBytes(data, 0);
	}

	public static TokensPacketPayload FromBytes(byte[] data, int offset) {
		TokensPacketPayload res = new TokensPacketPayload();
		res.deserialize(data, offset);
		return res;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out set);
		_cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);
        return(_cgen_offset);
    }

	/// <summary>
	/// One byte for Set plus the whole TokenEntry size, so this is always one larger than
	/// Payload.serialLength().
	/// </summary>
	public int serialLength() {
		int _cgen_sz = 0;
		_cgen_sz += 1; //Set
		_cgen_sz += Payload.serialLength(); //Payload
		return _cgen_sz;
	}

	public override string ToString() {
		string outStr = "{";
        outStr += "set: ";
        // Set prints as two hex digits, so 10 becomes 0x0a.
        outStr += "0x" + Set.ToString("x2");
        outStr += ", ";
		outStr += "tokensPacket_payload: ";
		outStr += Payload.ToString();
        outStr += "}\n";
		return outStr;
	}

}
