/// <summary>
/// Wraps one ColorChannels brightness level as a message payload; the layout comes from
/// ColorChannels.
/// </summary>
public class Luminance : IGroupCodec {

	private ColorChannels level;

	public ColorChannels Level {
		get { return level; }
		set { level = value; }
	}

	public Luminance() {
		level = new ColorChannels();
	}

	public Luminance(ColorChannels value) {
		level = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		// The buffer is sized by SerialLength, so it must match what Serialize writes.
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Returns the offset after the channels so further records can follow in the same buffer.
		offset = Level.WriteTo(buffer, offset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static Luminance FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static Luminance FromBytesAt(byte[] buffer, int offset) {
		// Level is allocated by the default constructor, so Deserialize fills an existing object.
		Luminance result = new Luminance();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = Level.ReadFrom(buffer, offset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += Level.GetSize();
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "lumens: ";
		text += Level.ToString();
		text += "}\n";
		return text;
	}

}
