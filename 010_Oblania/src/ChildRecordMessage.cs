/*
 * Wraps a single SignedMessage whose WriteTo, ReadFrom and GetSize supply this message's whole
 * wire form, size and parsing. ToBytes allocates GetSize bytes and writes them from offset 0.
 */
using System;

public class ChildRecordMessage : IRecordSerializer {
	private SignedMessage record;

	public SignedMessage Record {
		get {
			return record;
		}
		set {
			record = value;
		}
	}

	public ChildRecordMessage() {
		// The parameterless constructor creates an empty SignedMessage so FromBytesAt has an
		// object for deserialize to read into; passing null to the other constructor makes every
		// serialization call throw NullReferenceException.
		record = new SignedMessage();
	}

	public ChildRecordMessage(SignedMessage record) {
		this.record = record;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Record.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static ChildRecordMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static ChildRecordMessage FromBytesAt(byte[] dat, int tip) {
		ChildRecordMessage _cgen_val = new ChildRecordMessage();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Record.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += Record.GetSize();
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(17312);
		str += ((System.Object)Record).ToString();
		str += StringLookup.GetString(24020);

		return str;
	}

}
