/// <summary>
/// Wraps one VersionInfo and forwards writing, reading and sizing to it, adding no bytes, so its
/// wire form is exactly that of the VersionInfo.
/// </summary>
public class WrappedRecord : IPacketSerializer {
	private VersionInfo _record;

#region properties
	public VersionInfo Record {
		get {
			return _record;
		}
		set {
			_record = value;
		}
	}
#endregion properties

	/// <summary>
	/// A VersionInfo is created here because ReadPacket decodes into the existing Record instead of
	/// making one; Record must stay non-null for every other method.
	/// </summary>
	public WrappedRecord() {
		_record = new VersionInfo();
	}

	public WrappedRecord(VersionInfo record) {
		_record = record;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Record.WritePacket(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static WrappedRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static WrappedRecord FromBytesAt(byte[] data, int offset) {
		WrappedRecord cgen_rec = new WrappedRecord();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Record.ReadPacket(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int PacketLength() {
		int _cgen_length = 0;
		// _record
		_cgen_length += Record.PacketLength();
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		// Prints Record's own text between pieces fetched from StringLookup, reusing the opening
		// id that HeartbeatMessage places before its version.
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(23471);
		_cgen_s += this.Record.ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
