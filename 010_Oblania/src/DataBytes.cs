/// <summary>
/// Holds a fixed block of four raw bytes and encodes them in order, one PrimitiveCodec.WriteByte
/// call each, so the encoded length is always 4. deserialize writes into the existing Data array in
/// place rather than replacing it, so any code still holding that array sees its contents
/// overwritten.
/// </summary>
public class DataBytes : SerializableBase {
	/// <summary>
	/// Equals the literal 4 that the loops and serialLength use, and all of them must agree for a
	/// round trip to hold.
	/// </summary>
	public const uint DataLength = 4;

	// Fields
	private byte[] _data;

	// Accessors
	public byte[] Data { get { return _data; } set { _data = value; } }

	// Constructors
	public DataBytes() {
		// Initialize arrays
		_data = new byte[4];
	}
	/// <summary>
	/// The array is kept as given. Only its first four elements are encoded or printed, and an
	/// array shorter than four makes serialize, deserialize and ToString throw.
	/// </summary>
	public DataBytes(byte[] data) {
		_data = data;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		for (int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++) {
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Data[_cgen_i0]);
		}

		return _cgen_offset;
	}

	public static DataBytes FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static DataBytes FromBytes(byte[] bytes, int offset) {
		DataBytes _cgen_result = new DataBytes();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		for (int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++) {
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _data[_cgen_i0]);
		}

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += 4;
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "data: ";
		string _cgen_result_sep = "[";
		for (int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++) {
			_cgen_result += _cgen_result_sep;
			// Each byte prints as two lowercase hex digits, so a first byte of 10 with the rest
			// zero gives "{data: [0x0a, 0x00, 0x00, 0x00]}" followed by a newline.
			_cgen_result = _cgen_result + "0x" + Data[_cgen_i0].ToString("x2");
			_cgen_result_sep = ", ";
		}
		_cgen_result += "]";
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
