public class FixedBlock8 {

	/// <summary>
	/// Fixed wire length of the block; the loops below use the literal 8, so a change here must be
	/// made there too.
	/// </summary>
	public const uint BlockLength = 8;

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
	/// A parameterless instance starts as 8 zero bytes, which is what FromByteArray fills in place.
	/// </summary>
	public FixedBlock8() {
		bytes = new byte[8];
	}

	/// <summary>
	/// The array is stored as given, not copied; WriteTo and ToString index 8 entries, so a shorter
	/// array throws IndexOutOfRangeException.
	/// </summary>
	public FixedBlock8(byte[] bytes) {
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
		for (int i = 0; i < 8; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Bytes[i]);
		}
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static FixedBlock8 FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static FixedBlock8 FromByteArray(byte[] buffer, int offset) {
		FixedBlock8 result = new FixedBlock8();
		result.ReadFrom(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		for (int i = 0; i < 8; i++) {
			// Reads straight into the existing array, so a Bytes array shorter than 8 entries
			// fails here.
			offset = BigEndianCodec.ReadByte(buffer, offset, out bytes[i]);
		}
		return offset;
	}

	/// <summary>
	/// Always 8, whatever the length of Bytes, because only the first 8 entries are ever written.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += 8;
		return size;
	}

	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(20845);
		string separator = StringLookup.GetString(23497);
		for (int i = 0; i < 8; i++) {
			text += separator;
			text += StringLookup.GetString(23326) + Bytes[i].ToString(StringLookup.GetString(23495));
			separator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(24020);
		return text;
	}


    // The same length as GetSerializedSize.
    public int GetSize() { return GetSerializedSize(); }
} // FixedBlock8
