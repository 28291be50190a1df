/// <summary>
/// A 32-bit maximum value carried as a four-byte payload.
/// </summary>
public class Limit : IGroupCodec {

	private uint maximum;

	public uint Maximum {
		get { return maximum; }
		set { maximum = value; }
	}

	public Limit() {
	}

	public Limit(uint value) {
		maximum = value;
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
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, Maximum);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static Limit FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static Limit FromBytesAt(byte[] buffer, int offset) {
		Limit result = new Limit();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		// Reads into the field directly, since out arguments cannot target properties.
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out maximum);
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
		text += "limit: ";
		// Printed as eight hex digits, for example 255 shows as 0x000000ff.
		text += "0x" + Maximum.ToString("x8");
		text += "}\n";
		return text;
	}

}
