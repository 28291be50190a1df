/// <summary>
/// Wraps one LsnsClocks so it can travel as a message payload; its bytes are exactly what
/// LsnsClocks writes.
/// </summary>
public class Thresholds : IGroupCodec {

	private LsnsClocks values;

	public LsnsClocks Values {
		get { return values; }
		set { values = value; }
	}

	public Thresholds() {
		values = new LsnsClocks();
	}

	public Thresholds(LsnsClocks value) {
		values = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		// The buffer is sized from SerialLength, so SerialLength and Serialize must describe the
		// same bytes.
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Returns the offset after this record, so records can be chained in one buffer.
		offset = Values.WriteTo(buffer, offset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static Thresholds FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static Thresholds FromBytesAt(byte[] buffer, int offset) {
		// The default constructor creates Values, which Deserialize then fills in place.
		Thresholds result = new Thresholds();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = Values.ReadFrom(buffer, offset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += Values.GetSize();
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "thresholds: ";
		text += Values.ToString();
		text += "}\n";
		return text;
	}

}
