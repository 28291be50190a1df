/// <summary>
/// The window sent after a lamp state or keypad command (SetTargetWindow): the target's id, the area
/// (left, top, right, bottom), then the first and second ranges (minimum, maximum each).
/// </summary>
public class TargetWindowRecord : IRecordSerializer {
	private ushort targetId;
	private ushort left;
	private ushort top;
	private ushort right;
	private ushort bottom;
	private Range first = new Range();
	private Range second = new Range();

	public ushort TargetId { get { return targetId; } set { targetId = value; } }
	public ushort Left { get { return left; } set { left = value; } }
	public ushort Top { get { return top; } set { top = value; } }
	public ushort Right { get { return right; } set { right = value; } }
	public ushort Bottom { get { return bottom; } set { bottom = value; } }
	public Range First { get { return first; } set { first = value; } }
	public Range Second { get { return second; } set { second = value; } }

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	public static TargetWindowRecord FromBytes(byte[] dat) {
		TargetWindowRecord val = new TargetWindowRecord();
		val.deserialize(dat, 0);
		return val;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, targetId);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, left);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, top);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, right);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, bottom);
		_cgen_offset = first.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = second.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out targetId);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out left);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out top);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out right);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out bottom);
		_cgen_offset = first.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = second.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		return 5 * 2 + first.GetSize() + second.GetSize();
	}
}
