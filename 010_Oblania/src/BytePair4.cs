/// <summary>
/// Two-byte record holding one byte for each field, in declaration order.
/// </summary>
public class BytePair4 {

	private byte first;
	private byte second;

	public byte First {
		get {
			return first;
		}
		set {
			first = value;
		}
	}

	public byte Second {
		get {
			return second;
		}
		set {
			second = value;
		}
	}

	/// <summary>
	/// Both bytes start at zero until ReadFrom or the setters fill them.
	/// </summary>
	public BytePair4() {
	}

	public BytePair4(byte first, byte second) {
		this.first = first;
		this.second = second;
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
		// First is always written before Second; ReadFrom relies on this order.
		offset = BigEndianCodec.WriteByte(buffer, offset, First);
		offset = BigEndianCodec.WriteByte(buffer, offset, Second);
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static BytePair4 FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static BytePair4 FromByteArray(byte[] buffer, int offset) {
		BytePair4 result = new BytePair4();
		result.ReadFrom(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadByte(buffer, offset, out first);
		offset = BigEndianCodec.ReadByte(buffer, offset, out second);
		return offset;
	}

	/// <summary>
	/// Always 2, one byte per field.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += 1;
		size += 1;
		return size;
	}

	/// <summary>
	/// Both bytes are formatted the same way; the field labels come from the lookup table.
	/// </summary>
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(23318);
		text += StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(23320);
		text += StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(24020);
		return text;
	}

} // BytePair4
