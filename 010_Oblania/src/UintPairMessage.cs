/// <summary>
/// Holds two uint values serialized first then second, 4 bytes each through BigEndianCodec, making
/// a fixed 8-byte record whatever the values. serialize and deserialize chain the offset through
/// both fields and return the position after the second, while ToBytes and FromBytes use offset 0.
/// </summary>
public class UintPairMessage : IRecordSerializer {
	private uint _cgen_firstValue;
	private uint _cgen_secondValue;

	public uint FirstValue {
		get {
			return _cgen_firstValue;
		}
		set {
			_cgen_firstValue = value;
		}
	}

	public uint SecondValue {
		get {
			return _cgen_secondValue;
		}
		set {
			_cgen_secondValue = value;
		}
	}

	public UintPairMessage() {
	}

	public UintPairMessage(uint firstValue, uint secondValue) {
		_cgen_firstValue = firstValue;
		_cgen_secondValue = secondValue;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, FirstValue);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, SecondValue);
		return _cgen_offset;
	}

	public static UintPairMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static UintPairMessage FromBytesAt(byte[] dat, int tip) {
		UintPairMessage _cgen_val = new UintPairMessage();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _cgen_firstValue);
		// The second value is read at the offset returned by the first read, which is tip + 4 when
		// ReadUInt32 advances by the 4 bytes serialLength assumes.
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _cgen_secondValue);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += 4;
		// The total of 8 (4 + 4) must match how far serialize advances, because ToBytes relies on
		// it to size the array exactly.
		retval += 4;
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(17396);
		str += StringLookup.GetString(23326)+FirstValue.ToString(StringLookup.GetString(23549));
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(22143);
		str += StringLookup.GetString(23326)+SecondValue.ToString(StringLookup.GetString(23549));
		str += StringLookup.GetString(24020);

		return str;
	}

}
