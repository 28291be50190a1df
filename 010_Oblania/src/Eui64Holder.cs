using System.Text;

/// <summary>
/// Wraps one EUI-64 value; all encoding, decoding and sizing is delegated to that type.
/// </summary>
public class Eui64Holder : IMatrixSerializer {
	private Oblania.Generated.OblaniaEUI64 eui64;

	// g: used to access the private property
	public Oblania.Generated.OblaniaEUI64 Eui64 {
		get { return this.eui64; }
		set { this.eui64 = value; }
	}

	// Default empty constructor
	public Eui64Holder() {
		// Allocated by default so that deserialize has a target instance.
		this.eui64 = new Oblania.Generated.OblaniaEUI64();
	}

	// Constructor that includes all fields
	public Eui64Holder(Oblania.Generated.OblaniaEUI64 eui64) {
		// Stores the given instance itself; a null argument makes later calls fail.
		this.eui64 = eui64;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = this.Eui64.serialize(buffer, offset);
		return offset;
	}
	public static Eui64Holder FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static Eui64Holder FromBytesAt(byte[] data, int offset) {
		Eui64Holder result = new Eui64Holder();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		// Reads into the existing instance in place rather than replacing it.
		offset = this.Eui64.deserialize(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size += this.Eui64.serialLength();
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(18250);
		text += this.Eui64.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
