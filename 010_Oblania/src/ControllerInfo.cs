/// <summary>
/// Wraps one ControllerReport as a message payload; every byte of the layout is delegated to
/// ControllerReport.
/// </summary>
public class ControllerInfo : IGroupCodec {

	private ControllerReport descriptor;

	public ControllerReport Descriptor {
		get { return descriptor; }
		set { descriptor = value; }
	}

	public ControllerInfo() {
		descriptor = new ControllerReport();
	}

	public ControllerInfo(ControllerReport value) {
		descriptor = value;
	}

	// The logical index of the controller described (008's keypad proxies in a hub's data model are found by it).
	public ushort LogicalAddress {
		get { return Descriptor.LogicalId; }
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		// SerialLength sizes the buffer, so it has to report exactly what Serialize will write.
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// The returned offset points past the report, so callers can chain further fields.
		offset = Descriptor.Write(buffer, offset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static ControllerInfo FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static ControllerInfo FromBytesAt(byte[] buffer, int offset) {
		// Descriptor is created by the default constructor, so Deserialize has a target to read
		// into.
		ControllerInfo result = new ControllerInfo();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = Descriptor.Read(buffer, offset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += Descriptor.GetSize();
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "controller_info: ";
		text += Descriptor.ToString();
		text += "}\n";
		return text;
	}

}
