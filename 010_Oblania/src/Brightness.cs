/// <summary>
/// A 16-bit brightness level carried as a two-byte payload.
/// </summary>
public class Brightness : IGroupCodec {

	private ushort level;

	public ushort Level {
		get { return level; }
		set { level = value; }
	}

	public Brightness() {
	}

	public Brightness(ushort value) {
		level = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Writes exactly two bytes, the same constant that SerialLength reports.
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Level);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static Brightness FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static Brightness FromBytesAt(byte[] buffer, int offset) {
		Brightness result = new Brightness();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		// Reads into the backing field because an out argument cannot be a property.
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out level);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		// Fixed at two bytes for the ushort, whatever its value.
		length += 2;
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "brightness: ";
		// Printed as four hex digits, for example 65535 shows as 0xffff.
		text += "0x" + Level.ToString("x4");
		text += "}\n";
		return text;
	}

}
