/// <summary>
/// Groups five unsigned 32-bit error counts and encodes them back to back as UInt32 values in a
/// fixed order: write timeouts, write errors, wait timeouts, read timeouts, then read errors.
/// serialize and deserialize walk the same order, and each call starts at the offset the previous
/// one returned. The record is therefore 20 bytes whatever the counts are. SpiDebugMessage embeds
/// one of these as the payload of a queryErrorsResponse.
/// </summary>
public class ErrorCounters : SerializableBase {
	// Fields
	private uint _writeTimeoutErrors;
	private uint _writeErrors;
	private uint _waitTimeoutErrors;
	private uint _readTimeoutErrors;
	private uint _readErrors;

	// Accessors
	public uint WriteTimeoutErrors { get { return _writeTimeoutErrors; } set { _writeTimeoutErrors = value; } }
	public uint WriteErrors { get { return _writeErrors; } set { _writeErrors = value; } }
	public uint WaitTimeoutErrors { get { return _waitTimeoutErrors; } set { _waitTimeoutErrors = value; } }
	public uint ReadTimeoutErrors { get { return _readTimeoutErrors; } set { _readTimeoutErrors = value; } }
	public uint ReadErrors { get { return _readErrors; } set { _readErrors = value; } }

	// Constructors
	public ErrorCounters() {}
	public ErrorCounters(uint writeTimeoutErrors, uint writeErrors, uint waitTimeoutErrors, uint readTimeoutErrors, uint readErrors) {
		_writeTimeoutErrors = writeTimeoutErrors;
		_writeErrors = writeErrors;
		_waitTimeoutErrors = waitTimeoutErrors;
		_readTimeoutErrors = readTimeoutErrors;
		_readErrors = readErrors;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	/// <summary>
	/// The order of these writes is the wire layout. Reordering them without making the same change
	/// in deserialize swaps counters on the reading side.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// Each write returns the position just after its value, and that position becomes the
		// start of the next write. At the 4 bytes apiece that serialLength counts, a record
		// started at offset 10 ends at 30.
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, WriteTimeoutErrors);
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, WriteErrors);
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, WaitTimeoutErrors);
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, ReadTimeoutErrors);
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, ReadErrors);

		return _cgen_offset;
	}

	public static ErrorCounters FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static ErrorCounters FromBytes(byte[] bytes, int offset) {
		ErrorCounters _cgen_result = new ErrorCounters();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	/// <summary>
	/// Reads the five counts straight into the backing fields through out parameters, in exactly
	/// the order serialize writes them.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _writeTimeoutErrors);
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _writeErrors);
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _waitTimeoutErrors);
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _readTimeoutErrors);
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _readErrors);

		return _cgen_offset;
	}
	/// <summary>
	/// Five counters of 4 bytes each make 5 × 4 = 20 bytes, independent of the counter values.
	/// </summary>
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += 4;
		_cgen_result += 4;
		_cgen_result += 4;
		_cgen_result += 4;
		_cgen_result += 4;
		return _cgen_result;
	}

	/// <summary>
	/// Every counter prints as eight hex digits, with ", " between fields, so 255 write errors
	/// appear as "writeErrors: 0x000000ff".
	/// </summary>
	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "writeTimeoutErrors: ";
		_cgen_result = _cgen_result + "0x" + WriteTimeoutErrors.ToString("x8");
		_cgen_result += ", ";
		_cgen_result += "writeErrors: ";
		_cgen_result = _cgen_result + "0x" + WriteErrors.ToString("x8");
		_cgen_result += ", ";
		_cgen_result += "waitTimeoutErrors: ";
		_cgen_result = _cgen_result + "0x" + WaitTimeoutErrors.ToString("x8");
		_cgen_result += ", ";
		_cgen_result += "readTimeoutErrors: ";
		_cgen_result = _cgen_result + "0x" + ReadTimeoutErrors.ToString("x8");
		_cgen_result += ", ";
		_cgen_result += "readErrors: ";
		_cgen_result = _cgen_result + "0x" + ReadErrors.ToString("x8");
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
