/*
 * Holds one 16-bit group id and moves it to and from a two-byte encoding through PrimitiveCodec;
 * ToBytes and FromBytes are the offset-0 shortcuts over serialize and deserialize.
 */
#pragma warning disable
public class GroupSelector : SerializableBase {
	public ushort GroupId { get { return groupId; } set { this.groupId = value; } }
	private ushort groupId;
	public GroupSelector() { }
	public GroupSelector(
		 ushort groupId
	) {
		this.groupId = groupId;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.GroupId);
		return _cgen_offset;
	}
	public static GroupSelector FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	/// <summary>
	/// The decoded instance is returned, but how far reading advanced is not; use deserialize
	/// directly for that.
	/// </summary>
	public static GroupSelector FromBytesAt(byte[] source, int offset) {
		GroupSelector _cgen_item = new GroupSelector();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.groupId);
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += 2;
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "group_logical: ";
		// Zero-padded to four hex digits: an id of 5 prints as 0x0005.
		_cgen_bldr += "0x" + this.GroupId.ToString("x4");
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
