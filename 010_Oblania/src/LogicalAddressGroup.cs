/*
 * Describes a group by its 16-bit logical id and a list of up to 45 16-bit logical addresses. The
 * wire form is the id, a one-byte count, then two bytes per counted address. Every loop and the
 * length use the smaller of AddressCount and 45, so sizing matches writing. A count above 45 is
 * still stored in its byte, and reading such data back takes only 45 addresses.
 */
#pragma warning disable
public class LogicalAddressGroup : SerializableBase {
	public const uint MaxLogicalAddresses = 45;
	public ushort GroupLogical { get { return groupLogical; } set { this.groupLogical = value; } }
	private ushort groupLogical;
	public byte AddressCount { get { return addressCount; } set { this.addressCount = value; } }
	private byte addressCount;
	public ushort[] LogicalAddresses { get { return logicalAddresses; } set { this.logicalAddresses = value; } }
	private ushort[] logicalAddresses;
	/// <summary>
	/// A full 45-slot array lets deserialize store addresses in place for any count.
	/// </summary>
	public LogicalAddressGroup() {
		logicalAddresses = new ushort[MaxLogicalAddresses];
	}
	public LogicalAddressGroup(
		 ushort groupLogical
		,byte addressCount
		,ushort[] logicalAddresses
	) {
		this.groupLogical = groupLogical;
		this.addressCount = addressCount;
		this.logicalAddresses = logicalAddresses;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.GroupLogical);
		// The count precedes the addresses because deserialize needs it to know how many two-byte
		// values follow.
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.AddressCount);
		for (int i = 0; i < this.AddressCount && i < MaxLogicalAddresses; i++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.LogicalAddresses[i]);
		}
		return _cgen_offset;
	}
	public static LogicalAddressGroup FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static LogicalAddressGroup FromBytesAt(byte[] source, int offset) {
		LogicalAddressGroup _cgen_item = new LogicalAddressGroup();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.groupLogical);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.addressCount);
		for (int i = 0; i < this.AddressCount && i < MaxLogicalAddresses; i++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.logicalAddresses[i]);
		}
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += 2;
		_bytecount += 1;
		// For example, AddressCount 3 gives 2 + 1 + 6 = 9 bytes, and AddressCount 60 gives 2 + 1 +
		// 90 = 93.
		_bytecount += 2 * (int)System.Math.Min(AddressCount, MaxLogicalAddresses);
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "group_logical: ";
		_cgen_bldr += "0x" + this.GroupLogical.ToString("x4");
		_cgen_bldr += ", ";
		_cgen_bldr += "num_addresses: ";
		_cgen_bldr += "0x" + this.AddressCount.ToString("x2");
		_cgen_bldr += ", ";
		_cgen_bldr += "logical_address_list: ";
		string __cgen_first5589 = "[";
		int i;
		for (i = 0; i < this.AddressCount && i < MaxLogicalAddresses; i++) {
			_cgen_bldr += __cgen_first5589;
			// Each address prints as four lowercase hex digits, such as 0x00a1.
			_cgen_bldr += "0x" + this.LogicalAddresses[i].ToString("x4");
			__cgen_first5589 = ", ";
		}
		_cgen_bldr += "]";
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
