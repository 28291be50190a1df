using System.Text;

/// <summary>
/// A single raw byte; its encoded size is always 1.
/// </summary>
public class ByteValue9 : IMatrixSerializer {
	private byte value;

	// g: used to access the private property
	public byte Value {
		get { return this.value; }
		set { this.value = value; }
	}

	// Default empty constructor
	public ByteValue9() {
	}

	// Constructor that includes all fields
	public ByteValue9(byte value) {
		this.value = value;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteByte(buffer, offset, this.Value);
		return offset;
	}
	public static ByteValue9 FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static ByteValue9 FromBytesAt(byte[] data, int offset) {
		ByteValue9 result = new ByteValue9();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		// Returns offset + 1 when the read succeeds, so callers can chain further reads.
		offset = BigEndianCodec.ReadByte(buffer, offset, out this.value);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size++;
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(22349);
		// The byte is formatted with the same format string that TripleByte uses for its bytes.
		text += StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(24020);
		return text;
	}
}
