/// <summary>
/// Collects nine power-stage readings and flags of mixed widths and packs them with no padding into
/// a 14-byte record. WriteTo and ReadFrom walk the fields in one fixed order, each codec call
/// returning the offset for the next, so the record can be embedded in a larger buffer. ToBytes and
/// FromBytes wrap them at offset 0. Any field that is added or resized must change WriteTo,
/// ReadFrom and GetSize together, or decoding will drift for every field after it.
/// </summary>
public class PowerStatus {
	private ushort acdcTempSensor;
	private byte dimmer3150Status;
	private byte pllIsLocked;
	private byte noEdgeDetected;
	private byte acdcSetpoint;
	private byte peakAcInput;
	private uint sumSquareAcInput;
	private byte primaryInBrownout;
	private short errorSignal;

	public ushort AcdcTempSensor { 
		get { return acdcTempSensor; }
		set { acdcTempSensor = value; }
	}
	public byte Dimmer3150Status { 
		get { return dimmer3150Status; }
		set { dimmer3150Status = value; }
	}
	public byte PllIsLocked { 
		get { return pllIsLocked; }
		set { pllIsLocked = value; }
	}
	public byte NoEdgeDetected { 
		get { return noEdgeDetected; }
		set { noEdgeDetected = value; }
	}
	public byte AcdcSetpoint { 
		get { return acdcSetpoint; }
		set { acdcSetpoint = value; }
	}
	public byte PeakAcInput { 
		get { return peakAcInput; }
		set { peakAcInput = value; }
	}
	public uint SumSquareAcInput { 
		get { return sumSquareAcInput; }
		set { sumSquareAcInput = value; }
	}
	public byte PrimaryInBrownout { 
		get { return primaryInBrownout; }
		set { primaryInBrownout = value; }
	}
	public short ErrorSignal { 
		get { return errorSignal; }
		set { errorSignal = value; }
	}
	public PowerStatus() {
	}
	/// <summary>
	/// Arguments map one-to-one onto the fields, in the same order WriteTo uses.
	/// </summary>
	public PowerStatus(ushort tempSensor, byte dimmerStatus, byte pllLocked, byte noEdge, byte setpoint, byte peakInput, uint sumSquareInput, byte inBrownout, short error) {
		acdcTempSensor = tempSensor;
		dimmer3150Status = dimmerStatus;
		pllIsLocked = pllLocked;
		noEdgeDetected = noEdge;
		acdcSetpoint = setpoint;
		peakAcInput = peakInput;
		sumSquareAcInput = sumSquareInput;
		primaryInBrownout = inBrownout;
		errorSignal = error;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	/// <summary>
	/// The resulting layout relative to offset is: temperature at 0–1, five single bytes at 2
	/// through 6, the 32-bit sum of squares at 7–10, the brownout byte at 11 and the error signal
	/// at 12–13. The 32-bit value starts on an odd offset because nothing is aligned.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, AcdcTempSensor);
		offset = PrimitiveCodec.WriteByte(buffer, offset, Dimmer3150Status);
		offset = PrimitiveCodec.WriteByte(buffer, offset, PllIsLocked);
		offset = PrimitiveCodec.WriteByte(buffer, offset, NoEdgeDetected);
		offset = PrimitiveCodec.WriteByte(buffer, offset, AcdcSetpoint);
		offset = PrimitiveCodec.WriteByte(buffer, offset, PeakAcInput);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, SumSquareAcInput);
		offset = PrimitiveCodec.WriteByte(buffer, offset, PrimaryInBrownout);
		offset = PrimitiveCodec.WriteInt16(buffer, offset, ErrorSignal);
		return offset;
	}
	public static PowerStatus FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static PowerStatus FromBytes(byte[] data, int offset) {
		PowerStatus result = new PowerStatus();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Decodes straight into the backing fields, in exactly the order WriteTo encodes. ErrorSignal
	/// is the only signed field read here.
	/// </summary>
	public int ReadFrom(byte[] data, int offset) {
		offset = PrimitiveCodec.ReadUInt16(data, offset, out acdcTempSensor);
		offset = PrimitiveCodec.ReadByte(data, offset, out dimmer3150Status);
		offset = PrimitiveCodec.ReadByte(data, offset, out pllIsLocked);
		offset = PrimitiveCodec.ReadByte(data, offset, out noEdgeDetected);
		offset = PrimitiveCodec.ReadByte(data, offset, out acdcSetpoint);
		offset = PrimitiveCodec.ReadByte(data, offset, out peakAcInput);
		offset = PrimitiveCodec.ReadUInt32(data, offset, out sumSquareAcInput);
		offset = PrimitiveCodec.ReadByte(data, offset, out primaryInBrownout);
		offset = PrimitiveCodec.ReadInt16(data, offset, out errorSignal);
		return offset;
	}
	/// <summary>
	/// Sums to 2 + 5 × 1 + 4 + 1 + 2 = 14 bytes.
	/// </summary>
	public int GetSize() {
		int ret = 0;
		ret += 2; // ACDC_TempSensor
		ret += 1; // k3150_dimmer_status
		ret += 1; // pllisLocked
		ret += 1; // noEdgeDetected
		ret += 1; // ACDC_setpoint
		ret += 1; // peakACInput
		ret += 4; // sumSquareACInput
		ret += 1; // primary_inBrownout
		ret += 2; // error_signal
		return ret;
	}
    /// <summary>
    /// Every field except ErrorSignal prints as 0x with two hex digits per byte of width, so
    /// SumSquareAcInput 65536 shows as 0x00010000. ErrorSignal prints in signed decimal, such as
    /// -2.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "ACDC_TempSensor: ";
        str += "0x" + AcdcTempSensor.ToString("x4");
        str += ", ";
        str += "k3150_dimmer_status: ";
        str += "0x" + Dimmer3150Status.ToString("x2");
        str += ", ";
        str += "pllisLocked: ";
        str += "0x" + PllIsLocked.ToString("x2");
        str += ", ";
        str += "noEdgeDetected: ";
        str += "0x" + NoEdgeDetected.ToString("x2");
        str += ", ";
        str += "ACDC_setpoint: ";
        str += "0x" + AcdcSetpoint.ToString("x2");
        str += ", ";
        str += "peakACInput: ";
        str += "0x" + PeakAcInput.ToString("x2");
        str += ", ";
        str += "sumSquareACInput: ";
        str += "0x" + SumSquareAcInput.ToString("x8");
        str += ", ";
        str += "primary_inBrownout: ";
        str += "0x" + PrimaryInBrownout.ToString("x2");
        str += ", ";
        str += "error_signal: ";
        str += ErrorSignal.ToString();
        str += "}\n";
        return str;
    }
}
