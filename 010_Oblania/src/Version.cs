using System;

/// <summary>
/// A 16-bit version number carried as a two-byte payload.
/// </summary>
public class Version : IGroupCodec {

	private ushort number;

	public ushort Number {
		get { return number; }
		set { number = value; }
	}

	public Version() {
	}

	public Version(ushort value) {
		number = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Writes exactly two bytes, matching the constant length reported by SerialLength.
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Number);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static Version FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static Version FromBytesAt(byte[] buffer, int offset) {
		Version result = new Version();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		// Reads straight into the backing field, because an out argument cannot target a property.
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out number);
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
		text += "version: ";
		// Printed as four hex digits, for example 258 shows as 0x0102.
		text += "0x" + Number.ToString("x4");
		text += "}\n";
		return text;
	}

}
