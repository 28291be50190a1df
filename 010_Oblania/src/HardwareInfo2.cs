using System.Text;

/// <summary>
/// Wire form is a single hardware-type field whose width is decided by EnumCodec.
/// </summary>
public class HardwareInfo2 : IMatrixSerializer {
	private EnumCodec.HardwareType hardware;

	// g: used to access the private property
	public EnumCodec.HardwareType Hardware {
		get { return this.hardware; }
		set { this.hardware = value; }
	}

	// Default empty constructor
	public HardwareInfo2() {
	}

	// Constructor that includes all fields
	public HardwareInfo2(EnumCodec.HardwareType hardware) {
		this.hardware = hardware;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = EnumCodec.WriteHardwareType(buffer, offset, this.Hardware);
		return offset;
	}
	public static HardwareInfo2 FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static HardwareInfo2 FromBytesAt(byte[] data, int offset) {
		HardwareInfo2 result = new HardwareInfo2();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		// Returns the offset just past the field, so callers can chain further reads.
		offset = EnumCodec.ReadHardwareType(buffer, offset, out this.hardware);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		// Size depends on the current Hardware value, so call this after setting it.
		size += EnumCodec.GetHardwareTypeSize(this.Hardware);
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(96195);
		text += this.Hardware.ToString();   // enum
		text += StringLookup.GetString(24020);
		return text;
	}
}
