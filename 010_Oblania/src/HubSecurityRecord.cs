/// <summary>
/// A hub's security setting (StoreHubSecurity): the pre-shared link key, the location and network
/// it serves (their ids), the network key, then whether the installation is secure, whether the
/// account's API kind is the legacy low security one, and whether the location is insecure. The
/// link key is a SegmentBlock (at most 32 bytes).
/// </summary>
public class HubSecurityRecord : IRecordSerializer {
	private SegmentBlock preSharedLinkKey = new SegmentBlock();
	private FixedBlock16 locationId = new FixedBlock16();
	private FixedBlock16 networkId = new FixedBlock16();
	private FixedBlock16 networkKey = new FixedBlock16();
	private byte secure;
	private byte legacyLowSecurity;
	private byte insecure;

	public SegmentBlock PreSharedLinkKey { get { return preSharedLinkKey; } set { preSharedLinkKey = value; } }
	public FixedBlock16 LocationId { get { return locationId; } set { locationId = value; } }
	public FixedBlock16 NetworkId { get { return networkId; } set { networkId = value; } }
	public FixedBlock16 NetworkKey { get { return networkKey; } set { networkKey = value; } }
	public byte Secure { get { return secure; } set { secure = value; } }
	public byte LegacyLowSecurity { get { return legacyLowSecurity; } set { legacyLowSecurity = value; } }
	public byte Insecure { get { return insecure; } set { insecure = value; } }

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static HubSecurityRecord FromBytes(byte[] dat) {
		HubSecurityRecord val = new HubSecurityRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = preSharedLinkKey.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = locationId.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = networkId.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = networkKey.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, secure);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, legacyLowSecurity);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, insecure);
		return _cgen_offset;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = preSharedLinkKey.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = locationId.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = networkId.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = networkKey.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out secure);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out legacyLowSecurity);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out insecure);
		return _cgen_offset;
	}

	public int serialLength() {
		return preSharedLinkKey.GetSerialLength() + 3 * (int)FixedBlock16.BlockLength + 3;
	}
}
