/// <summary>
/// Package of data related to all token information 
/// </summary>
public class TokenEntry : SerializableBase {
	private EnumCodec.TI2cEETokenIds token;
	/// <summary>
	/// This must be non-null before serialize, deserialize, serialLength or ToString, since each
	/// delegates to it. The parameterless constructor allocates one, while the two-argument
	/// constructor stores whatever is passed.
	/// </summary>
	private SelfTestResult allTokens;

	public EnumCodec.TI2cEETokenIds
	Token {
		get { return token; }
		set { token = value; }
	}

	public SelfTestResult
	AllTokens {
		get { return allTokens; }
		set { allTokens = value; }
	}

	public TokenEntry() {
		allTokens = new SelfTestResult();
	}
	public TokenEntry(
	EnumCodec.TI2cEETokenIds tokenValue, SelfTestResult allTokensValue) {
		token = tokenValue;
		allTokens = allTokensValue;
	}

	public byte[] ToBytes() {
		byte[] result = new byte[serialLength()];
		serialize(result, 0);
		return (result);
	}

	/// <summary>
	/// The wire layout is the token id followed immediately by the SelfTestResult, which continues
	/// from the offset that the token write returned.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteI2cEeTokenIds(_cgen_dest, _cgen_offset, Token);
		_cgen_offset = AllTokens.serialize(_cgen_dest, _cgen_offset);
        return(_cgen_offset);
    }

	public static TokenEntry FromBytes(byte[] data) {
			return FromBytes(data, 0);
	}

	public static TokenEntry FromBytes(byte[] data, int offset) {
		TokenEntry res = new TokenEntry();
		res.deserialize(data, offset);
		return res;
	}
	/// <summary>
	/// Deserializes into the existing AllTokens object rather than creating one, which is why
	/// FromBytes relies on the parameterless constructor having allocated it.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadI2cEeTokenIds(_cgen_src, _cgen_offset, out token);
		_cgen_offset = AllTokens.deserialize(_cgen_src, _cgen_offset);
        return(_cgen_offset);
    }

	/// <summary>
	/// The size is the encoded token id size plus the nested result size, that is, the token size
	/// plus 16 plus the state size.
	/// </summary>
	public int serialLength() {
		int _cgen_sz = 0;
		_cgen_sz += EnumCodec.SizeOfI2cEeTokenIds(Token); //Token
		_cgen_sz += AllTokens.serialLength(); //AllTokens
		return _cgen_sz;
	}

	public override string ToString() {
		string outStr = "{";
		outStr += "token: ";
		outStr += Token.ToString();
        outStr += ", ";
		outStr += "allTokens: ";
		outStr += AllTokens.ToString();
        outStr += "}\n";
		return outStr;
	}

}
