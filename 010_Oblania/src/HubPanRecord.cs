/// <summary>
/// A network (PAN) of a hub's data model (StoreHubPan, GetHubPanResponse): its own id, the id of
/// the network it serves, its PAN id, its channel, its extended PAN id and its name (a SegmentBlock, at most
/// 32 bytes). A hub that holds no PAN answers with the zero record (a zero id).
/// </summary>
public class HubPanRecord : IRecordSerializer {
	private FixedBlock16 id = new FixedBlock16();
	private FixedBlock16 networkId = new FixedBlock16();
	private ushort panId;
	private byte channel;
	private FixedBlock8 extendedPanId = new FixedBlock8();
	private SegmentBlock name = new SegmentBlock();

	public FixedBlock16 Id { get { return id; } set { id = value; } }
	public FixedBlock16 NetworkId { get { return networkId; } set { networkId = value; } }
	public ushort PanId { get { return panId; } set { panId = value; } }
	public byte Channel { get { return channel; } set { channel = value; } }
	public FixedBlock8 ExtendedPanId { get { return extendedPanId; } set { extendedPanId = value; } }
	public SegmentBlock Name { get { return name; } set { name = value; } }

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static HubPanRecord FromBytes(byte[] dat) {
		HubPanRecord val = new HubPanRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = id.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = networkId.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, panId);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, channel);
		_cgen_offset = extendedPanId.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = name.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = id.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = networkId.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out panId);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out channel);
		_cgen_offset = extendedPanId.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = name.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		return 2 * (int)FixedBlock16.BlockLength + 3 + (int)FixedBlock8.BlockLength + name.GetSerialLength();
	}
}
