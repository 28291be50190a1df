/// <summary>
/// A 16-bit count carried as a two-byte payload.
/// </summary>
public class Count : IGroupCodec {

	private ushort total;

	public ushort Total {
		get { return total; }
		set { total = value; }
	}

	public Count() {
	}

	public Count(ushort value) {
		total = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Writes exactly two bytes, matching the constant from SerialLength.
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Total);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static Count FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static Count FromBytesAt(byte[] buffer, int offset) {
		Count result = new Count();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		// Reads into the backing field because a property cannot be an out argument.
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out total);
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
		text += "count: ";
		// Printed as four hex digits, for example 10 shows as 0x000a.
		text += "0x" + Total.ToString("x4");
		text += "}\n";
		return text;
	}

}
