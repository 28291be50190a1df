using System.Text;

/// <summary>
/// Wraps one UShortBlock with no extra bytes; its size is whatever that block reports.
/// </summary>
public class MetadataBlock : IMatrixSerializer {
	private UShortBlock metadata;

	// g: used to access the private property
	public UShortBlock Metadata {
		get { return this.metadata; }
		set { this.metadata = value; }
	}

	// Default empty constructor
	public MetadataBlock() {
		// The block is allocated by default so that ReadMatrix has an instance to fill.
		this.metadata = new UShortBlock();
	}

	// Constructor that includes all fields
	public MetadataBlock(UShortBlock metadata) {
		// Keeps the block by reference; a null argument makes every later call fail.
		this.metadata = metadata;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = this.Metadata.WriteTo(buffer, offset);
		return offset;
	}
	public static MetadataBlock FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static MetadataBlock FromBytesAt(byte[] data, int offset) {
		MetadataBlock result = new MetadataBlock();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = this.Metadata.ReadFrom(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size += this.Metadata.GetSize();
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(22051);
		text += this.Metadata.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
