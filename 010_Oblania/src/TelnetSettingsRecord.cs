/// <summary>
/// The telnet settings of a network (PAN) of a hub's data model (StorePanTelnet): the PAN's own
/// id, whether telnet is on, its port, then the user name and password
/// (SegmentBlocks, at most 32 bytes each).
/// </summary>
public class TelnetSettingsRecord : IRecordSerializer {
	private FixedBlock16 pan = new FixedBlock16();
	private byte enabled;
	private ushort port;
	private SegmentBlock username = new SegmentBlock();
	private SegmentBlock password = new SegmentBlock();

	public FixedBlock16 Pan { get { return pan; } set { pan = value; } }
	public byte Enabled { get { return enabled; } set { enabled = value; } }
	public ushort Port { get { return port; } set { port = value; } }
	public SegmentBlock Username { get { return username; } set { username = value; } }
	public SegmentBlock Password { get { return password; } set { password = value; } }

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static TelnetSettingsRecord FromBytes(byte[] dat) {
		TelnetSettingsRecord val = new TelnetSettingsRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = pan.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, enabled);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, port);
		_cgen_offset = username.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = password.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = pan.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out enabled);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out port);
		_cgen_offset = username.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = password.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		return (int)FixedBlock16.BlockLength + 3 + username.GetSerialLength() + password.GetSerialLength();
	}
}
