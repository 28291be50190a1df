/*
 * Packs three independent bytes into a fixed three-byte array and reads them back, always in the
 * order First, Second, Third. ToBytes sizes the array with MatrixLength and then fills it through
 * WriteMatrix. FromBytesAt builds a fresh instance and lets ReadMatrix overwrite its fields.
 */
using System.Linq;
using System.Text;

public class TripleByte : IMatrixSerializer {
	private byte first;
	private byte second;
	private byte third;

	// g: used to access the private property
	public byte First {
		get { return this.first; }
		set { this.first = value; }
	}

	// g: used to access the private property
	public byte Second {
		get { return this.second; }
		set { this.second = value; }
	}

	// g: used to access the private property
	public byte Third {
		get { return this.third; }
		set { this.third = value; }
	}

	// Default empty constructor
	public TripleByte() {
	}

	// Constructor that includes all fields
	public TripleByte(byte first, byte second, byte third) {
		this.first = first;
		this.second = second;
		this.third = third;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	/// <summary>
	/// MatrixLength counts one byte per field, so with offset 5 the bytes go to 5, 6 and 7 and the
	/// returned offset is 8. The buffer needs three free bytes from offset.
	/// </summary>
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteByte(buffer, offset, this.First);
		offset = BigEndianCodec.WriteByte(buffer, offset, this.Second);
		offset = BigEndianCodec.WriteByte(buffer, offset, this.Third);
		return offset;
	}
	public static TripleByte FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	/// <summary>
	/// Only the instance comes back; the end offset from ReadMatrix is dropped.
	/// </summary>
	public static TripleByte FromBytesAt(byte[] data, int offset) {
		TripleByte result = new TripleByte();
		result.ReadMatrix(data, offset);
		return result;
	}
	/// <summary>
	/// Must read in the same order WriteMatrix writes, or the three bytes come back swapped with no
	/// error.
	/// </summary>
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadByte(buffer, offset, out this.first);
		offset = BigEndianCodec.ReadByte(buffer, offset, out this.second);
		offset = BigEndianCodec.ReadByte(buffer, offset, out this.third);
		return offset;
	}
	/// <summary>
	/// Always 3, whatever the field values, with one increment per byte written.
	/// </summary>
	public int MatrixLength() {
		int size = 0;
		size++;
		size++;
		size++;
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		// Labels each byte with its own looked-up fragment and formats all three with the byte
		// format string that ByteValue9 also uses.
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(91577);
		text += StringLookup.GetString(23326) + this.First.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(91554);
		text += StringLookup.GetString(23326) + this.Second.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(91567);
		text += StringLookup.GetString(23326) + this.Third.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(24020);
		return text;
	}
}
