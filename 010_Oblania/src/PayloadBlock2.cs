using System.Text;

/// <summary>
/// Wraps one Record3 with no extra bytes; its size and layout are the payload's own.
/// </summary>
public class PayloadBlock2 : IMatrixSerializer {
	private Record3 payload;

	// g: used to access the private property
	public Record3 Payload {
		get { return this.payload; }
		set { this.payload = value; }
	}

	// Default empty constructor
	public PayloadBlock2() {
		// A default payload is created so that ReadMatrix has a target to fill.
		this.payload = new Record3();
	}

	// Constructor that includes all fields
	public PayloadBlock2(Record3 payload) {
		// Stores the payload by reference; a null value makes serialization and sizing fail.
		this.payload = payload;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = this.Payload.WriteTo(buffer, offset);
		return offset;
	}
	public static PayloadBlock2 FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static PayloadBlock2 FromBytesAt(byte[] data, int offset) {
		PayloadBlock2 result = new PayloadBlock2();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = this.Payload.ReadFrom(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size += this.Payload.GetSize();
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(92774);
		text += this.Payload.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
