/// <summary>
/// Holds two bytes serialized in order, first then second, as a fixed two-byte record. serialize
/// and deserialize pass an offset through BigEndianCodec calls and return the position just past
/// the pair, so a caller can chain further fields after it. ToBytes and FromBytes wrap them at
/// offset 0, and ToString builds text from StringLookup pieces, formatting each byte with a
/// looked-up format string.
/// </summary>
public class BytePairMessage2 : IRecordSerializer {
	private byte _cgen_firstByte;
	private byte _cgen_secondByte;

	public byte FirstByte {
		get {
			return _cgen_firstByte;
		}
		set {
			_cgen_firstByte = value;
		}
	}

	public byte SecondByte {
		get {
			return _cgen_secondByte;
		}
		set {
			_cgen_secondByte = value;
		}
	}

	public BytePairMessage2() {
	}

	public BytePairMessage2(byte firstByte, byte secondByte) {
		_cgen_firstByte = firstByte;
		_cgen_secondByte = secondByte;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, FirstByte);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, SecondByte);
		return _cgen_offset;
	}

	public static BytePairMessage2 FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static BytePairMessage2 FromBytesAt(byte[] dat, int tip) {
		BytePairMessage2 _cgen_val = new BytePairMessage2();
		// The end offset from deserialize is dropped, so the caller learns nothing about bytes
		// consumed, and reading needs at least two bytes from tip onward.
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_firstByte);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_secondByte);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		// serialLength is always 2, one per byte, and does not depend on the field values.
		retval += 1;
		retval += 1;
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(17306);
		str += StringLookup.GetString(23326)+FirstByte.ToString(StringLookup.GetString(23495));
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(31856);
		str += StringLookup.GetString(23326)+SecondByte.ToString(StringLookup.GetString(23495));
		str += StringLookup.GetString(24020);

		return str;
	}

}
