/// <summary>
/// Holds a fixed-layout record of seven value bytes, then mode, level and flags bytes, a
/// MacAddress, and index and checksum bytes, and copies it field by field to and from a byte
/// buffer. WriteTo and ReadFrom walk the fields in the same order, and each returns the offset just
/// past what it handled, so all fields chain through one running offset. GetSize adds up the same
/// widths and takes the MacAddress width from that object's own GetSize. ToString prints the fields
/// in the same order, with the value bytes shown as a separated list.
/// </summary>
public class ParameterBlock2 {
	/// <summary>
	/// The read and write loops use the literal 7 rather than this constant, so changing the
	/// constant alone does not change the layout.
	/// </summary>
	public const uint DataLength = 7;

	private byte _mode;
	private byte _level;
	private byte _flags;
	private byte _index;
	private byte _checksum;

	public byte[] Values { get { return _values; } set { _values = value; } }
	public byte Mode { get { return _mode; } set { _mode = value; } }
	public byte Level { get { return _level; } set { _level = value; } }
	public byte Flags { get { return _flags; } set { _flags = value; } }
	public MacAddress Status { get { return _status; } set { _status = value; } }
	public byte Index { get { return _index; } set { _index = value; } }
	public byte Checksum { get { return _checksum; } set { _checksum = value; } }

	/// <summary>
	/// The array is preallocated with seven entries because ReadFrom writes into it element by
	/// element. An array assigned through Values with fewer than seven entries makes both loops
	/// index past its end.
	/// </summary>
	private byte[] _values = new byte[7];
	private MacAddress _status = new MacAddress();

	public ParameterBlock2() {
	}
	public ParameterBlock2(byte[] values, byte mode, byte level, byte flags, MacAddress status, byte index, byte checksum) : this() {
		_values = values;
		_mode = mode;
		_level = level;
		_flags = flags;
		_status = status;
		_index = index;
		_checksum = checksum;
	}

	public byte[] ToBytes() {
		byte[] id = new byte[GetSize()];
		WriteTo(id, 0);
		return id;
	}

	public int WriteTo(byte[] buffer, int offset) {
		// Exactly seven bytes are written whatever Values.Length is, and any entries after the
		// seventh are ignored.
		for (int n = 0; n < 7; n++) {
			offset = BigEndianCodec.WriteByteLE(buffer, offset, Values[n]);
		}
		offset = BigEndianCodec.WriteByteLE(buffer, offset, Mode);
		offset = BigEndianCodec.WriteByteLE(buffer, offset, Level);
		offset = BigEndianCodec.WriteByteLE(buffer, offset, Flags);
		offset = Status.WriteTo(buffer, offset);
		offset = BigEndianCodec.WriteByteLE(buffer, offset, Index);
		offset = BigEndianCodec.WriteByteLE(buffer, offset, Checksum);
		return offset;
	}

	public static ParameterBlock2 FromBytes(byte[] buffer) {
		return FromBytes(buffer, 0);
	}

	public static ParameterBlock2 FromBytes(byte[] buffer, int offset) {
		ParameterBlock2 obj = new ParameterBlock2();
		obj.ReadFrom(buffer, offset);
		return obj;
	}

	public int ReadFrom(byte[] buffer, int offset) {
		for (int n = 0; n < 7; n++) {
			offset = BigEndianCodec.ReadByteLE(buffer, offset, out _values[n]);
		}
		offset = BigEndianCodec.ReadByteLE(buffer, offset, out _mode);
		offset = BigEndianCodec.ReadByteLE(buffer, offset, out _level);
		offset = BigEndianCodec.ReadByteLE(buffer, offset, out _flags);
		// The address is decoded into the instance already held in Status, and that object's
		// ReadFrom decides how many bytes it consumes.
		offset = Status.ReadFrom(buffer, offset);
		offset = BigEndianCodec.ReadByteLE(buffer, offset, out _index);
		offset = BigEndianCodec.ReadByteLE(buffer, offset, out _checksum);
		return offset;
	}

	public int GetSize() {
		int length = 0;
		// These are the seven value bytes. Together with the five single bytes below, the total is
		// 12 plus the MacAddress size, so 18 if that size is 6.
		length += 7;
		length += 1;
		length += 1;
		length += 1;
		length += Status.GetSize();
		length += 1;
		length += 1;
		return length;
	}

	public override string ToString() {
		string buf = StringLookup.GetString(23614);
		buf += StringLookup.GetString(73213);
		string separator = StringLookup.GetString(23497);
		for (int n = 0; n < 7; n++) {
			buf += separator;
			buf = buf + StringLookup.GetString(23326) + Values[n].ToString(StringLookup.GetString(23495));
			separator = StringLookup.GetString(23589);
		}
		buf += StringLookup.GetString(23479);
		buf += StringLookup.GetString(23589);
		buf += StringLookup.GetString(73195);
		buf = buf + StringLookup.GetString(23326) + Mode.ToString(StringLookup.GetString(23495));
		buf += StringLookup.GetString(23589);
		buf += StringLookup.GetString(73002);
		buf = buf + StringLookup.GetString(23326) + Level.ToString(StringLookup.GetString(23495));
		buf += StringLookup.GetString(23589);
		buf += StringLookup.GetString(71708);
		buf = buf + StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
		buf += StringLookup.GetString(23589);
		buf += StringLookup.GetString(73157);
		buf += Status.ToString();
		buf += StringLookup.GetString(23589);
		buf += StringLookup.GetString(71683);
		buf = buf + StringLookup.GetString(23326) + Index.ToString(StringLookup.GetString(23495));
		buf += StringLookup.GetString(23589);
		buf += StringLookup.GetString(71688);
		buf = buf + StringLookup.GetString(23326) + Checksum.ToString(StringLookup.GetString(23495));
		buf += StringLookup.GetString(24020);
		return buf;
	}
}
