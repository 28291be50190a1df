/*
 * Wraps a single TDistributedControllerConfigHeader value and serializes it entirely through
 * EnumCodec's write, read and size helpers. ToBytes sizes the buffer from the held value, so the
 * encoded width may depend on which value is held. deserialize stores straight into the header
 * field through an out parameter.
 */
using System.Text;

#pragma warning disable 169

public class ControllerConfigRecord : IRecordSerializer {
	private EnumCodec.TDistributedControllerConfigHeader header;

	public EnumCodec.TDistributedControllerConfigHeader Header { get { return header; } set { header = value; } }
	
	/// <summary>
	/// Header stays at its type's default until it is set or read.
	/// </summary>
	public ControllerConfigRecord() {
	}

	public ControllerConfigRecord(EnumCodec.TDistributedControllerConfigHeader header) {
		this.header = header;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteDistributedControllerConfigHeader(_cgen_dest, _cgen_offset, Header);
		return _cgen_offset;
	}

	public static ControllerConfigRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static ControllerConfigRecord FromBytesAt(byte[] data, int offset) {
		var result = new ControllerConfigRecord();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadDistributedControllerConfigHeader(_cgen_src, _cgen_offset, out header);
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		// The size comes from the current Header. Changing Header between this call and serialize
		// inside ToBytes would leave the buffer sized for the old value.
		_cgen_tot_len += EnumCodec.DistributedControllerConfigHeaderSize(Header);
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(32293);
		sb += Header.ToString();
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
