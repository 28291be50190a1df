/*
 * Pairs a 16-bit group id with a one-byte index and encodes them as three bytes, group id first
 * and index second. deserialize reads in that same order, so swapping either side breaks decoding
 * of existing data.
 */
#pragma warning disable
public class GroupIndex : SerializableBase {
	public ushort GroupId { get { return groupId; } set { this.groupId = value; } }
	private ushort groupId;
	public byte Index { get { return index; } set { this.index = value; } }
	private byte index;
	public GroupIndex() { }
	public GroupIndex(
		 ushort groupId
		,byte index
	) {
		this.groupId = groupId;
		this.index = index;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.GroupId);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Index);
		return _cgen_offset;
	}
	public static GroupIndex FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	/// <summary>
	/// Decodes into a new instance; the end offset from deserialize is not passed on.
	/// </summary>
	public static GroupIndex FromBytesAt(byte[] source, int offset) {
		GroupIndex _cgen_item = new GroupIndex();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.groupId);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.index);
		return _cgen_offset;
	}
	/// <summary>
	/// Two bytes for the group id plus one for the index; ToBytes allocates exactly this.
	/// </summary>
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += 2;
		_bytecount += 1;
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "group: ";
		// For example, group 0x0102 with index 7 prints as "{group: 0x0102, index: 0x07}" followed
		// by a newline.
		_cgen_bldr += "0x" + this.GroupId.ToString("x4");
		_cgen_bldr += ", ";
		_cgen_bldr += "index: ";
		_cgen_bldr += "0x" + this.Index.ToString("x2");
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
