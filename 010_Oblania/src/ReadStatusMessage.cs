/*
 * Pairs a VbSetpointTokenStatus with four raw data bytes, encoded as the status in EnumCodec's
 * form followed by the bytes in order. serialLength adds EnumCodec's size for the current status
 * to a fixed 4, and ToBytes allocates that many bytes. serialize writes the status before the
 * loop, and deserialize reads them back in the same order. deserialize fills the existing Data
 * array in place rather than replacing it.
 */
using System;


public class ReadStatusMessage : SerializableBase {
	/// <summary>
	/// Equals the literal 4 used by the byte loops and by serialLength, and all of them must agree.
	/// </summary>
	public const uint DataLength = 4;

	// Fields
	private EnumCodec.VbSetpointTokenStatus _readStatus;
	private byte[] _data;

	// Accessors
	public EnumCodec.VbSetpointTokenStatus ReadStatus { get { return _readStatus; } set { _readStatus = value; } }
	public byte[] Data { get { return _data; } set { _data = value; } }

	// Constructors
	public ReadStatusMessage() {
		// Initialize arrays
		_data = new byte[4];
	}
	/// <summary>
	/// data is stored as given and must have at least four elements. Only the first four are
	/// encoded or printed, and a shorter array makes serialize and ToString throw.
	/// </summary>
	public ReadStatusMessage(EnumCodec.VbSetpointTokenStatus readStatus, byte[] data) {
		_readStatus = readStatus;
		_data = data;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteVbSetpointTokenStatus(_cgen_dest, _cgen_offset, ReadStatus);
		for (int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++) {
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Data[_cgen_i0]);
		}

		return _cgen_offset;
	}

	public static ReadStatusMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static ReadStatusMessage FromBytes(byte[] bytes, int offset) {
		ReadStatusMessage _cgen_result = new ReadStatusMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadVbSetpointTokenStatus(_cgen_src, _cgen_offset, out _readStatus);
		// Each ReadByte returns the next offset, so the data bytes are read starting right after
		// however many bytes the status took.
		for (int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++) {
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _data[_cgen_i0]);
		}

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		_cgen_result += EnumCodec.SizeOfVbSetpointTokenStatus(ReadStatus);
		_cgen_result += 4;
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "read_status: ";
		_cgen_result += ((Object) ReadStatus).ToString();
		_cgen_result += ", ";
		_cgen_result += "data: ";
		string _cgen_result_sep = "[";
		for (int _cgen_i0 = 0; _cgen_i0 < 4; _cgen_i0++) {
			_cgen_result += _cgen_result_sep;
			_cgen_result = _cgen_result + "0x" + Data[_cgen_i0].ToString("x2");
			_cgen_result_sep = ", ";
		}
		_cgen_result += "]";
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
