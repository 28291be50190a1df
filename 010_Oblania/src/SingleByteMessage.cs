/// <summary>
/// Holds one byte that is written and read through BigEndianCodec at the given offset, so serialize
/// and deserialize each move the offset by 1. ToBytes and FromBytes work at offset 0, and ToString
/// formats the byte with a looked-up format string.
/// </summary>
public class SingleByteMessage : IRecordSerializer {
	private byte _cgen_value;

	public byte Value {
		get {
			return _cgen_value;
		}
		set {
			_cgen_value = value;
		}
	}

	public SingleByteMessage() {
	}

	public SingleByteMessage(byte value) {
		_cgen_value = value;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Value);
		return _cgen_offset;
	}

	public static SingleByteMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static SingleByteMessage FromBytesAt(byte[] dat, int tip) {
		SingleByteMessage _cgen_val = new SingleByteMessage();
		// FromBytesAt needs at least one byte at tip and drops the end offset, so chained parsing
		// calls deserialize directly to learn where the next field starts.
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_value);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += 1;
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(17338);
		str += StringLookup.GetString(23326)+Value.ToString(StringLookup.GetString(23495));
		str += StringLookup.GetString(24020);

		return str;
	}

}
