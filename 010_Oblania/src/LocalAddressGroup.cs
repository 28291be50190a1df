/*
 * Describes a group by its 16-bit logical id plus a list of up to 15 InterfaceChannel local
 * addresses. The encoding is the id, a count byte, then each counted channel written by its own
 * SerializeTo. Decoding reads in the same order and lets each pre-built channel fill itself
 * through DeserializeFrom. Writing, reading, sizing and printing stop at the smaller of
 * AddressCount and 15, while the count byte is kept as set or read.
 */
#pragma warning disable
public class LocalAddressGroup : SerializableBase {
	public const uint MaxAddresses = 15;
	public ushort GroupLogical { get { return groupLogical; } set { this.groupLogical = value; } }
	private ushort groupLogical;
	public byte AddressCount { get { return addressCount; } set { this.addressCount = value; } }
	private byte addressCount;
	public InterfaceChannel[] LocalAddresses { get { return localAddresses; } set { this.localAddresses = value; } }
	private InterfaceChannel[] localAddresses;
	/// <summary>
	/// All 15 slots get a channel object so deserialize can decode into them without allocating;
	/// the loop bound comes from the array, not AddressCount.
	/// </summary>
	public LocalAddressGroup() {
		localAddresses = new InterfaceChannel[MaxAddresses];
		for (int i = 0; i < LocalAddresses.Length; i++) {
			this.LocalAddresses[i] = new InterfaceChannel();
		}
	}
	/// <summary>
	/// Uses the given array as is, without copying, and it needs a channel in every slot the loops
	/// will visit.
	/// </summary>
	public LocalAddressGroup(
		 ushort groupLogical
		,byte addressCount
		,InterfaceChannel[] localAddresses
	) {
		this.groupLogical = groupLogical;
		this.addressCount = addressCount;
		this.localAddresses = localAddresses;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.GroupLogical);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.AddressCount);
		for (int i = 0; i < this.AddressCount && i < MaxAddresses; i++) {
			_cgen_offset = this.LocalAddresses[i].SerializeTo(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}
	public static LocalAddressGroup FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static LocalAddressGroup FromBytesAt(byte[] source, int offset) {
		LocalAddressGroup _cgen_item = new LocalAddressGroup();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.groupLogical);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.addressCount);
		for (int i = 0; i < this.AddressCount && i < MaxAddresses; i++) {
			_cgen_offset = this.LocalAddresses[i].DeserializeFrom(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += 2;
		_bytecount += 1;
		// The literal 15 equals MaxAddresses, so sizing visits the same channels as serialize.
		// Each channel reports its own length, so the total is summed rather than multiplied.
		for (int i = 0; i < this.AddressCount && i < 15; i++) {
			_bytecount += this.LocalAddresses[i].GetSerializedLength();
		}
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
		_cgen_bldr += "local_address_list: ";
		string __cgen_first13227 = "[";
		int i;
		for (i = 0; i < this.AddressCount && i < MaxAddresses; i++) {
			_cgen_bldr += __cgen_first13227;
			_cgen_bldr += this.LocalAddresses[i].ToString();
			__cgen_first13227 = ", ";
		}
		_cgen_bldr += "]";
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
