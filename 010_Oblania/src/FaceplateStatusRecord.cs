/*
 * Carries only a faceplate status value and encodes it with EnumCodec. ToBytes sizes the buffer
 * from GetFaceplateStatusSize for the held value, serialize writes the value at the offset, and
 * deserialize reads it straight into the field. It is the same status encoding that FaceplateEntry
 * writes first, without the profile that follows there.
 */
using System.Text;

#pragma warning disable 169

public class FaceplateStatusRecord : IRecordSerializer {
	private EnumCodec.TFaceplateStatus status;

	public EnumCodec.TFaceplateStatus Status { get { return status; } set { status = value; } }
	
	/// <summary>
	/// Status stays at its type's default until it is set or read.
	/// </summary>
	public FaceplateStatusRecord() {
	}

	public FaceplateStatusRecord(EnumCodec.TFaceplateStatus status) {
		this.status = status;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteFaceplateStatus(_cgen_dest, _cgen_offset, Status);
		return _cgen_offset;
	}

	public static FaceplateStatusRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static FaceplateStatusRecord FromBytesAt(byte[] data, int offset) {
		var result = new FaceplateStatusRecord();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadFaceplateStatus(_cgen_src, _cgen_offset, out status);
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		// The width is taken from the current Status, so it matches whatever WriteFaceplateStatus
		// emits for that value.
		_cgen_tot_len += EnumCodec.GetFaceplateStatusSize(Status);
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(22354);
		sb += Status.ToString();
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
