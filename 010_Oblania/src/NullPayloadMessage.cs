/// <summary>
/// Represents a message with no body: serialize and deserialize return the offset unchanged and
/// serialLength is 0, so ToBytes yields an empty array and FromBytesAt reads nothing from the
/// buffer. Number lives only in memory and is never written to or read from bytes.
/// </summary>
public class NullPayloadMessage : IRecordSerializer {
	private int _cgen_number;

	public int Number {
		get {
			return _cgen_number;
		}
		set {
			_cgen_number = value;
		}
	}

	public NullPayloadMessage() {
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		return _cgen_offset;
	}

	public static NullPayloadMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static NullPayloadMessage FromBytesAt(byte[] dat, int tip) {
		NullPayloadMessage _cgen_val = new NullPayloadMessage();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(24020);

		return str;
	}

}
