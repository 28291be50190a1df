/// <summary>
/// The component (lamp) addresses a device's CPU serves: a count byte, then that many
/// OutputAddress entries, at most MaxEntries.
/// </summary>
public class ComponentAddressTable : IRecordSerializer {
	public const uint MaxEntries = 32;
	private byte count;
	private OutputAddress[] entries;

	public byte Count { get { return count; } set { count = value; } }
	public OutputAddress[] Entries { get { return entries; } set { entries = value; } }

	public ComponentAddressTable() {
		// The slots are preallocated so that deserialize can fill them in place.
		entries = new OutputAddress[MaxEntries];
		for (int i = 0; i < entries.Length; i++) {
			entries[i] = new OutputAddress();
		}
	}

	public ComponentAddressTable(byte count, OutputAddress[] entries) {
		this.count = count;
		this.entries = entries;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
		for (int i = 0; i < Count && i < MaxEntries; i++) {
			_cgen_offset = Entries[i].serialize(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public static ComponentAddressTable FromBytes(byte[] bytes) {
		ComponentAddressTable result = new ComponentAddressTable();
		result.deserialize(bytes, 0);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
		for (int i = 0; i < Count && i < MaxEntries; i++) {
			_cgen_offset = Entries[i].deserialize(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		return 1 + (int)System.Math.Min(Count, MaxEntries) * 7;
	}

	public override string ToString() {
		string text = "{count: " + Count + ", entries: [";
		for (int i = 0; i < Count && i < MaxEntries; i++) {
			text += Entries[i].ToString();
		}
		return text + "]}\n";
	}
}
