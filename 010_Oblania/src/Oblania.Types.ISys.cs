/*
 * Defines binary records that write themselves into a byte buffer and read themselves back from
 * one. Each class keeps the same field order in serialize, deserialize, serialLength and ToString.
 * serialize and deserialize take an offset and return the offset just past the record, so records
 * can be chained in one buffer. ToBytes sizes a new buffer with serialLength and then serializes
 * into it from offset zero. FromBytes and FromBytesAt build a default instance, whose arrays and
 * nested values are already allocated, and deserialize into it in place. Counted lists write their
 * count byte as stored, but they only write elements up to a fixed per-class cap.
 */
using System;

/// <summary>
/// Laid out as 64 raw passphrase bytes followed by the security type and then the encryption type,
/// each written by EnumCodec.
/// </summary>
public class WifiCredentials : SerializableBase {
	public const uint PassphraseLength = 64;
	/// <summary>
	/// Every loop indexes entries 0 through 63 whatever the array's length, so the array must hold
	/// at least 64 bytes; entries past 63 are never written or printed.
	/// </summary>
	private byte[] passphrase;
	private EnumCodec.TWiFiSecurityType securityType;
	private EnumCodec.TWiFiWPAEncryptionType encryptionType;

	public byte[] Passphrase {
		get { return passphrase; }
		set { passphrase = value; }
	}
	public EnumCodec.TWiFiSecurityType SecurityType {
		get { return securityType; }
		set { securityType = value; }
	}
	public EnumCodec.TWiFiWPAEncryptionType EncryptionType {
		get { return encryptionType; }
		set { encryptionType = value; }
	}

	public WifiCredentials() {
		// Allocating the 64 bytes here lets deserialize fill the array in place; the bytes start
		// at zero.
		passphrase = new byte[64];
	}
	/// <summary>
	/// The caller's array is stored by reference, not copied, so later changes to it by the caller
	/// appear in the serialized output.
	/// </summary>
	public WifiCredentials(byte[] passphrase, EnumCodec.TWiFiSecurityType securityType, EnumCodec.TWiFiWPAEncryptionType encryptionType) {
		this.passphrase = passphrase;
		this.securityType = securityType;
		this.encryptionType = encryptionType;
	}

