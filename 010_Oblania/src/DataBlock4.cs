/// <summary>
/// Wraps one LedDriveStatus as a message payload; the bytes on the wire are whatever LedDriveStatus
/// writes.
/// </summary>
public class DataBlock4 : IGroupCodec {

	private LedDriveStatus section;

	public LedDriveStatus Section {
		get { return section; }
		set { section = value; }
	}

	public DataBlock4() {
		section = new LedDriveStatus();
	}

	public DataBlock4(LedDriveStatus value) {
		section = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		// The buffer length comes from SerialLength, so the two must agree or packing overruns or
		// leaves slack.
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// The offset after this section is returned so callers can continue packing.
		offset = Section.WriteTo(buffer, offset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static DataBlock4 FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static DataBlock4 FromBytesAt(byte[] buffer, int offset) {
		// Section exists from the default constructor, so Deserialize fills it rather than
		// replacing it.
		DataBlock4 result = new DataBlock4();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = Section.ReadFrom(buffer, offset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += Section.GetSize();
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "data: ";
		text += Section.ToString();
		text += "}\n";
		return text;
	}

}
