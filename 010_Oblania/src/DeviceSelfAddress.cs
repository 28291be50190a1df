/// <summary>
/// A device's own address as its CPU keeps it: the 64-bit long (MAC) address as two big-endian
/// 32-bit halves, high half first, then the 16-bit logical address.
/// </summary>
public class DeviceSelfAddress : IRecordSerializer {
	private uint longAddressHigh;
	private uint longAddressLow;
	private ushort logicalAddress;

	public ulong LongAddress {
		get { return ((ulong)longAddressHigh << 32) | longAddressLow; }
		set { longAddressHigh = (uint)(value >> 32); longAddressLow = (uint)value; }
	}
	public ushort LogicalAddress { get { return logicalAddress; } set { logicalAddress = value; } }

	public DeviceSelfAddress() {
	}

	public DeviceSelfAddress(ulong longAddress, ushort logicalAddress) {
		LongAddress = longAddress;
		this.logicalAddress = logicalAddress;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, longAddressHigh);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, longAddressLow);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, LogicalAddress);
		return _cgen_offset;
	}

	public static DeviceSelfAddress FromBytes(byte[] bytes) {
		DeviceSelfAddress result = new DeviceSelfAddress();
		result.deserialize(bytes, 0);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out longAddressHigh);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out longAddressLow);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out logicalAddress);
		return _cgen_offset;
	}

	public int serialLength() {
		return 10;
	}

	public override string ToString() {
		return "{long_address: 0x" + LongAddress.ToString("x16") + ", logical_address: 0x" + LogicalAddress.ToString("x4") + "}\n";
	}
}
