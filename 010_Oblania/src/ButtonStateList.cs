/*
 * Holds a count byte and up to 32 per-button state bytes, encoded as the count followed by one
 * byte per counted button. Every loop and the length calculation stop at the smaller of Count and
 * MaxButtons, so sizing, writing, reading and printing cover the same entries. A count above 32 is
 * still written and read back unchanged in its own byte.
 */
#pragma warning disable
public class ButtonStateList : SerializableBase {
	public const uint MaxButtons = 32;
	public byte Count { get { return count; } set { this.count = value; } }
	private byte count;
	public byte[] States { get { return states; } set { this.states = value; } }
	private byte[] states;
	/// <summary>
	/// The 32-slot array lets deserialize store states in place for any count the loop allows.
	/// </summary>
	public ButtonStateList() {
		states = new byte[MaxButtons];
	}
	public ButtonStateList(
		 byte count
		,byte[] states
	) {
		this.count = count;
		this.states = states;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// The count byte comes first because deserialize needs it to know how many state bytes
		// follow.
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Count);
		for (int i = 0; i < this.Count && i < MaxButtons; i++) {
			_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.States[i]);
		}
		return _cgen_offset;
	}
	public static ButtonStateList FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static ButtonStateList FromBytesAt(byte[] source, int offset) {
		ButtonStateList _cgen_item = new ButtonStateList();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.count);
		for (int i = 0; i < this.Count && i < MaxButtons; i++) {
			_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.states[i]);
		}
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += 1;
		// For example, Count 5 gives 1 + 5 = 6 bytes, and Count 200 gives 1 + 32 = 33.
		_bytecount += 1 * (int)System.Math.Min(Count, MaxButtons);
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "num_buttons: ";
		_cgen_bldr += "0x" + this.Count.ToString("x2");
		_cgen_bldr += ", ";
		_cgen_bldr += "button_state: ";
		string __cgen_first3526 = "[";
		int i;
		for (i = 0; i < this.Count && i < MaxButtons; i++) {
			_cgen_bldr += __cgen_first3526;
			_cgen_bldr += "0x" + this.States[i].ToString("x2");
			__cgen_first3526 = ", ";
		}
		_cgen_bldr += "]";
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
