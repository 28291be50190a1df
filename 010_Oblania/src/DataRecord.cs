/// <summary>
/// Wraps one TripleValue so it can travel as a message payload; the wire layout is whatever
/// TripleValue writes.
/// </summary>
public class DataRecord : IGroupCodec {

	private TripleValue payload;

	public TripleValue Payload {
		get { return payload; }
		set { payload = value; }
	}

	public DataRecord() {
		payload = new TripleValue();
	}

	public DataRecord(TripleValue value) {
		payload = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		// The buffer is sized from SerialLength, so SerialLength must stay in step with what
		// Serialize writes.
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// The returned offset points just past this record, so callers can pack several records
		// back to back.
		offset = Payload.Write(buffer, offset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static DataRecord FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static DataRecord FromBytesAt(byte[] buffer, int offset) {
		// The default constructor allocates the payload first, so Deserialize has an object to
		// fill.
		DataRecord result = new DataRecord();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = Payload.Read(buffer, offset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += Payload.GetSize();
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "data: ";
		text += Payload.ToString();
		text += "}\n";
		return text;
	}

}
