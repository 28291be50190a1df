/// <summary>
/// A single flag byte carried as a one-byte payload.
/// </summary>
public class Enable : IGroupCodec {

	private byte flag;

	public byte Flag {
		get { return flag; }
		set { flag = value; }
	}

	public Enable() {
	}

	public Enable(byte value) {
		flag = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Writes exactly one byte, matching SerialLength.
		offset = PrimitiveCodec.WriteByte(buffer, offset, Flag);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static Enable FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static Enable FromBytesAt(byte[] buffer, int offset) {
		Enable result = new Enable();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		// Reads into the field, since an out argument cannot target a property.
		offset = PrimitiveCodec.ReadByte(buffer, offset, out flag);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		// Always one byte, whatever the flag value.
		length += 1;
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "enable: ";
		// Printed as two hex digits, for example 0 shows as 0x00.
		text += "0x" + Flag.ToString("x2");
		text += "}\n";
		return text;
	}

}
