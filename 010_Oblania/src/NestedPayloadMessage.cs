/*
 * Wraps one BytePair4 and passes writing, reading and sizing to its WriteTo, ReadFrom and
 * GetSerializedSize, so the message's bytes are that object's encoding alone.
 */
using System;

public class NestedPayloadMessage : IRecordSerializer {
	private BytePair4 pair;

	public BytePair4 Pair {
		get {
			return pair;
		}
		set {
			pair = value;
		}
	}

	public NestedPayloadMessage() {
		// The parameterless constructor supplies an empty BytePair4 for FromBytesAt to read into;
		// constructing with null makes serialize, deserialize and serialLength throw
		// NullReferenceException.
		pair = new BytePair4();
	}

	public NestedPayloadMessage(BytePair4 pair) {
		this.pair = pair;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Pair.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static NestedPayloadMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static NestedPayloadMessage FromBytesAt(byte[] dat, int tip) {
		NestedPayloadMessage _cgen_val = new NestedPayloadMessage();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Pair.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += Pair.GetSerializedSize();
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(17323);
		// The cast to object only routes the call to the pair's own ToString, whose text sits
		// between the lookup prefix and suffix.
		str += ((System.Object)Pair).ToString();
		str += StringLookup.GetString(24020);

		return str;
	}

}
