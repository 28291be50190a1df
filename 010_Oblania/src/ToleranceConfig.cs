/// <summary>
/// Wraps one ThresholdOffset as a message payload; the wire layout is whatever ThresholdOffset
/// writes.
/// </summary>
public class ToleranceConfig : IGroupCodec {

	private ThresholdOffset setting;

	public ThresholdOffset Setting {
		get { return setting; }
		set { setting = value; }
	}

	public ToleranceConfig() {
		setting = new ThresholdOffset();
	}

	public ToleranceConfig(ThresholdOffset value) {
		setting = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		// The buffer is sized from SerialLength, which must match the bytes Serialize writes.
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Returns the offset after the setting so callers can append further data.
		offset = Setting.WriteTo(buffer, offset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static ToleranceConfig FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static ToleranceConfig FromBytesAt(byte[] buffer, int offset) {
		// Setting is allocated by the default constructor, so Deserialize fills an object that
		// already exists.
		ToleranceConfig result = new ToleranceConfig();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = Setting.ReadFrom(buffer, offset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += Setting.GetSize();
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "tolerance: ";
		text += Setting.ToString();
		text += "}\n";
		return text;
	}

}
