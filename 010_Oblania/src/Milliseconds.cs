/// <summary>
/// A 32-bit millisecond count carried as a four-byte payload.
/// </summary>
public class Milliseconds : IGroupCodec {

	private uint milliseconds;

	public uint Value {
		get { return milliseconds; }
		set { milliseconds = value; }
	}

	public Milliseconds() {
	}

	public Milliseconds(uint value) {
		milliseconds = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Writes exactly four bytes, matching SerialLength.
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, Value);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static Milliseconds FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static Milliseconds FromBytesAt(byte[] buffer, int offset) {
		Milliseconds result = new Milliseconds();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		// Reads into the backing field because an out argument cannot be a property.
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out milliseconds);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		// Always four bytes for the uint, whatever its value.
		length += 4;
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "milliseconds: ";
		// Printed as eight hex digits, for example 1000 ms shows as 0x000003e8.
		text += "0x" + Value.ToString("x8");
		text += "}\n";
		return text;
	}

}
