/// <summary>
/// Wraps a single TaggedPayload2 and adds nothing to its encoding. serialize, deserialize and
/// serialLength each pass straight through to the payload, so the envelope's bytes are exactly the
/// payload's bytes. ToString wraps the payload's text in an object with a "data" key.
/// </summary>
public class PayloadEnvelope : IRecordSerializer {
	TaggedPayload2 data;
	public TaggedPayload2 Payload {
		get { return data; }
		set { data = value; }
	}

	public PayloadEnvelope() {
		// Created here so deserialize can read into it with ReadFrom.
		data = new TaggedPayload2();
	}

	public PayloadEnvelope(TaggedPayload2 _data) {
		data = _data; 
	}

	public byte[] ToBytes() {
		byte[] buffer = new byte[this.serialLength()];
		this.serialize(buffer, 0);
		return buffer;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// TaggedPayload2 data
		_cgen_offset = data.SerializeTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}
	public static PayloadEnvelope FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src, 0);
	}

	public static PayloadEnvelope FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
		PayloadEnvelope _cgen_obj = new PayloadEnvelope();
		_cgen_obj.deserialize(_cgen_src, _cgen_offset);
		return _cgen_obj;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// TaggedPayload2 data
		_cgen_offset = data.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		int length = 0;

		// TaggedPayload2 data
		length += data.GetSerializedSize();

		return length;
	}
	
	public override string ToString() {
		string sOut = "";

		sOut += "{";
		// TaggedPayload2 data
		sOut += "\"data\":";
		sOut += data.ToString();
		sOut += "}";

		return sOut;
	}
}
