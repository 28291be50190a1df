/*
 * Holds a total byte, a count byte and up to 15 InterfaceChannel local addresses, encoded as
 * total, count, then each counted channel through SerializeTo. The total is carried through
 * unchanged and plays no part in how many channels are written or read; only AddressCount, capped
 * at 15, decides that. Decoding fills the pre-built channels in place through DeserializeFrom in
 * the same order.
 */
#pragma warning disable
public class TotalLocalAddressList : SerializableBase {
	public const uint MaxLocalAddresses = 15;
	public byte Total { get { return total; } set { this.total = value; } }
	private byte total;
	public byte AddressCount { get { return addressCount; } set { this.addressCount = value; } }
	private byte addressCount;
	public InterfaceChannel[] LocalAddresses { get { return localAddresses; } set { this.localAddresses = value; } }
	private InterfaceChannel[] localAddresses;
	/// <summary>
	/// Allocates all 15 channels so deserialize finds an object in every slot, whatever count it
	/// reads.
	/// </summary>
	public TotalLocalAddressList() {
		localAddresses = new InterfaceChannel[MaxLocalAddresses];
		for (int i = 0; i < LocalAddresses.Length; i++) {
			this.LocalAddresses[i] = new InterfaceChannel();
		}
	}
	/// <summary>
	/// Stores the given array reference; it must hold a channel in each slot the loops reach.
	/// </summary>
	public TotalLocalAddressList(
		 byte total
		,byte addressCount
		,InterfaceChannel[] localAddresses
	) {
		this.total = total;
		this.addressCount = addressCount;
		this.localAddresses = localAddresses;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Total);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.AddressCount);
		for (int i = 0; i < this.AddressCount && i < MaxLocalAddresses; i++) {
			_cgen_offset = this.LocalAddresses[i].SerializeTo(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}
	public static TotalLocalAddressList FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static TotalLocalAddressList FromBytesAt(byte[] source, int offset) {
		TotalLocalAddressList _cgen_item = new TotalLocalAddressList();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// Total is read first and AddressCount second, mirroring serialize; the loop below depends
		// only on the second byte.
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.total);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.addressCount);
		for (int i = 0; i < this.AddressCount && i < MaxLocalAddresses; i++) {
			_cgen_offset = this.LocalAddresses[i].DeserializeFrom(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}
	/// <summary>
	/// Two header bytes plus the length each counted channel reports for itself; with no channels
	/// the result is 2.
	/// </summary>
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += 1;
		_bytecount += 1;
		// Stops at MaxLocalAddresses, as writing does, so sizing and writing agree.
		for (int i = 0; i < this.AddressCount && i < MaxLocalAddresses; i++) {
			_bytecount += this.LocalAddresses[i].GetSerializedLength();
		}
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
		_cgen_bldr += "local_address_list: ";
		string __cgen_first9272 = "[";
		int i;
		// Lists the same capped range of channels as serialize, so the printout shows what would
		// be written.
		for (i = 0; i < this.AddressCount && i < MaxLocalAddresses; i++) {
			_cgen_bldr += __cgen_first9272;
			_cgen_bldr += this.LocalAddresses[i].ToString();
			__cgen_first9272 = ", ";
		}
		_cgen_bldr += "]";
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
