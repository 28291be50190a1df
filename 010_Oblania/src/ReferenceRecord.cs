/*
 * Wraps one ControllerConfig and delegates all encoding to it: WriteTo writes it, ReadFrom reads
 * it back in place, and GetSerialLength sizes it. The default constructor creates the payload so
 * FromBytesAt can deserialize into it. SubHeaderRecord wraps the same type through the same three
 * calls.
 */
using System.Text;

#pragma warning disable 169

public class ReferenceRecord : IRecordSerializer {
	private ControllerConfig payload;

	public ControllerConfig Payload { get { return payload; } set { payload = value; } }
	
	public ReferenceRecord() {
		// deserialize calls ReadFrom on this existing object, so it has to be created here.
		payload = new ControllerConfig();
	}

	/// <summary>
	/// Passing a null payload makes every serialization method throw.
	/// </summary>
	public ReferenceRecord(ControllerConfig payload) {
		this.payload = payload;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Payload.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static ReferenceRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static ReferenceRecord FromBytesAt(byte[] data, int offset) {
		var result = new ReferenceRecord();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Payload.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		_cgen_tot_len += Payload.GetSerialLength();
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(19113);
		sb += Payload.ToString();
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
