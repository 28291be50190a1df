/// <summary>
/// Where a stored step, trigger or component address applies: the address mode (0 one device's
/// output, 1 a group), the logical address (the device's or the group's), then the channel and
/// sub-channel on the device (0xffff: all of them), all big-endian.
/// </summary>
public class OutputAddress : IRecordSerializer {
	private byte mode;
	private ushort logicalAddress;
	private ushort channel;
	private ushort subChannel;

	public byte Mode { get { return mode; } set { mode = value; } }
	public ushort LogicalAddress { get { return logicalAddress; } set { logicalAddress = value; } }
	public ushort Channel { get { return channel; } set { channel = value; } }
	public ushort SubChannel { get { return subChannel; } set { subChannel = value; } }

	public OutputAddress() {
	}

	public OutputAddress(byte mode, ushort logicalAddress, ushort channel, ushort subChannel) {
		this.mode = mode;
		this.logicalAddress = logicalAddress;
		this.channel = channel;
		this.subChannel = subChannel;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Mode);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, LogicalAddress);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Channel);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SubChannel);
		return _cgen_offset;
	}

	public static OutputAddress FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	public static OutputAddress FromBytesAt(byte[] bytes, int offset) {
		OutputAddress result = new OutputAddress();
		result.deserialize(bytes, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out mode);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out logicalAddress);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out subChannel);
		return _cgen_offset;
	}

	public int serialLength() {
		return 7;
	}

	public override string ToString() {
		return "{mode: " + Mode + ", logical_address: 0x" + LogicalAddress.ToString("x4") + ", channel: 0x" + Channel.ToString("x4")
			+ ", sub_channel: 0x" + SubChannel.ToString("x4") + "}\n";
	}
}
