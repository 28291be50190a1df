/// <summary>
/// The ids of objects a network (PAN) of a hub's data model holds (StorePanObjects,
/// GetPanObjectsResponse): the PAN's own id, how many ids follow (at most
/// ItemCapacity), then the ids (16 bytes each).
/// </summary>
public class ObjectIdsRecord : IRecordSerializer {
	public const uint ItemCapacity = 10u;
	private FixedBlock16 pan = new FixedBlock16();
	private byte count;
	private FixedBlock16[] ids = new FixedBlock16[ItemCapacity];

	public FixedBlock16 Pan { get { return pan; } set { pan = value; } }
	public byte Count { get { return count; } set { count = value; } }
	public FixedBlock16[] Ids { get { return ids; } set { ids = value; } }

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static ObjectIdsRecord FromBytes(byte[] dat) {
		ObjectIdsRecord val = new ObjectIdsRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = pan.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, count);
		for (int i = 0; i < count && i < ItemCapacity; i++) {
			_cgen_offset = ids[i].WriteTo(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = pan.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
		for (int i = 0; i < count && i < ItemCapacity; i++) {
			ids[i] = new FixedBlock16();
			_cgen_offset = ids[i].ReadFrom(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		return (int)FixedBlock16.BlockLength + 1 + (int)System.Math.Min((uint)count, ItemCapacity) * (int)FixedBlock16.BlockLength;
	}
}
