/*
 * Carries only a faceplate status and encodes it through EnumCodec, whose size call takes the
 * current status value. ToBytes allocates that many bytes and writes from offset 0, and
 * FromBytesAt decodes into a fresh instance.
 */
#pragma warning disable
public class FaceplateStatusMessage : SerializableBase {
	public EnumCodec.TFaceplateStatus Status { get { return status; } set { this.status = value; } }
	private EnumCodec.TFaceplateStatus status;
	/// <summary>
	/// The status holds the enum's default value until it is set or read.
	/// </summary>
	public FaceplateStatusMessage() { }
	public FaceplateStatusMessage(
		 EnumCodec.TFaceplateStatus status
	) {
		this.status = status;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteFaceplateStatus(_cgen_dest, _cgen_offset, this.Status);
		return _cgen_offset;
	}
	public static FaceplateStatusMessage FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static FaceplateStatusMessage FromBytesAt(byte[] source, int offset) {
		FaceplateStatusMessage _cgen_item = new FaceplateStatusMessage();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadFaceplateStatus(_cgen_src, _cgen_offset, out this.status);
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		// Because the size comes from EnumCodec for this particular status, ToBytes relies on it
		// matching what WriteFaceplateStatus writes for the same value.
		_bytecount += EnumCodec.GetFaceplateStatusSize(this.Status);
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "status: ";
		_cgen_bldr += this.Status.ToString();
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
