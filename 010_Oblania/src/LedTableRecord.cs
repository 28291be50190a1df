/// <summary>
/// Wraps a single LedColorTable as a payload record; writing, reading and sizing all pass straight
/// to the table, so the record adds no bytes of its own. HeartbeatMessage creates one for
/// kAuxBoardHeartbeatVer0 and reads into it.
/// </summary>
public class LedTableRecord : IPacketSerializer {
	private LedColorTable _table;

#region properties
	public LedColorTable Table {
		get {
			return _table;
		}
		set {
			_table = value;
		}
	}
#endregion properties

	/// <summary>
	/// The table is built here so ReadPacket has an object to decode into; the other constructor
	/// needs a non-null table for the same reason.
	/// </summary>
	public LedTableRecord() {
		_table = new LedColorTable();
	}

	public LedTableRecord(LedColorTable table) {
		_table = table;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Table.WritePacket(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static LedTableRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static LedTableRecord FromBytesAt(byte[] data, int offset) {
		LedTableRecord cgen_rec = new LedTableRecord();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Table.ReadPacket(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int PacketLength() {
		int _cgen_length = 0;
		// Table
		_cgen_length += Table.PacketLength();
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(21582);
		_cgen_s += this.Table.ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
