/*
 * Holds a total byte, a count byte and up to 45 16-bit logical addresses, encoded as total, count,
 * then two bytes per counted address. Only AddressCount, capped at 45, decides how many addresses
 * are written, read, sized and printed; total is carried as an independent byte.
 */
#pragma warning disable
public class TotalLogicalAddressList : SerializableBase {
	public const uint MaxLogicalAddresses = 45;
	public byte Total { get { return total; } set { this.total = value; } }
	private byte total;
	public byte AddressCount { get { return addressCount; } set { this.addressCount = value; } }
	private byte addressCount;
	public ushort[] LogicalAddresses { get { return logicalAddresses; } set { this.logicalAddresses = value; } }
	private ushort[] logicalAddresses;
	/// <summary>
	/// Gives deserialize a 45-slot array to fill in place.
	/// </summary>
	public TotalLogicalAddressList() {
		logicalAddresses = new ushort[MaxLogicalAddresses];
	}
	/// <summary>
	/// Keeps the given array without copying, so later changes by the caller show up in what is
	/// serialized.
	/// </summary>
	public TotalLogicalAddressList(
		 byte total
		,byte addressCount
		,ushort[] logicalAddresses
	) {
		this.total = total;
		this.addressCount = addressCount;
		this.logicalAddresses = logicalAddresses;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	/// <summary>
	/// Returns the offset the last write hands back, ready for whatever follows in the destination
	/// buffer.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Total);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.AddressCount);
		for (int i = 0; i < this.AddressCount && i < MaxLogicalAddresses; i++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.LogicalAddresses[i]);
		}
		return _cgen_offset;
	}
	public static TotalLogicalAddressList FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static TotalLogicalAddressList FromBytesAt(byte[] source, int offset) {
		TotalLogicalAddressList _cgen_item = new TotalLogicalAddressList();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// Reads in the same order serialize writes: total, count, then the addresses.
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.total);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.addressCount);
		for (int i = 0; i < this.AddressCount && i < MaxLogicalAddresses; i++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.logicalAddresses[i]);
		}
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += 1;
		_bytecount += 1;
		// For example, AddressCount 4 gives 1 + 1 + 8 = 10 bytes, and any count of 45 or more
		// gives 1 + 1 + 90 = 92.
		_bytecount += 2 * (int)System.Math.Min(AddressCount, MaxLogicalAddresses);
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "total: ";
		_cgen_bldr += "0x" + this.Total.ToString("x2");
		_cgen_bldr += ", ";
		_cgen_bldr += "num_addresses: ";
		_cgen_bldr += "0x" + this.AddressCount.ToString("x2");
		_cgen_bldr += ", ";
		_cgen_bldr += "logical_address_list: ";
		string __cgen_first7884 = "[";
		int i;
		for (i = 0; i < this.AddressCount && i < MaxLogicalAddresses; i++) {
			_cgen_bldr += __cgen_first7884;
			// Shows each address as four lowercase hex digits, so 300 prints as 0x012c.
			_cgen_bldr += "0x" + this.LogicalAddresses[i].ToString("x4");
			__cgen_first7884 = ", ";
		}
		_cgen_bldr += "]";
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
