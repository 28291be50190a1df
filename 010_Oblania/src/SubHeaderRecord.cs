using System.Text;

#pragma warning disable 169

/// <summary>
/// Wraps one ControllerConfig and passes every step to it: serialize calls WriteTo, deserialize
/// calls ReadFrom on the existing object, and serialLength returns GetSerialLength. ToBytes
/// allocates that many bytes and writes from offset zero. FromBytesAt depends on the default
/// constructor to supply the config it reads into.
/// </summary>
public class SubHeaderRecord : IRecordSerializer {
	private ControllerConfig config;

	public ControllerConfig Config { get { return config; } set { config = value; } }
	
	public SubHeaderRecord() {
		// ReadFrom fills this object in place, so FromBytesAt fails without it.
		config = new ControllerConfig();
	}

	/// <summary>
	/// Passing a null config makes serialize, deserialize and serialLength throw.
	/// </summary>
	public SubHeaderRecord(ControllerConfig config) {
		this.config = config;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Config.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static SubHeaderRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static SubHeaderRecord FromBytesAt(byte[] data, int offset) {
		var result = new SubHeaderRecord();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Config.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		_cgen_tot_len += Config.GetSerialLength();
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(19113);
		sb += Config.ToString();
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
