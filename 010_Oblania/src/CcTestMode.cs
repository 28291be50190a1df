/// <summary>
/// Wraps one CcTestLogConfig as a message payload; its bytes come from CcTestLogConfig.
/// </summary>
public class CcTestMode : IGroupCodec {

	private CcTestLogConfig flag;

	public CcTestLogConfig Flag {
		get { return flag; }
		set { flag = value; }
	}

	public CcTestMode() {
		flag = new CcTestLogConfig();
	}

	public CcTestMode(CcTestLogConfig value) {
		flag = value;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		// SerialLength sizes the buffer, so it must equal what Serialize writes.
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// The offset after the flag is returned so records can be packed back to back.
		offset = Flag.WriteTo(buffer, offset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static CcTestMode FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static CcTestMode FromBytesAt(byte[] buffer, int offset) {
		// Flag is created by the default constructor, so Deserialize reads into an existing
		// object.
		CcTestMode result = new CcTestMode();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = Flag.ReadFrom(buffer, offset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += Flag.GetSize();
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "cc_test_mode: ";
		text += Flag.ToString();
		text += "}\n";
		return text;
	}

}
