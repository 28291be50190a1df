/// <summary>
/// A hub's cloud provisioning (StoreHubProvisioning): the account it belongs to, the location and
/// network it serves (their ids), the network key, whether API authentication is on, the account's
/// API key, and whether the location is insecure. Text fields are SegmentBlocks (at most 32 bytes).
/// </summary>
public class HubProvisioningRecord : IRecordSerializer {
	private SegmentBlock accountId = new SegmentBlock();
	private FixedBlock16 locationId = new FixedBlock16();
	private FixedBlock16 networkId = new FixedBlock16();
	private FixedBlock16 networkKey = new FixedBlock16();
	private byte apiAuthentication;
	private SegmentBlock apiKey = new SegmentBlock();
	private byte insecure;

	public SegmentBlock AccountId { get { return accountId; } set { accountId = value; } }
	public FixedBlock16 LocationId { get { return locationId; } set { locationId = value; } }
	public FixedBlock16 NetworkId { get { return networkId; } set { networkId = value; } }
	public FixedBlock16 NetworkKey { get { return networkKey; } set { networkKey = value; } }
	public byte ApiAuthentication { get { return apiAuthentication; } set { apiAuthentication = value; } }
	public SegmentBlock ApiKey { get { return apiKey; } set { apiKey = value; } }
	public byte Insecure { get { return insecure; } set { insecure = value; } }

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static HubProvisioningRecord FromBytes(byte[] dat) {
		HubProvisioningRecord val = new HubProvisioningRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = accountId.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = locationId.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = networkId.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = networkKey.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, apiAuthentication);
		_cgen_offset = apiKey.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, insecure);
		return _cgen_offset;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = accountId.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = locationId.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = networkId.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = networkKey.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out apiAuthentication);
		_cgen_offset = apiKey.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out insecure);
		return _cgen_offset;
	}

	public int serialLength() {
		return accountId.GetSerialLength() + 3 * (int)FixedBlock16.BlockLength + 1 + apiKey.GetSerialLength() + 1;
	}
}
