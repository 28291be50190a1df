/// <summary>
/// Wraps one MmeCodec.HostActionReq as a message and leaves its encoding, decoding and sizing
/// entirely to MmeCodec. ToBytes allocates an array of GetSize bytes and fills it through WriteTo,
/// while FromBytes creates an empty instance and fills it through ReadFrom.
/// </summary>
public class HostActionMessage {
	private MmeCodec.HostActionReq _request;

	public MmeCodec.HostActionReq Request { get { return _request; } set { _request = value; } }

	public HostActionMessage() {
	}
	public HostActionMessage(MmeCodec.HostActionReq request) : this() {
		_request = request;
	}

	public byte[] ToBytes() {
		// The array is sized before writing, so the size MmeCodec reports for Request must equal
		// the number of bytes it writes.
		byte[] id = new byte[GetSize()];
		WriteTo(id, 0);
		return id;
	}

	public int WriteTo(byte[] buffer, int offset) {
		offset = MmeCodec.WriteHostActionReq(buffer, offset, Request);
		return offset;
	}

	public static HostActionMessage FromBytes(byte[] buffer) {
		return FromBytes(buffer, 0);
	}

	public static HostActionMessage FromBytes(byte[] buffer, int offset) {
		HostActionMessage obj = new HostActionMessage();
		obj.ReadFrom(buffer, offset);
		return obj;
	}

	public int ReadFrom(byte[] buffer, int offset) {
		// Decoding goes straight into the backing field and replaces any Request set earlier.
		offset = MmeCodec.ReadHostActionReq(buffer, offset, out _request);
		return offset;
	}

	public int GetSize() {
		int length = 0;
		length += MmeCodec.GetHostActionReqSize(Request);
		return length;
	}

	public override string ToString() {
		string buf = StringLookup.GetString(23614);
		buf += StringLookup.GetString(71895);
		buf += ((Request)).ToString();
		buf += StringLookup.GetString(24020);
		return buf;
	}
}
