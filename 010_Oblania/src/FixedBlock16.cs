public class FixedBlock16 {

	/// <summary>
	/// Fixed wire length of the block; the loops below use the literal 16, so a change here must be
	/// made there too.
	/// </summary>
	public const uint BlockLength = 16;

	private byte[] bytes;

	public byte[] Bytes {
		get {
			return bytes;
		}
		set {
			bytes = value;
		}
	}

	/// <summary>
	/// A parameterless instance starts as 16 zero bytes, which is what FromByteArray fills in
	/// place.
	/// </summary>
	public FixedBlock16() {
		bytes = new byte[16];
	}

	/// <summary>
	/// The array is stored as given, not copied; WriteTo and ToString index 16 entries, so a
	/// shorter array throws IndexOutOfRangeException.
	/// </summary>
	public FixedBlock16(byte[] bytes) {
		this.bytes = bytes;
	}

	/// <summary>
	/// Serialize to a byte[].
	/// </summary>
	public byte[] ToByteArray() {
		byte[] buffer = new byte[GetSerializedSize()];
		WriteTo(buffer, 0);
		return buffer;
	}

	/// <summary>
	/// Serialize to buffer.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset) {
		for (int i = 0; i < 16; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Bytes[i]);
		}
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static FixedBlock16 FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static FixedBlock16 FromByteArray(byte[] buffer, int offset) {
		FixedBlock16 result = new FixedBlock16();
		result.ReadFrom(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		for (int i = 0; i < 16; i++) {
			// Reads straight into the existing array, so a Bytes array shorter than 16 entries
			// fails here.
			offset = BigEndianCodec.ReadByte(buffer, offset, out bytes[i]);
		}
		return offset;
	}

	/// <summary>
	/// Always 16, whatever the length of Bytes, because only the first 16 entries are ever written.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += 16;
		return size;
	}

	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(20845);
		string separator = StringLookup.GetString(23497);
		for (int i = 0; i < 16; i++) {
			text += separator;
			text += StringLookup.GetString(23326) + Bytes[i].ToString(StringLookup.GetString(23495));
			separator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(24020);
		return text;
	}

} // FixedBlock16
