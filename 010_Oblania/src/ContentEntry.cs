/// <summary>
/// Reads and writes an entry in a fixed order: a TaggedPayload2 header, a ContentType kind through
/// EnumCodec, then a 32-bit size. Each step continues from the offset returned by the step before.
/// serialLength adds the header's size, the kind's size and 4, and ToBytes uses that sum to size
/// its buffer. ContentTable holds these entries and calls serialize, deserialize and serialLength
/// on each in turn.
/// </summary>
public class ContentEntry : IRecordSerializer {
	TaggedPayload2 header;
	EnumCodec.ContentType kind;
	uint size;

	public TaggedPayload2 Header {
		get { return header; }
		set { header = value; }
	}
	public EnumCodec.ContentType Kind {
		get { return kind; }
		set { kind = value; }
	}
	public uint Size {
		get { return size; }
		set { size = value; }
	}

	public ContentEntry() {
		// Created up front so deserialize can read the header in place with ReadFrom.
		header = new TaggedPayload2();
	}

	public ContentEntry(TaggedPayload2 _header, EnumCodec.ContentType _kind, uint _size) {
		header = _header;
		kind = _kind;
		size = _size;
	}

	public byte[] ToBytes() {
		byte[] buffer = new byte[this.serialLength()];
		this.serialize(buffer, 0);
		return buffer;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = header.SerializeTo(_cgen_dest, _cgen_offset);
		_cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, kind);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, size);
		return _cgen_offset;
	}

	public static ContentEntry FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src, 0);
	}

	public static ContentEntry FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
		ContentEntry _cgen_obj = new ContentEntry();
		_cgen_obj.deserialize(_cgen_src, _cgen_offset);
		return _cgen_obj;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = header.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out kind);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out size);
		return _cgen_offset;
	}

	public int serialLength() {
		int length = 0;

		length += header.GetSerializedSize();
		length += EnumCodec.ContentTypeSize(kind);
		length += 4; // uint32 size

		return length;
	}

	public override string ToString() {
		// The text is built from strings fetched by id from StringLookup, around the header's and
		// kind's own text, and the size is formatted with another looked-up format string.
		string sOut = StringLookup.GetString(23614);

		sOut += StringLookup.GetString(21903);
		sOut += header.ToString();
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(22132);
		sOut += kind.ToString();
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(20976);
		sOut += StringLookup.GetString(23326) + size.ToString(StringLookup.GetString(23549));
		sOut += StringLookup.GetString(24020);

		return sOut;
	}
}
