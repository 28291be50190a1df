/// <summary>
/// An object of a network (PAN) of a hub's data model (StorePanObject): the PAN's id, the object's own id,
/// its kind (TPanObjectKind) and a mode byte of the kind's, option flags, the ids of the object it belongs
/// to (Owner), of the object it points at (Link), of the object it is related through (Relation) and of the
/// installation item it stands for (Source), three numbers and a 32-bit value, three texts (SegmentBlocks,
/// at most 32 bytes each) and up to 32 words. Which field holds what is the kind's (008's DeviceGateway
/// objects say it for each).
/// </summary>
public class PanObjectRecord : IRecordSerializer {
	private FixedBlock16 pan = new FixedBlock16();
	private FixedBlock16 id = new FixedBlock16();
	private byte kind;
	private byte mode;
	private byte options;
	private FixedBlock16 owner = new FixedBlock16();
	private FixedBlock16 link = new FixedBlock16();
	private FixedBlock16 relation = new FixedBlock16();
	private FixedBlock16 source = new FixedBlock16();
	private ushort address;
	private ushort number;
	private ushort extra;
	private uint value;
	private SegmentBlock name = new SegmentBlock();
	private SegmentBlock text = new SegmentBlock();
	private SegmentBlock label = new SegmentBlock();
	private CountedWords words = new CountedWords();

	public FixedBlock16 Pan { get { return pan; } set { pan = value; } }
	public FixedBlock16 Id { get { return id; } set { id = value; } }
	public byte Kind { get { return kind; } set { kind = value; } }
	public byte Mode { get { return mode; } set { mode = value; } }
	public byte Options { get { return options; } set { options = value; } }
	public FixedBlock16 Owner { get { return owner; } set { owner = value; } }
	public FixedBlock16 Link { get { return link; } set { link = value; } }
	public FixedBlock16 Relation { get { return relation; } set { relation = value; } }
	public FixedBlock16 Source { get { return source; } set { source = value; } }
	public ushort Address { get { return address; } set { address = value; } }
	public ushort Number { get { return number; } set { number = value; } }
	public ushort Extra { get { return extra; } set { extra = value; } }
	public uint Value { get { return this.value; } set { this.value = value; } }
	public SegmentBlock Name { get { return name; } set { name = value; } }
	public SegmentBlock Text { get { return text; } set { text = value; } }
	public SegmentBlock Label { get { return label; } set { label = value; } }
	public CountedWords Words { get { return words; } set { words = value; } }

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static PanObjectRecord FromBytes(byte[] dat) {
		PanObjectRecord val = new PanObjectRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = pan.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = id.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, kind);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, mode);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, options);
		_cgen_offset = owner.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = link.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = relation.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = source.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, address);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, number);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, extra);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, value);
		_cgen_offset = name.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = text.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = label.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = words.serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = pan.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = id.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out kind);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out mode);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out options);
		_cgen_offset = owner.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = link.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = relation.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = source.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out address);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out number);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out extra);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out value);
		_cgen_offset = name.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = text.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = label.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = words.deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		return 6 * (int)FixedBlock16.BlockLength + 3 + 6 + 4 + name.GetSerialLength() + text.GetSerialLength() + label.GetSerialLength() + words.serialLength();
	}
}

/// <summary>The kinds of the objects of a hub's data model (PanObjectRecord.Kind).</summary>
public enum TPanObjectKind : byte {
	Hub = 1, Group = 2, AddressSet = 3, Lamp = 4, KeypadProxy = 5, KeypadGroup = 6, ButtonGroup = 7, DimmingGroup = 8, Target = 9, SceneTarget = 10
}
