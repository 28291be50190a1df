/// <summary>
/// Wraps one AcLimits table as a message payload; the wire layout is delegated entirely to
/// AcLimits.
/// </summary>
public class ThresholdLimits : IGroupCodec {

	private AcLimits table;

	public AcLimits Table {
		get { return table; }
		set { table = value; }
	}

	public ThresholdLimits() {
		table = new AcLimits();
	}

	public ThresholdLimits(AcLimits value) {
		table = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		// SerialLength decides the buffer size, so it must match the number of bytes Serialize
		// writes.
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// The returned offset lets callers append further records directly after this one.
		offset = Table.WriteTo(buffer, offset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static ThresholdLimits FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static ThresholdLimits FromBytesAt(byte[] buffer, int offset) {
		// Table is created by the default constructor, so Deserialize reads into an existing
		// object.
		ThresholdLimits result = new ThresholdLimits();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = Table.ReadFrom(buffer, offset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += Table.GetSize();
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "thresholds: ";
		text += Table.ToString();
		text += "}\n";
		return text;
	}

}
