/*
 * Serializes a flags byte, an entry count byte and up to 16 ushort entries, each entry taking two
 * bytes through BigEndianCodec. The count governs the loops in serialize, deserialize and ToString
 * and the size in serialLength, each capped at 16, so the four stay consistent for any count
 * value. FromBytesAt parses into the 16-element array from the parameterless constructor.
 */
using System;

public class FlaggedEntryTable : IRecordSerializer {
	private byte _cgen_flags;
	private byte _cgen_entryCount;
	private ushort[] _cgen_entries;

	public byte Flags {
		get {
			return _cgen_flags;
		}
		set {
			_cgen_flags = value;
		}
	}

	public byte EntryCount {
		get {
			return _cgen_entryCount;
		}
		set {
			_cgen_entryCount = value;
		}
	}

	public ushort[] Entries {
		get {
			return _cgen_entries;
		}
		set {
			_cgen_entries = value;
		}
	}
	/// <summary>
	/// The loops, serialLength and the constructor use the literal 16 rather than this constant, so
	/// all must be changed together with it.
	/// </summary>
	public const uint MaxEntryCount = 16;

	public FlaggedEntryTable() {
		_cgen_entries = new ushort[16];
	}

	public FlaggedEntryTable(byte flags, byte entryCount, ushort[] entries) {
		_cgen_flags = flags;
		_cgen_entryCount = entryCount;
		// The entries array is stored as passed; it must contain at least min(entryCount, 16)
		// elements or serialize and ToString throw IndexOutOfRangeException, and deserialize on
		// this instance writes into it.
		_cgen_entries = entries;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Flags);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, EntryCount);
		for (int _cgen_i0 = 0; _cgen_i0 < EntryCount && _cgen_i0 < 16; _cgen_i0++) {
			_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Entries[_cgen_i0]);
		}
		return _cgen_offset;
	}

	public static FlaggedEntryTable FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static FlaggedEntryTable FromBytesAt(byte[] dat, int tip) {
		FlaggedEntryTable _cgen_val = new FlaggedEntryTable();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_flags);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_entryCount);
		for (int _cgen_i0 = 0; _cgen_i0 < EntryCount && _cgen_i0 < 16; _cgen_i0++) {
			_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _cgen_entries[_cgen_i0]);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += 1;
		retval += 1;
		// Example: EntryCount 3 gives 1 + 1 + 3*2 = 8 bytes; EntryCount 20 is capped to 16
		// entries, giving 1 + 1 + 32 = 34 bytes with 20 still in the count byte.
		retval += (int)Math.Min((int)EntryCount, 16) * 2;
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(17396);
		str += StringLookup.GetString(23326)+Flags.ToString(StringLookup.GetString(23495));
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(22143);
		str += StringLookup.GetString(23326)+EntryCount.ToString(StringLookup.GetString(23495));
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(17405);
		string _cgen_l1 = StringLookup.GetString(23497);
		for (int _cgen_i0 = 0; _cgen_i0 < EntryCount && _cgen_i0 < 16; _cgen_i0++) {
			str += _cgen_l1;
			str += StringLookup.GetString(23326)+Entries[_cgen_i0].ToString(StringLookup.GetString(23325));
			_cgen_l1 = StringLookup.GetString(23589);
		}
		str += StringLookup.GetString(23479);
		str += StringLookup.GetString(24020);

		return str;
	}

}
