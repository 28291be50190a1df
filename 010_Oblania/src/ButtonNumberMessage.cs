/*
 * Carries one 32-bit button number, encoded as exactly four bytes through PrimitiveCodec; ToBytes
 * and FromBytes wrap serialize and deserialize at offset 0.
 */
#pragma warning disable
public class ButtonNumberMessage : SerializableBase {
	public uint ButtonNum { get { return buttonNum; } set { this.buttonNum = value; } }
	private uint buttonNum;
	public ButtonNumberMessage() { }
	public ButtonNumberMessage(
		 uint buttonNum
	) {
		this.buttonNum = buttonNum;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.ButtonNum);
		return _cgen_offset;
	}
	public static ButtonNumberMessage FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	/// <summary>
	/// The end offset returned by deserialize is dropped here, so callers that need to know how far
	/// reading went should call deserialize themselves.
	/// </summary>
	public static ButtonNumberMessage FromBytesAt(byte[] source, int offset) {
		ButtonNumberMessage _cgen_item = new ButtonNumberMessage();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.buttonNum);
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += 4;
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "buttonNum: ";
		// Pads to eight lowercase hex digits, so ButtonNum 10 prints as "{buttonNum: 0x0000000a}"
		// plus a newline.
		_cgen_bldr += "0x" + this.ButtonNum.ToString("x8");
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
