/// <summary>
/// One-byte record serialized through the ITableSerializer methods instead of WriteTo and ReadFrom.
/// </summary>
public class TaggedByte : ITableSerializer {

	private byte tag;

	public byte Tag {
		get {
			return tag;
		}
		set {
			tag = value;
		}
	}

	public TaggedByte() {
	}

	public TaggedByte(byte tag) {
		this.tag = tag;
	}

	/// <summary>
	/// Serialize to a byte[].
	/// </summary>
	public byte[] ToByteArray() {
		// The buffer is sized by TableLength, which is always 1 here.
		byte[] buffer = new byte[TableLength()];
		WriteTable(buffer, 0);
		return buffer;
	}

	/// <summary>
	/// Serialize to buffer.
	/// </summary>
	public int WriteTable(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteByte(buffer, offset, Tag);
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static TaggedByte FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static TaggedByte FromByteArray(byte[] buffer, int offset) {
		TaggedByte result = new TaggedByte();
		result.ReadTable(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadTable(byte[] buffer, int offset) {
		// Consumes exactly one byte and returns offset + 1.
		offset = BigEndianCodec.ReadByte(buffer, offset, out tag);
		return offset;
	}

	/// <summary>
	/// Always 1 byte; the tag carries no length prefix.
	/// </summary>
	public int TableLength() {
		int size = 0;
		size += 1;
		return size;
	}

	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(20340);
		text += StringLookup.GetString(23326) + Tag.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(24020);
		return text;
	}

} // TaggedByte
