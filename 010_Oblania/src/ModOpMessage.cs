/// <summary>
/// Encodes and decodes a status-tagged reply made of a status, a 16-bit code and, only when the
/// status is kModOpStatus_Success, a nested ModOpResponse payload. WriteTo, ReadFrom, GetSize and
/// ToString all branch on Status the same way, so payload bytes appear on the wire only for that
/// status. ToBytes sizes an array with GetSize before writing, and FromBytes creates an empty
/// instance before reading.
/// </summary>
public class ModOpMessage {
	private MmeCodec.ModOpStatus _status;
	private ushort _code;
	private int _value;

	public MmeCodec.ModOpStatus Status { get { return _status; } set { _status = value; } }
	public ushort Code { get { return _code; } set { _code = value; } }
	public ModOpResponse Payload { get { return _payload; } set { _payload = value; } }
	public int Value { get { return _value; } set { _value = value; } }

	/// <summary>
	/// The payload is created up front so that ReadFrom can decode into it in place, since the
	/// default constructor does not create one.
	/// </summary>
	private ModOpResponse _payload = new ModOpResponse();

	public ModOpMessage() {
	}
	public ModOpMessage(MmeCodec.ModOpStatus status, ushort code, ModOpResponse payload) : this() {
		_status = status;
		_code = code;
		_payload = payload;
	}
	public ModOpMessage(MmeCodec.ModOpStatus status, ushort code, int value) : this() {
		_status = status;
		_code = code;
		_value = value;
	}

	public byte[] ToBytes() {
		byte[] id = new byte[GetSize()];
		WriteTo(id, 0);
		return id;
	}

	public int WriteTo(byte[] buffer, int offset) {
		offset = MmeCodec.WriteModOpStatus(buffer, offset, Status);
		offset = BigEndianCodec.WriteUInt16LE(buffer, offset, Code);
		// For any status other than success the message ends after the code, so it is the status
		// bytes plus two.
		switch (Status) {
			case MmeCodec.ModOpStatus.kModOpStatus_Success:
				offset = Payload.WriteTo(buffer, offset);
				break;
		}
		return offset;
	}

	public static ModOpMessage FromBytes(byte[] buffer) {
		return FromBytes(buffer, 0);
	}

	public static ModOpMessage FromBytes(byte[] buffer, int offset) {
		ModOpMessage obj = new ModOpMessage();
		obj.ReadFrom(buffer, offset);
		return obj;
	}

	public int ReadFrom(byte[] buffer, int offset) {
		offset = MmeCodec.ReadModOpStatus(buffer, offset, out _status);
		offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out _code);
		// Status has to be decoded first because it decides whether payload bytes follow; for
		// other statuses Payload keeps whatever it held before.
		switch (Status) {
			case MmeCodec.ModOpStatus.kModOpStatus_Success:
				offset = Payload.ReadFrom(buffer, offset);
				break;
		}
		return offset;
	}

	public int GetSize() {
		int length = 0;
		length += MmeCodec.GetModOpStatusSize(Status);
		// These are the two bytes of the 16-bit Code.
		length += 2;
		switch (Status) {
			case MmeCodec.ModOpStatus.kModOpStatus_Success:
				length += Payload.GetSize();
				break;
		}
		return length;
	}

	public override string ToString() {
		string buf = StringLookup.GetString(23614);
		buf += StringLookup.GetString(72856);
		buf += ((Status)).ToString();
		buf += StringLookup.GetString(23589);
		buf += StringLookup.GetString(73715);
		buf = buf + StringLookup.GetString(23326) + Code.ToString(StringLookup.GetString(23325));
		buf += StringLookup.GetString(23589);
		switch (Status) {
			case MmeCodec.ModOpStatus.kModOpStatus_Success: {
					buf += StringLookup.GetString(71701);
					buf += Payload.ToString();
					break;
				}
		}
		buf += StringLookup.GetString(24020);
		return buf;
	}
}
