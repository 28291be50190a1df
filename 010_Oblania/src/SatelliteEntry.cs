using System.Text;

/// <summary>
/// Wraps one SatelliteRecord with no extra bytes, so its encoded size equals the record's own size.
/// </summary>
public class SatelliteEntry : IMatrixSerializer {
	private SatelliteRecord record;

	// g: used to access the private property
	public SatelliteRecord Record {
		get { return this.record; }
		set { this.record = value; }
	}

	// Default empty constructor
	public SatelliteEntry() {
		// A default record is created so that ReadMatrix can fill it without a null check.
		this.record = new SatelliteRecord();
	}

	// Constructor that includes all fields
	public SatelliteEntry(SatelliteRecord record) {
		// Keeps the caller's record by reference; changes made through either reference affect
		// both.
		this.record = record;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = this.Record.WriteTo(buffer, offset);
		return offset;
	}
	public static SatelliteEntry FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static SatelliteEntry FromBytesAt(byte[] data, int offset) {
		SatelliteEntry result = new SatelliteEntry();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = this.Record.ReadFrom(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size += this.Record.GetSize();
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(91573);
		text += this.Record.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
