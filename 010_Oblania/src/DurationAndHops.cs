/// <summary>
/// Packs a 32-bit duration in seconds followed by an 8-bit hop limit, five bytes in total.
/// </summary>
public class DurationAndHops : IGroupCodec {

	private uint durationSeconds;

	private byte maxHops;

	public uint DurationSeconds {
		get { return durationSeconds; }
		set { durationSeconds = value; }
	}

	public byte MaxHops {
		get { return maxHops; }
		set { maxHops = value; }
	}

	public DurationAndHops() {
	}

	public DurationAndHops(uint duration, byte hops) {
		durationSeconds = duration;
		maxHops = hops;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Field order is part of the wire format: duration first, then hops, and Deserialize reads
		// in the same order.
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, DurationSeconds);
		offset = PrimitiveCodec.WriteByte(buffer, offset, MaxHops);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static DurationAndHops FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static DurationAndHops FromBytesAt(byte[] buffer, int offset) {
		DurationAndHops result = new DurationAndHops();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		// Reads must follow the write order, otherwise the hop byte would land inside the
		// duration.
		offset = PrimitiveCodec.ReadUInt32(buffer, offset, out durationSeconds);
		offset = PrimitiveCodec.ReadByte(buffer, offset, out maxHops);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		// Example: four bytes for the duration plus one for the hops gives five.
		length += 4;
		length += 1;
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "max_duration_s: ";
		// Each field prints at its own width, eight and two hex digits.
		text += "0x" + DurationSeconds.ToString("x8");
		text += ", ";
		text += "max_hops: ";
		text += "0x" + MaxHops.ToString("x2");
		text += "}\n";
		return text;
	}

}
