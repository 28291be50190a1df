/*
 * Pairs a faceplate status value with a DeviceProfile and lays them out back to back: first the
 * status through EnumCodec, then the profile's own entry encoding. The length is the sum of both
 * parts, and the status size is taken from its current value. Deserialization fills an existing
 * profile object in place, so FromBytesAt relies on the default constructor having created one.
 */
using System.Text;

#pragma warning disable 169

public class FaceplateEntry : IRecordSerializer {
	private EnumCodec.TFaceplateStatus status;
	private DeviceProfile profile;

	public EnumCodec.TFaceplateStatus Status { get { return status; } set { status = value; } }
	public DeviceProfile Profile { get { return profile; } set { profile = value; } }
	
	public FaceplateEntry() {
		// ReadEntry fills this object rather than replacing it, so it must exist before
		// deserialize runs.
		profile = new DeviceProfile();
	}

	/// <summary>
	/// Passing a null profile here makes serialize, deserialize and serialLength throw.
	/// </summary>
	public FaceplateEntry(EnumCodec.TFaceplateStatus status, DeviceProfile profile) {
		this.status = status;
		this.profile = profile;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteFaceplateStatus(_cgen_dest, _cgen_offset, Status);
		_cgen_offset = Profile.WriteEntry(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static FaceplateEntry FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static FaceplateEntry FromBytesAt(byte[] data, int offset) {
		var result = new FaceplateEntry();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadFaceplateStatus(_cgen_src, _cgen_offset, out status);
		// This reads in the same order serialize writes, so the profile starts right after the
		// status bytes.
		_cgen_offset = Profile.ReadEntry(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		_cgen_tot_len += EnumCodec.GetFaceplateStatusSize(Status);
		_cgen_tot_len += Profile.EntryLength();
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(22354);
		sb += Status.ToString();
		sb += StringLookup.GetString(23589);
		sb += StringLookup.GetString(20156);
		sb += Profile.ToString();
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
