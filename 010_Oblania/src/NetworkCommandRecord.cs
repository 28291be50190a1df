/// <summary>
/// A command to a hub's network (SetNetworkCommand): the command's number, then the group it is
/// for (0 for the whole network). A broadcast carries it to every device.
/// </summary>
public class NetworkCommandRecord : IRecordSerializer {
	private byte command;
	private ushort group;

	public byte Command { get { return command; } set { command = value; } }
	public ushort Group { get { return group; } set { group = value; } }

	public NetworkCommandRecord() {}

	public NetworkCommandRecord(byte command, ushort group) {
		this.command = command;
		this.group = group;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static NetworkCommandRecord FromBytes(byte[] dat) {
		NetworkCommandRecord val = new NetworkCommandRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, command);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, group);
		return _cgen_offset;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out command);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out group);
		return _cgen_offset;
	}

	public int serialLength() {
		return 3;
	}
}
