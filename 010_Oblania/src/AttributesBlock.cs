using System.Text;

/// <summary>
/// Wraps one WordArrayPair with no framing of its own; its length and layout come entirely from
/// that type.
/// </summary>
public class AttributesBlock : IMatrixSerializer {
	private WordArrayPair attributes;

	// g: used to access the private property
	public WordArrayPair Attributes {
		get { return this.attributes; }
		set { this.attributes = value; }
	}

	// Default empty constructor
	public AttributesBlock() {
		// Allocated by default so that ReadMatrix can deserialize into it directly.
		this.attributes = new WordArrayPair();
	}

	// Constructor that includes all fields
	public AttributesBlock(WordArrayPair attributes) {
		// Stores the given pair by reference; a null value makes all the encoding calls fail.
		this.attributes = attributes;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = this.Attributes.WriteTo(buffer, offset);
		return offset;
	}
	public static AttributesBlock FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static AttributesBlock FromBytesAt(byte[] data, int offset) {
		AttributesBlock result = new AttributesBlock();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = this.Attributes.ReadFrom(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size += this.Attributes.GetSize();
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		// Uses the same label string as MetadataBlock, so the two dumps differ only in their
		// nested content.
		text += StringLookup.GetString(22051);
		text += this.Attributes.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
