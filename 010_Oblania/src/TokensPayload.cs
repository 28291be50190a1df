/// <summary>
/// Package of data related to all tokens 
/// </summary>
public class TokensPayload : SerializableBase {
	/// <summary>
	/// This type carries no bytes of its own. Its serialized form is exactly the SelfTestResult, so
	/// its size and layout equal those of AllTokens, with no token id in front as TokenEntry has.
	/// </summary>
	private SelfTestResult allTokens;

	public SelfTestResult
	AllTokens {
		get { return allTokens; }
		set { allTokens = value; }
	}

	/// <summary>
	/// Allocating the result here is needed because deserialize fills the existing object rather
	/// than creating a new one.
	/// </summary>
	public TokensPayload() {
		allTokens = new SelfTestResult();
	}
	public TokensPayload(
	SelfTestResult allTokensValue) {
		allTokens = allTokensValue;
	}

	public byte[] ToBytes() {
		byte[] result = new byte[serialLength()];
		serialize(result, 0);
		return (result);
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = AllTokens.serialize(_cgen_dest, _cgen_offset);
        return(_cgen_offset);
    }

	public static TokensPayload FromBytes(byte[] data) {
			return FromBytes(data, 0);
	}

	public static TokensPayload FromBytes(byte[] data, int offset) {
		TokensPayload res = new TokensPayload();
		res.deserialize(data, offset);
		return res;
	}
	/// <summary>
	/// Returns the offset after the nested fields, which is the same offset
	/// SelfTestResult.deserialize returns.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = AllTokens.deserialize(_cgen_src, _cgen_offset);
        return(_cgen_offset);
    }

	public int serialLength() {
		int _cgen_sz = 0;
		_cgen_sz += AllTokens.serialLength(); //AllTokens
		return _cgen_sz;
	}

	public override string ToString() {
		string outStr = "{";
		outStr += "allTokens: ";
		outStr += AllTokens.ToString();
        outStr += "}\n";
		return outStr;
	}

}
