/// <summary>
/// A 16-bit tolerance amount carried as a two-byte payload.
/// </summary>
public class ToleranceValue : IGroupCodec {

	private ushort amount;

	public ushort Amount {
		get { return amount; }
		set { amount = value; }
	}

	public ToleranceValue() {
	}

	public ToleranceValue(ushort value) {
		amount = value;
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
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Amount);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static ToleranceValue FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static ToleranceValue FromBytesAt(byte[] buffer, int offset) {
		ToleranceValue result = new ToleranceValue();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		// Reads into the backing field because a property cannot be passed as an out argument.
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out amount);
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
		text += "tolerance: ";
		// Printed as four hex digits, for example 16 shows as 0x0010.
		text += "0x" + Amount.ToString("x4");
		text += "}\n";
		return text;
	}

}
