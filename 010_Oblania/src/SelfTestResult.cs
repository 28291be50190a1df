/// <summary>
/// Package of data related to the TEBIBurnIn token 
/// </summary>
public class SelfTestResult : SerializableBase {
	/// <summary>
	/// The four uint fields are each counted as 4 bytes by serialLength, and deserialize fills them
	/// directly through out arguments, bypassing the property setters.
	/// </summary>
	private uint initialized;
	private uint burnInSeconds;
	private uint burnInStatus;
	private uint burnInFails;
	private EnumCodec.TEBIState successStatus;

	public uint
	Initialized {
		get { return initialized; }
		set { initialized = value; }
	}

	public uint
	BurnInSeconds {
		get { return burnInSeconds; }
		set { burnInSeconds = value; }
	}

	public uint
	BurnInStatus {
		get { return burnInStatus; }
		set { burnInStatus = value; }
	}

	public uint
	BurnInFails {
		get { return burnInFails; }
		set { burnInFails = value; }
	}

	public EnumCodec.TEBIState
	SuccessStatus {
		get { return successStatus; }
		set { successStatus = value; }
	}

	public SelfTestResult() { }
	public SelfTestResult(
	uint initializedValue, uint burnInSecondsValue, uint burnInStatusValue, uint burnInFailsValue, EnumCodec.TEBIState successStatusValue) {
		initialized = initializedValue;
		burnInSeconds = burnInSecondsValue;
		burnInStatus = burnInStatusValue;
		burnInFails = burnInFailsValue;
		successStatus = successStatusValue;
	}

	public byte[] ToBytes() {
		// The buffer is sized by serialLength, so serialize must write exactly the fields that
		// serialLength counts; otherwise the buffer ends up too short or has spare bytes.
		byte[] result = new byte[serialLength()];
		serialize(result, 0);
		return (result);
	}

	/// <summary>
	/// Each codec call writes one field at the current offset and returns the offset just past it.
	/// The returned value is where a following structure begins, which is how TokenEntry places
	/// this data after its token id. The field order here is the wire order and must match
	/// deserialize.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Initialized);
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, BurnInSeconds);
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, BurnInStatus);
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, BurnInFails);
		_cgen_offset = EnumCodec.WriteEbiState(_cgen_dest, _cgen_offset, SuccessStatus);
        return(_cgen_offset);
    }

	public static SelfTestResult FromBytes(byte[] data) {
			return FromBytes(data, 0);
	}

	/// <summary>
	/// The offset returned by deserialize is dropped here, so callers that need to know where the
	/// next field starts must call deserialize themselves.
	/// </summary>
	public static SelfTestResult FromBytes(byte[] data, int offset) {
		SelfTestResult res = new SelfTestResult();
		res.deserialize(data, offset);
		return res;
	}
	/// <summary>
	/// Reads the fields in the same order serialize wrote them, overwriting this instance, and
	/// returns the offset just past the last field.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out initialized);
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out burnInSeconds);
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out burnInStatus);
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out burnInFails);
		_cgen_offset = EnumCodec.ReadEbiState(_cgen_src, _cgen_offset, out successStatus);
        return(_cgen_offset);
    }

	/// <summary>
	/// The total is 16 bytes for the four uint fields plus whatever EnumCodec reports for the state
	/// value. For example, if that size were 4, the result would be 20.
	/// </summary>
	public int serialLength() {
		int _cgen_sz = 0;
		_cgen_sz += 4; //Initialized
		_cgen_sz += 4; //BurnInSeconds
		_cgen_sz += 4; //BurnInStatus
		_cgen_sz += 4; //BurnInFails
		_cgen_sz += EnumCodec.SizeOfEbiState(SuccessStatus); //SuccessStatus
		return _cgen_sz;
	}

	/// <summary>
	/// The numeric fields print as eight hex digits with a 0x prefix, so 300 becomes 0x0000012c.
	/// The output ends in a newline, so nested ToString calls produce multi-line text.
	/// </summary>
	public override string ToString() {
		string outStr = "{";
        outStr += "initialized: ";
        outStr += "0x" + Initialized.ToString("x8");
        outStr += ", ";
        outStr += "burnInSeconds: ";
        outStr += "0x" + BurnInSeconds.ToString("x8");
        outStr += ", ";
        outStr += "burnInStatus: ";
        outStr += "0x" + BurnInStatus.ToString("x8");
        outStr += ", ";
        outStr += "burnInFails: ";
        outStr += "0x" + BurnInFails.ToString("x8");
        outStr += ", ";
		outStr += "successStatus: ";
        outStr += SuccessStatus.ToString();
        outStr += "}\n";
		return outStr;
	}

}
