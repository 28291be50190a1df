using System.Text;

/// <summary>
/// Wire form is the hardware type followed directly by the nested header, with no length prefix
/// between them.
/// </summary>
public class HardwareEntry : IMatrixSerializer {
	private EnumCodec.HardwareType hardware;
	private PacketHeader2 body;

	// g: used to access the private property
	public EnumCodec.HardwareType Hardware {
		get { return this.hardware; }
		set { this.hardware = value; }
	}

	// g: used to access the private property
	public PacketHeader2 Body {
		get { return this.body; }
		set { this.body = value; }
	}

	// Default empty constructor
	public HardwareEntry() {
		// The body is created up front so that ReadMatrix on a default instance has an object to
		// fill.
		this.body = new PacketHeader2();
	}

	// Constructor that includes all fields
	public HardwareEntry(EnumCodec.HardwareType hardware, PacketHeader2 body) {
		this.hardware = hardware;
		// The body is kept by reference, not copied; a null body makes every write, read and size
		// call fail.
		this.body = body;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = EnumCodec.WriteHardwareType(buffer, offset, this.Hardware);
		// The nested header continues from the offset the hardware type left, so order matters.
		offset = this.Body.WriteTo(buffer, offset);
		return offset;
	}
	public static HardwareEntry FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static HardwareEntry FromBytesAt(byte[] data, int offset) {
		HardwareEntry result = new HardwareEntry();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = EnumCodec.ReadHardwareType(buffer, offset, out this.hardware);
		offset = this.Body.ReadFrom(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size += EnumCodec.GetHardwareTypeSize(this.Hardware);
		// The total is the two parts summed; any change to either encoder has to stay in step with
		// this.
		size += this.Body.GetSerializedSize();
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(96195);
		text += this.Hardware.ToString();   // enum
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(23471);
		text += this.Body.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
