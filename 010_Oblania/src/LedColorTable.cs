/// <summary>
/// Holds a count byte and a fixed array of LedColorEntry records, of which only the first
/// EntryCount, capped at MaxEntries, are written, read, sized or printed. The default constructor
/// fills the array with empty entries because ReadPacket decodes into the existing objects rather
/// than creating new ones. The count byte is always present, so an empty table is one byte long.
/// </summary>
public class LedColorTable : IPacketSerializer {
	/// <summary>
	/// Bounds every loop below; with the value 1, at most one entry is ever encoded, read or
	/// printed.
	/// </summary>
	public const uint MaxEntries = 1;
	private byte _entryCount;
	private LedColorEntry[] _entries;

#region properties
	public byte EntryCount {
		get {
			return _entryCount;
		}
		set {
			_entryCount = value;
		}
	}

	public LedColorEntry[] Entries {
		get {
			return _entries;
		}
		set {
			_entries = value;
		}
	}
#endregion properties

	public LedColorTable() {
		_entries = new LedColorEntry[MaxEntries];
		for (int _cgen_idx1=0; _cgen_idx1<_entries.Length; _cgen_idx1++) {
			_entries[_cgen_idx1] = new LedColorEntry();
		}
	}

	/// <summary>
	/// Takes the caller's array as is; it needs at least min(entryCount, MaxEntries) non-null
	/// entries for the write, read and length loops.
	/// </summary>
	public LedColorTable(byte entryCount, LedColorEntry[] entries) {
		_entryCount = entryCount;
		_entries = entries;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	/// <summary>
	/// Example: EntryCount 3 writes the byte 3 and then only entries[0], since the loop also stops
	/// at MaxEntries.
	/// </summary>
	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		// serialize _entryCount
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, _entryCount);
		// serialize _entries
		for (int _cgen_idx1=0; (_cgen_idx1<this.EntryCount) && (_cgen_idx1<MaxEntries); _cgen_idx1++) {
			_cgen_offset = _entries[_cgen_idx1].WritePacket(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	// deserialize static helper method
	public static LedColorTable FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static LedColorTable FromBytesAt(byte[] data, int offset) {
		LedColorTable cgen_rec = new LedColorTable();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		// deserialize _entryCount
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _entryCount);
		// deserialize _entries
		for (int _cgen_idx1=0;(_cgen_idx1<this.EntryCount) && (_cgen_idx1<MaxEntries); _cgen_idx1++) {
			_cgen_offset = _entries[_cgen_idx1].ReadPacket(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Example: EntryCount 0 gives 1; EntryCount 1 gives 1 + 2 + the mask size of entries[0].
	/// </summary>
	public int PacketLength() {
		int _cgen_length = 0;
		// _entryCount
		_cgen_length += 1;
		// _entries
		for (int _cgen_idx1=0; (_cgen_idx1<this.EntryCount) && (_cgen_idx1<MaxEntries); _cgen_idx1++) {
			_cgen_length += _entries[_cgen_idx1].PacketLength();
		}
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_list_name;
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(23424);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		_cgen_s += this.EntryCount.ToString(StringLookup.GetString(23495));
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(21622);
		// The first entry gets this opening text, and later ones get the separator assigned at the
		// end of each pass.
		_cgen_list_name = StringLookup.GetString(23497);
		for (int _cgen_idx2=0; (_cgen_idx2<this.EntryCount) && (_cgen_idx2<MaxEntries); _cgen_idx2++) {
			_cgen_s += _cgen_list_name;
			_cgen_s += _entries[_cgen_idx2].ToString();
			_cgen_list_name = StringLookup.GetString(23589);
		}
		_cgen_s += StringLookup.GetString(23479);
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
