/// <summary>
/// Wraps one OblaniaEUI64 and hands size, writing and reading to it, so the wire form is exactly
/// that value's own.
/// </summary>
public class Eui64Message : IRecordSerializer {
	private Oblania.Generated.OblaniaEUI64 _cgen_eui64;

	public Oblania.Generated.OblaniaEUI64 Eui64 {
		get {
			return _cgen_eui64;
		}
		set {
			_cgen_eui64 = value;
		}
	}

	public Eui64Message() {
		// A fresh OblaniaEUI64 is created so FromBytesAt can deserialize into it; a null passed to
		// the other constructor makes serialize, deserialize, serialLength and ToString throw
		// NullReferenceException.
		_cgen_eui64 = new Oblania.Generated.OblaniaEUI64();
	}

	public Eui64Message(Oblania.Generated.OblaniaEUI64 eui64) {
		_cgen_eui64 = eui64;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Eui64.serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static Eui64Message FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static Eui64Message FromBytesAt(byte[] dat, int tip) {
		Eui64Message _cgen_val = new Eui64Message();
		// The end offset from deserialize is discarded; callers who need the number of bytes
		// consumed get it from deserialize's return value instead.
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Eui64.deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += Eui64.serialLength();
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(18250);
		// The inner value's own ToString is placed between the StringLookup prefix and suffix
		// pieces.
		str += Eui64.ToString();
		str += StringLookup.GetString(24020);

		return str;
	}

}
