using System.Text;

/// <summary>
/// Wraps one UShortPair with no framing of its own; its size is whatever the pair reports.
/// </summary>
public class DescriptorBlock : IMatrixSerializer {
	private UShortPair descriptor;

	// g: used to access the private property
	public UShortPair Descriptor {
		get { return this.descriptor; }
		set { this.descriptor = value; }
	}

	// Default empty constructor
	public DescriptorBlock() {
		// A default pair is created so that ReadMatrix has a target to fill.
		this.descriptor = new UShortPair();
	}

	// Constructor that includes all fields
	public DescriptorBlock(UShortPair descriptor) {
		// Keeps the caller's pair by reference, without copying; a null value makes the later
		// calls fail.
		this.descriptor = descriptor;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = this.Descriptor.WriteTo(buffer, offset);
		return offset;
	}
	public static DescriptorBlock FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static DescriptorBlock FromBytesAt(byte[] data, int offset) {
		DescriptorBlock result = new DescriptorBlock();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = this.Descriptor.ReadFrom(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size += this.Descriptor.GetSize();
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(91560);
		text += this.Descriptor.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
