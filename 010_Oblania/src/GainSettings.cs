/// <summary>
/// Stores a 16-bit gain and two single-byte settings and maps them to a 4-byte record: gain at
/// offsets 0–1, brownout threshold at 2 and the measurement byte at 3. ToBytes and FromBytes wrap
/// WriteTo and ReadFrom at offset 0. The offset-taking forms let the record be embedded in a larger
/// buffer, and each returns the offset four bytes on.
/// </summary>
public class GainSettings {
	private ushort gain;
	private byte brownoutThreshold;
	private byte measurementV;

	public ushort Gain { 
		get { return gain; }
		set { gain = value; }
	}
	public byte BrownoutThreshold { 
		get { return brownoutThreshold; }
		set { brownoutThreshold = value; }
	}
	public byte MeasurementV { 
		get { return measurementV; }
		set { measurementV = value; }
	}
	public GainSettings() {
	}
	public GainSettings(ushort gainValue, byte threshold, byte measurement) {
		gain = gainValue;
		brownoutThreshold = threshold;
		measurementV = measurement;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Gain);
		offset = PrimitiveCodec.WriteByte(buffer, offset, BrownoutThreshold);
		offset = PrimitiveCodec.WriteByte(buffer, offset, MeasurementV);
		return offset;
	}
	public static GainSettings FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static GainSettings FromBytes(byte[] data, int offset) {
		GainSettings result = new GainSettings();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Mixes a two-byte read with single-byte reads, so the order here must match WriteTo exactly
	/// or the gain and threshold bytes would shift.
	/// </summary>
	public int ReadFrom(byte[] data, int offset) {
		offset = PrimitiveCodec.ReadUInt16(data, offset, out gain);
		offset = PrimitiveCodec.ReadByte(data, offset, out brownoutThreshold);
		offset = PrimitiveCodec.ReadByte(data, offset, out measurementV);
		return offset;
	}
	public int GetSize() {
		int ret = 0;
		ret += 2; // gain
		ret += 1; // brownoutThresh
		ret += 1; // measurementV
		return ret;
	}
    /// <summary>
    /// Gain prints with four hex digits and the byte fields with two, so gain 256 shows as 0x0100
    /// and threshold 10 as 0x0a.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "gain: ";
        str += "0x" + Gain.ToString("x4");
        str += ", ";
        str += "brownoutThresh: ";
        str += "0x" + BrownoutThreshold.ToString("x2");
        str += ", ";
        str += "measurementV: ";
        str += "0x" + MeasurementV.ToString("x2");
        str += "}\n";
        return str;
    }
}