	/// <summary>
	/// serialize's returned end offset is dropped here, so serialLength must describe exactly the
	/// bytes serialize writes; if it came out shorter, the writes would run past the end of the new
	/// buffer.
	/// </summary>
	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	/// <summary>
	/// Writes into the caller's buffer starting at the offset and returns the offset after the last
	/// byte written; deserialize reads the fields back in this same order.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		for (var i=0; i<64; i++) {
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.Passphrase[i]);
		}
		_cgen_offset = EnumCodec.WriteWiFiSecurityType(_cgen_dest, _cgen_offset, (EnumCodec.TWiFiSecurityType)this.SecurityType);
		_cgen_offset = EnumCodec.WriteWiFiWpaEncryptionType(_cgen_dest, _cgen_offset, (EnumCodec.TWiFiWPAEncryptionType)this.EncryptionType);
		return _cgen_offset;
	}

	public static WifiCredentials FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	/// <summary>
	/// A default instance is used so the 64-byte array already exists for deserialize to write
	/// into; the end offset is discarded, so code that must keep parsing after this record should
	/// call deserialize directly.
	/// </summary>
	public static WifiCredentials FromBytesAt(byte[] data, int offset) {
		var result = new WifiCredentials();
		result.deserialize(data, offset);
		return result;
	}

	/// <summary>
	/// Overwrites the fields of this instance in place; the passphrase bytes go into the existing
	/// array rather than a new one.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		for (var i=0; i<64; i++) {
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out passphrase[i]);
		}
		_cgen_offset = EnumCodec.ReadWiFiSecurityType(_cgen_src, _cgen_offset, out securityType);
		_cgen_offset = EnumCodec.ReadWiFiWpaEncryptionType(_cgen_src, _cgen_offset, out encryptionType);
		return _cgen_offset;
	}

	/// <summary>
	/// The passphrase always counts 64 bytes, while the two enum sizes are asked for with the
	/// current values, so the total comes from the instance's present state.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes += 64;
		_cgen_bytes += EnumCodec.SizeOfWiFiSecurityType(this.SecurityType);
		_cgen_bytes += EnumCodec.SizeOfWiFiWpaEncryptionType(this.EncryptionType);
		return _cgen_bytes;
	}

	/// <summary>
	/// Each passphrase byte prints as two lower-case hex digits, so a byte of 10 prints as 0x0a;
	/// all 64 bytes are listed.
	/// </summary>
	public override string ToString() {
		var ret = "{";
		ret += "passphrase: ";
		var _cgen_1 = "[";
		for (var i=0; i<64; i++) {
			ret += _cgen_1;
			ret += "0x" + this.Passphrase[i].ToString("x2");
			_cgen_1 = ", ";
		}
		ret += "]";
		ret += ", ";
		ret += "securityType: ";
		ret += this.SecurityType.ToString();
		ret += ", ";
		ret += "encryptionType: ";
		ret += this.EncryptionType.ToString();
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Holds a single interface enum and delegates its encoding, decoding and size to EnumCodec.
/// </summary>
public class InterfaceConfig : SerializableBase {
	private EnumCodec.InterfaceType iface;

	public EnumCodec.InterfaceType Interface {
		get { return iface; }
		set { iface = value; }
	}

	/// <summary>
	/// The enum field keeps its default value of zero until it is set or deserialized.
	/// </summary>
	public InterfaceConfig() {
	}
	public InterfaceConfig(EnumCodec.InterfaceType iface) {
		this.iface = iface;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteInterfaceType(_cgen_dest, _cgen_offset, (EnumCodec.InterfaceType)this.Interface);
		return _cgen_offset;
	}

	public static InterfaceConfig FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static InterfaceConfig FromBytesAt(byte[] data, int offset) {
		var result = new InterfaceConfig();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadInterfaceType(_cgen_src, _cgen_offset, out iface);
		return _cgen_offset;
	}

	/// <summary>
	/// The size comes from EnumCodec for the current value, so it follows whatever encoding that
	/// value gets.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes += EnumCodec.InterfaceTypeLength(this.Interface);
		return _cgen_bytes;
	}

	public override string ToString() {
		var ret = "{";
		ret += "iface: ";
		ret += this.Interface.ToString();
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Fixed 31-byte layout: one count byte, then all 15 group entries as 16-bit values.
/// </summary>
public class GroupTable : SerializableBase {
	public const uint GroupCount = 15;
	/// <summary>
	/// The count is carried and printed, but serialize, deserialize and ToString always handle all
	/// 15 groups whatever its value.
	/// </summary>
	private byte count;
	private ushort[] groups;

	public byte Count {
		get { return count; }
		set { count = value; }
	}
	public ushort[] Groups {
		get { return groups; }
		set { groups = value; }
	}

	public GroupTable() {
		groups = new ushort[15];
	}
	/// <summary>
	/// The groups array is stored by reference and must hold at least 15 entries, because each
	/// method indexes 0 through 14.
	/// </summary>
	public GroupTable(byte count, ushort[] groups) {
		this.count = count;
		this.groups = groups;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.Count);
		for (var i=0; i<15; i++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, (ushort)this.Groups[i]);
		}
		return _cgen_offset;
	}

	public static GroupTable FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static GroupTable FromBytesAt(byte[] data, int offset) {
		var result = new GroupTable();
		result.deserialize(data, offset);
		return result;
	}

	/// <summary>
	/// The count is read first and then all 15 groups, each written into the existing array.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out count);
		for (var i=0; i<15; i++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out groups[i]);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Always 1 + 30 = 31 bytes; the 30 is 15 entries at 2 bytes each, and Count has no effect on
	/// it.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes++;
		_cgen_bytes += 30;
		return _cgen_bytes;
	}

	public override string ToString() {
		var ret = "{";
		ret += "count: ";
		ret += "0x" + this.Count.ToString("x2");
		ret += ", ";
		ret += "groups: ";
		var _cgen_1 = "[";
		// The loop runs over all 15 slots and prints each as four hex digits, so a group of 258
		// prints as 0x0102.
		uint i;		for (i = 0; i < 15; i++) {
			ret += _cgen_1;
			ret += "0x" + this.Groups[i].ToString("x4");
			_cgen_1 = ", ";
		}
		ret += "]";
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Wraps one ValueBlock and hands writing, reading and sizing to it.
/// </summary>
public class PanRecord : SerializableBase {
	private ValueBlock pan;

	public ValueBlock Pan {
		get { return pan; }
		set { pan = value; }
	}

	/// <summary>
	/// The default ValueBlock gives deserialize an object to read into.
	/// </summary>
	public PanRecord() {
		pan = new ValueBlock();
	}
	public PanRecord(ValueBlock pan) {
		this.pan = pan;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = this.Pan.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static PanRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static PanRecord FromBytesAt(byte[] data, int offset) {
		var result = new PanRecord();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = this.Pan.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	/// <summary>
	/// The size is whatever the nested block reports for its current contents.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes += this.Pan.GetSerializedSize();
		return _cgen_bytes;
	}

	public override string ToString() {
		var ret = "{";
		ret += "pan: ";
		ret += this.Pan.ToString();
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Variable-length record made of a count byte followed by at most three ValueBlocks.
/// </summary>
public class PeerSet : SerializableBase {
	public const uint MaxPeers = 3;
	private byte peerCount;
	private ValueBlock[] peers;

	public byte PeerCount {
		get { return peerCount; }
		set { peerCount = value; }
	}
	public ValueBlock[] Peers {
		get { return peers; }
		set { peers = value; }
	}

	/// <summary>
	/// All three slots are filled with empty blocks so deserialize can read into them no matter
	/// what count it meets.
	/// </summary>
	public PeerSet() {
		peers = new ValueBlock[3];
		for (var i=0; i<this.Peers.Length; i++) {
			this.Peers[i] = new ValueBlock();
		}
	}
	/// <summary>
	/// The array is stored by reference and needs non-null entries for at least the first
	/// min(peerCount, 3) slots, since only those are touched.
	/// </summary>
	public PeerSet(byte peerCount, ValueBlock[] peers) {
		this.peerCount = peerCount;
		this.peers = peers;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	/// <summary>
	/// The count byte goes out as stored, and the loop stops at min(count, 3). With a count of 5,
	/// the byte 5 is written followed by three blocks; with a count of 0, only the single byte is
	/// written.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.PeerCount);
		for (var i=0; i<this.PeerCount && i<3; i++) {
			_cgen_offset = this.Peers[i].WriteTo(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public static PeerSet FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static PeerSet FromBytesAt(byte[] data, int offset) {
		var result = new PeerSet();
		result.deserialize(data, offset);
		return result;
	}

	/// <summary>
	/// The loop uses the same bound as serialize. Blocks past the count that was read keep whatever
	/// they held before, and a count above 3 is kept even though only three blocks are read.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out peerCount);
		for (var i=0; i<this.PeerCount && i<3; i++) {
			_cgen_offset = this.Peers[i].ReadFrom(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// One byte for the count plus the sizes of the first min(count, 3) blocks, which matches what
	/// serialize writes.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes++;
		for (var i=0; i<this.PeerCount && i<3; i++) {
			_cgen_bytes += this.Peers[i].GetSerializedSize();
		}
		return _cgen_bytes;
	}

	/// <summary>
	/// The count is labelled num and the listing shows only the blocks that serialize would write.
	/// </summary>
	public override string ToString() {
		var ret = "{";
		ret += "num: ";
		ret += "0x" + this.PeerCount.ToString("x2");
		ret += ", ";
		ret += "peers: ";
		var _cgen_1 = "[";
		uint i;		for (i = 0; i < this.PeerCount && i < 3; i++) {
			ret += _cgen_1;
			ret += this.Peers[i].ToString();
			_cgen_1 = ", ";
		}
		ret += "]";
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Same layout and code as PeerSet, so a byte stream written by one reads back into the other.
/// </summary>
public class PeerRoster : SerializableBase {
	public const uint MaxPeers = 3;
	private byte peerCount;
	private ValueBlock[] peers;

	public byte PeerCount {
		get { return peerCount; }
		set { peerCount = value; }
	}
	public ValueBlock[] Peers {
		get { return peers; }
		set { peers = value; }
	}

	/// <summary>
	/// As in PeerSet, three empty blocks are pre-allocated as targets for deserialize.
	/// </summary>
	public PeerRoster() {
		peers = new ValueBlock[3];
		for (var i=0; i<this.Peers.Length; i++) {
			this.Peers[i] = new ValueBlock();
		}
	}
	public PeerRoster(byte peerCount, ValueBlock[] peers) {
		this.peerCount = peerCount;
		this.peers = peers;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.PeerCount);
		for (var i=0; i<this.PeerCount && i<3; i++) {
			_cgen_offset = this.Peers[i].WriteTo(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public static PeerRoster FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static PeerRoster FromBytesAt(byte[] data, int offset) {
		var result = new PeerRoster();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out peerCount);
		for (var i=0; i<this.PeerCount && i<3; i++) {
			_cgen_offset = this.Peers[i].ReadFrom(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes++;
		for (var i=0; i<this.PeerCount && i<3; i++) {
			_cgen_bytes += this.Peers[i].GetSerializedSize();
		}
		return _cgen_bytes;
	}

	public override string ToString() {
		var ret = "{";
		ret += "num: ";
		ret += "0x" + this.PeerCount.ToString("x2");
		ret += ", ";
		ret += "peers: ";
		var _cgen_1 = "[";
		uint i;		for (i = 0; i < this.PeerCount && i < 3; i++) {
			ret += _cgen_1;
			ret += this.Peers[i].ToString();
			_cgen_1 = ", ";
		}
		ret += "]";
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Laid out as a count byte, then min(count, 5) logical addresses, then the same number of MAC
/// entries.
/// </summary>
public class AddressTable : SerializableBase {
	public const uint MaxAddresses = 5;
	public const uint MaxMacEntries = 5;
	private byte addressCount;
	private ushort[] logicalAddresses;
	private Eui64Value[] macAddresses;

	public byte AddressCount {
		get { return addressCount; }
		set { addressCount = value; }
	}
	public ushort[] LogicalAddresses {
		get { return logicalAddresses; }
		set { logicalAddresses = value; }
	}
	public Eui64Value[] MacAddresses {
		get { return macAddresses; }
		set { macAddresses = value; }
	}

	/// <summary>
	/// Both arrays are sized to the cap of 5, and every MAC slot gets an object so deserialize can
	/// read into it.
	/// </summary>
	public AddressTable() {
		logicalAddresses = new ushort[5];
		macAddresses = new Eui64Value[5];
		for (var i=0; i<this.MacAddresses.Length; i++) {
			this.MacAddresses[i] = new Eui64Value();
		}
	}
	/// <summary>
	/// Both arrays are stored by reference and must cover at least min(addressCount, 5) entries.
	/// </summary>
	public AddressTable(byte addressCount, ushort[] logicalAddresses, Eui64Value[] macAddresses) {
		this.addressCount = addressCount;
		this.logicalAddresses = logicalAddresses;
		this.macAddresses = macAddresses;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	/// <summary>
	/// Two separate loops write all the logical addresses first and then all the MACs, so the two
	/// lists are not interleaved.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.AddressCount);
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, (ushort)this.LogicalAddresses[i]);
		}
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_offset = this.MacAddresses[i].SerializeTo(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public static AddressTable FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static AddressTable FromBytesAt(byte[] data, int offset) {
		var result = new AddressTable();
		result.deserialize(data, offset);
		return result;
	}

	/// <summary>
	/// Reads in the same grouped order as serialize. Slots past the count keep their previous
	/// values.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out addressCount);
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out logicalAddresses[i]);
		}
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_offset = this.MacAddresses[i].DeserializeFrom(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Example: a count of 3 gives 1 + 3×2 = 7 bytes plus three MAC sizes. A count of 9 is capped
	/// at 5, giving 1 + 10 bytes plus five MAC sizes.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes++;
		// Math.Min applies the same cap of 5 that the serialize loops use.
		_cgen_bytes += (int)Math.Min((int)this.AddressCount, 5)*2;
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_bytes += this.MacAddresses[i].GetSerializedLength();
		}
		return _cgen_bytes;
	}

	public override string ToString() {
		var ret = "{";
		ret += "num_addresses: ";
		ret += "0x" + this.AddressCount.ToString("x2");
		ret += ", ";
		ret += "logical_address_list: ";
		var _cgen_1 = "[";
		uint i;		for (i = 0; i < this.AddressCount && i < 5; i++) {
			ret += _cgen_1;
			ret += "0x" + this.LogicalAddresses[i].ToString("x4");
			_cgen_1 = ", ";
		}
		ret += "]";
		ret += ", ";
		ret += "mac_address_list: ";
		var _cgen_2 = "[";
		// The loop variable i from the previous loop is reset and reused here.
		for (i = 0; i < this.AddressCount && i < 5; i++) {
			ret += _cgen_2;
			ret += this.MacAddresses[i].ToString();
			_cgen_2 = ", ";
		}
		ret += "]";
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Count byte followed by up to 45 logical addresses, with no MAC list.
/// </summary>
public class ExtendedAddressList : SerializableBase {
	public const uint MaxAddresses = 45;
	private byte addressCount;
	private ushort[] logicalAddresses;

	public byte AddressCount {
		get { return addressCount; }
		set { addressCount = value; }
	}
	public ushort[] LogicalAddresses {
		get { return logicalAddresses; }
		set { logicalAddresses = value; }
	}

	/// <summary>
	/// The 45 entries start at zero, and entries past the deserialized count stay that way.
	/// </summary>
	public ExtendedAddressList() {
		logicalAddresses = new ushort[45];
	}
	public ExtendedAddressList(byte addressCount, ushort[] logicalAddresses) {
		this.addressCount = addressCount;
		this.logicalAddresses = logicalAddresses;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	/// <summary>
	/// The count byte is written as stored, while the address loop stops at min(count, 45).
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.AddressCount);
		for (var i=0; i<this.AddressCount && i<45; i++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, (ushort)this.LogicalAddresses[i]);
		}
		return _cgen_offset;
	}

	public static ExtendedAddressList FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static ExtendedAddressList FromBytesAt(byte[] data, int offset) {
		var result = new ExtendedAddressList();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out addressCount);
		for (var i=0; i<this.AddressCount && i<45; i++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out logicalAddresses[i]);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Example: a count of 10 gives 1 + 10×2 = 21 bytes; a count of 200 is capped to 1 + 45×2 = 91
	/// bytes.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes++;
		_cgen_bytes += (int)Math.Min((int)this.AddressCount, 45)*2;
		return _cgen_bytes;
	}

	public override string ToString() {
		var ret = "{";
		ret += "num_addresses: ";
		ret += "0x" + this.AddressCount.ToString("x2");
		ret += ", ";
		ret += "logical_address_list: ";
		var _cgen_1 = "[";
		uint i;		for (i = 0; i < this.AddressCount && i < 45; i++) {
			ret += _cgen_1;
			ret += "0x" + this.LogicalAddresses[i].ToString("x4");
			_cgen_1 = ", ";
		}
		ret += "]";
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Same layout as AddressTable with one extra total byte at the end.
/// </summary>
public class AddressListWithTotal : SerializableBase {
	public const uint MaxAddresses = 5;
	public const uint MaxMacEntries = 5;
	private byte addressCount;
	private ushort[] logicalAddresses;
	private Eui64Value[] macAddresses;
	private byte total;

	public byte AddressCount {
		get { return addressCount; }
		set { addressCount = value; }
	}
	public ushort[] LogicalAddresses {
		get { return logicalAddresses; }
		set { logicalAddresses = value; }
	}
	public Eui64Value[] MacAddresses {
		get { return macAddresses; }
		set { macAddresses = value; }
	}
	public byte Total {
		get { return total; }
		set { total = value; }
	}

	public AddressListWithTotal() {
		logicalAddresses = new ushort[5];
		macAddresses = new Eui64Value[5];
		for (var i=0; i<this.MacAddresses.Length; i++) {
			this.MacAddresses[i] = new Eui64Value();
		}
	}
	/// <summary>
	/// The arrays are stored by reference and must cover at least min(addressCount, 5) entries.
	/// </summary>
	public AddressListWithTotal(byte addressCount, ushort[] logicalAddresses, Eui64Value[] macAddresses, byte total) {
		this.addressCount = addressCount;
		this.logicalAddresses = logicalAddresses;
		this.macAddresses = macAddresses;
		this.total = total;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.AddressCount);
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, (ushort)this.LogicalAddresses[i]);
		}
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_offset = this.MacAddresses[i].SerializeTo(_cgen_dest, _cgen_offset);
		}
		// The total byte comes after both lists and is independent of the count, so its position
		// moves with the count. With a count of 2, it lands after 1 + 4 bytes plus two MAC
		// entries.
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.Total);
		return _cgen_offset;
	}

	public static AddressListWithTotal FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static AddressListWithTotal FromBytesAt(byte[] data, int offset) {
		var result = new AddressListWithTotal();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out addressCount);
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out logicalAddresses[i]);
		}
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_offset = this.MacAddresses[i].DeserializeFrom(_cgen_src, _cgen_offset);
		}
		// The total is read last, from wherever the list loops left the offset, so the count must
		// be read correctly first for this byte to be found.
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out total);
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes++;
		_cgen_bytes += (int)Math.Min((int)this.AddressCount, 5)*2;
		for (var i=0; i<this.AddressCount && i<5; i++) {
			_cgen_bytes += this.MacAddresses[i].GetSerializedLength();
		}
		// This accounts for the trailing total byte.
		_cgen_bytes++;
		return _cgen_bytes;
	}

	public override string ToString() {
		var ret = "{";
		ret += "num_addresses: ";
		ret += "0x" + this.AddressCount.ToString("x2");
		ret += ", ";
		ret += "logical_address_list: ";
		var _cgen_1 = "[";
		uint i;		for (i = 0; i < this.AddressCount && i < 5; i++) {
			ret += _cgen_1;
			ret += "0x" + this.LogicalAddresses[i].ToString("x4");
			_cgen_1 = ", ";
		}
		ret += "]";
		ret += ", ";
		ret += "mac_address_list: ";
		var _cgen_2 = "[";
		for (i = 0; i < this.AddressCount && i < 5; i++) {
			ret += _cgen_2;
			ret += this.MacAddresses[i].ToString();
			_cgen_2 = ", ";
		}
		ret += "]";
		ret += ", ";
		ret += "total: ";
		ret += "0x" + this.Total.ToString("x2");
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Fixed 16-byte record with no count or length prefix.
/// </summary>
public class HashDigest : SerializableBase {
	public const uint DigestLength = 16;
	private byte[] digest;

	public byte[] Digest {
		get { return digest; }
		set { digest = value; }
	}

	/// <summary>
	/// The 16 zero bytes serve as the target for deserialize to fill in place.
	/// </summary>
	public HashDigest() {
		digest = new byte[16];
	}
	/// <summary>
	/// The array is stored by reference and must hold at least 16 bytes.
	/// </summary>
	public HashDigest(byte[] digest) {
		this.digest = digest;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		for (var i=0; i<16; i++) {
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, (byte)this.Digest[i]);
		}
		return _cgen_offset;
	}

	public static HashDigest FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static HashDigest FromBytesAt(byte[] data, int offset) {
		var result = new HashDigest();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		for (var i=0; i<16; i++) {
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out digest[i]);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Always 16, because the digest has a fixed length.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes += 16;
		return _cgen_bytes;
	}

	public override string ToString() {
		var ret = "{";
		ret += "hash_bytes: ";
		var _cgen_1 = "[";
		for (var i=0; i<16; i++) {
			ret += _cgen_1;
			ret += "0x" + this.Digest[i].ToString("x2");
			_cgen_1 = ", ";
		}
		ret += "]";
		ret += "}\n";
		return ret;
	}
}

/// <summary>
/// Four nested values written back to back in a fixed order, with no separators or lengths between
/// them.
/// </summary>
public class GeoTimeStamp : SerializableBase {
	private TimeStamp timeStamp;
	private FixedPointValue timeZone;
	private FixedPointValue latitude;
	private FixedPointValue longitude;

	public TimeStamp TimeStamp {
		get { return timeStamp; }
		set { timeStamp = value; }
	}
	public FixedPointValue TimeZone {
		get { return timeZone; }
		set { timeZone = value; }
	}
	public FixedPointValue Latitude {
		get { return latitude; }
		set { latitude = value; }
	}
	public FixedPointValue Longitude {
		get { return longitude; }
		set { longitude = value; }
	}

	/// <summary>
	/// Each nested value is created so deserialize has objects to read into.
	/// </summary>
	public GeoTimeStamp() {
		timeStamp = new TimeStamp();
		timeZone = new FixedPointValue();
		latitude = new FixedPointValue();
		longitude = new FixedPointValue();
	}
	public GeoTimeStamp(TimeStamp timeStamp, FixedPointValue timeZone, FixedPointValue latitude, FixedPointValue longitude) {
		this.timeStamp = timeStamp;
		this.timeZone = timeZone;
		this.latitude = latitude;
		this.longitude = longitude;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}
	/// <summary>
	/// The order is timestamp, time zone, latitude, longitude; deserialize and serialLength walk
	/// the same order, so reordering one of them alone misplaces every later field.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = this.TimeStamp.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = this.TimeZone.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = this.Latitude.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = this.Longitude.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static GeoTimeStamp FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static GeoTimeStamp FromBytesAt(byte[] data, int offset) {
		var result = new GeoTimeStamp();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = this.TimeStamp.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = this.TimeZone.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = this.Latitude.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = this.Longitude.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	/// <summary>
	/// The total is the sum of the nested sizes, each taken from that value's current state.
	/// </summary>
	public int serialLength() {
		var _cgen_bytes = 0;
		_cgen_bytes += this.TimeStamp.GetSerializedSize();
		_cgen_bytes += this.TimeZone.GetSerializedSize();
		_cgen_bytes += this.Latitude.GetSerializedSize();
		_cgen_bytes += this.Longitude.GetSerializedSize();
		return _cgen_bytes;
	}

	/// <summary>
	/// The nested ToString results are inserted unchanged into this one, under the labels dateTime,
	/// timezone, latitude and longitude.
	/// </summary>
	public override string ToString() {
		var ret = "{";
		ret += "dateTime: ";
		ret += this.TimeStamp.ToString();
		ret += ", ";
		ret += "timezone: ";
		ret += this.TimeZone.ToString();
		ret += ", ";
		ret += "latitude: ";
		ret += this.Latitude.ToString();
		ret += ", ";
		ret += "longitude: ";
		ret += this.Longitude.ToString();
		ret += "}\n";
		return ret;
	}
}
