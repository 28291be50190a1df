/// <summary>
/// Reads and writes a table record: three 16-bit fields (version, entryCount, flags) followed by up
/// to MaxEntries ContentEntry records, each written, read and measured by the entry itself. Every
/// loop is bounded by both entryCount and MaxEntries, so a count above 16 still handles only 16
/// entries while the count field keeps its value. The default constructor pre-fills all 16 slots
/// because deserialize reads into existing entries and does not create them. The properties at the
/// end give the same three fields and the array a second set of names.
/// </summary>
public class ContentTable : IRecordSerializer {
	/// <summary>
	/// Cap on the entries processed, whatever entryCount holds.
	/// </summary>
	public const uint MaxEntries = 16u;

	ushort version;
	ushort entryCount;
	ushort flags;
	ContentEntry[] entries;

	public ushort Version {
		get { return version; }
		set { version = value; }
	}
	public ushort EntryCount {
		get { return entryCount; }
		set { entryCount = value; }
	}
	public ushort Flags {
		get { return flags; }
		set { flags = value; }
	}
	public ContentEntry[] Entries {
		get { return entries; }
		set { entries = value; }
	}

	public ContentTable() {
		entries = new ContentEntry[MaxEntries];
		for (int i = 0; i < entries.Length; i++) {
			entries[i] = new ContentEntry();
		}
	}

	/// <summary>
	/// The given array is stored as it is. serialize and serialLength index it up to the smaller of
	/// entryCount and 16, so it needs at least that many non-null entries.
	/// </summary>
	public ContentTable(ushort _version, ushort _entryCount, ushort _flags, ContentEntry[] _entries) {
		version = _version;
		entryCount = _entryCount;
		flags = _flags;
		entries = _entries;
	}

	public byte[] ToBytes() {
		byte[] buffer = new byte[this.serialLength()];
		this.serialize(buffer, 0);
		return buffer;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, version);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, entryCount);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, flags);
		for (int i = 0; i < entryCount && i < MaxEntries; i++) {
			_cgen_offset = entries[i].serialize(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public static ContentTable FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src, 0);
	}

	public static ContentTable FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
		ContentTable _cgen_obj = new ContentTable();
		_cgen_obj.deserialize(_cgen_src, _cgen_offset);
		return _cgen_obj;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out version);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out entryCount);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out flags);
		// Each entry starts at the offset where the previous one stopped, since an entry's length
		// depends on its header and kind.
		for (int i = 0; i < entryCount && i < MaxEntries; i++) {
			_cgen_offset = entries[i].deserialize(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		int length = 0;

		length += 2; // uint16 version
		length += 2; // uint16 entryCount
		length += 2; // uint16 flags
		// With entryCount 3 the length is 6 plus the first three entries' lengths; with entryCount
		// 20 the loop stops after 16 entries.
		for (int i = 0; i < entryCount && i < MaxEntries; i++) {
			length += entries[i].serialLength();
		}

		return length;
	}

	public override string ToString() {
		string sOut = StringLookup.GetString(23614);

		sOut += StringLookup.GetString(20963);
		sOut += StringLookup.GetString(23326) + version.ToString(StringLookup.GetString(23325));
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(20946);
		sOut += StringLookup.GetString(23326) + entryCount.ToString(StringLookup.GetString(23325));
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(20935);
		sOut += StringLookup.GetString(23326) + flags.ToString(StringLookup.GetString(23325));
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(20938);
		string separator = StringLookup.GetString(23497);
		for (int i = 0; i < entryCount && i < MaxEntries; i++) {
			sOut += separator;
			sOut += entries[i].ToString();
			separator = StringLookup.GetString(23589);
		}
		sOut += StringLookup.GetString(23479);
		sOut += StringLookup.GetString(24020);

		return sOut;
	}

	// Aliases of a summary part's fields: its sequence
	// number and the parts in the sequence (the two 16-bit fields beside the count), and its entries.
	public ushort sequence { get { return version; } set { version = value; } }
	public ushort sequenceCount { get { return flags; } set { flags = value; } }
	/// <summary>
	/// linearCount is the same field as entryCount, and linears the same array as entries, so
	/// writing through either name changes the other.
	/// </summary>
	public ushort linearCount { get { return entryCount; } set { entryCount = value; } }
	public ContentEntry[] linears { get { return entries; } set { entries = value; } }
}
