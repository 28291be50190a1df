/*
 * Pairs a faceplate status with a DeviceInfoV2 configuration and encodes them back to back: the
 * status through EnumCodec, then the configuration through its own Serialize. Decoding mirrors
 * this order, so the status bytes are consumed before the configuration starts reading. The status
 * width comes from EnumCodec for the current status value.
 */
#pragma warning disable
public class FaceplateConfigMessage : SerializableBase {
	public EnumCodec.TFaceplateStatus Status { get { return status; } set { this.status = value; } }
	private EnumCodec.TFaceplateStatus status;
	public DeviceInfoV2 Config { get { return config; } set { this.config = value; } }
	private DeviceInfoV2 config;
	/// <summary>
	/// Creates the DeviceInfoV2 up front because deserialize fills the existing configuration
	/// rather than making a new one.
	/// </summary>
	public FaceplateConfigMessage() {
		config = new DeviceInfoV2();
	}
	public FaceplateConfigMessage(
		 EnumCodec.TFaceplateStatus status
		,DeviceInfoV2 config
	) {
		this.status = status;
		this.config = config;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteFaceplateStatus(_cgen_dest, _cgen_offset, this.Status);
		_cgen_offset = this.Config.Serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}
	public static FaceplateConfigMessage FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static FaceplateConfigMessage FromBytesAt(byte[] source, int offset) {
		FaceplateConfigMessage _cgen_item = new FaceplateConfigMessage();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadFaceplateStatus(_cgen_src, _cgen_offset, out this.status);
		_cgen_offset = this.Config.Deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		// The status size is asked of EnumCodec with the current value rather than taken as a
		// fixed count, so it reflects whatever Status holds when sizing runs.
		_bytecount += EnumCodec.GetFaceplateStatusSize(this.Status);
		_bytecount += this.Config.SerialLength();
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "status: ";
		_cgen_bldr += this.Status.ToString();
		_cgen_bldr += ", ";
		_cgen_bldr += "cfg: ";
		_cgen_bldr += this.Config.ToString();
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
