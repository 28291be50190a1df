/// <summary>
/// Carries one uint counter encoded as 4 bytes through BigEndianCodec, with serialize and
/// deserialize advancing the offset by that amount and ToBytes and FromBytes working at offset 0.
/// Counter and parameter read and write the same field, so a change made through either is seen
/// through the other.
/// </summary>
public class CounterMessage : IRecordSerializer {
	private uint _cgen_counter;

	public uint Counter {
		get {
			return _cgen_counter;
		}
		set {
			_cgen_counter = value;
		}
	}

	public CounterMessage() {
	}

	public CounterMessage(uint counter) {
		_cgen_counter = counter;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Counter);
		return _cgen_offset;
	}

	public static CounterMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static CounterMessage FromBytesAt(byte[] dat, int tip) {
		CounterMessage _cgen_val = new CounterMessage();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _cgen_counter);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		// The fixed 4 must equal how far WriteUInt32 advances, because ToBytes sizes its buffer
		// from this; a counter of 1 still takes all 4 bytes.
		retval += 4;
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(17346);
		str += StringLookup.GetString(23326)+Counter.ToString(StringLookup.GetString(23549));
		str += StringLookup.GetString(24020);

		return str;
	}

	// The counter (an alias of Counter).
	public uint parameter {
		get {
			return _cgen_counter;
		}
		set {
			_cgen_counter = value;
		}
	}
}
