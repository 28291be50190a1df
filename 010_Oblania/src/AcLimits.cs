/// <summary>
/// Holds two 16-bit values, nominal and minimum, and converts them to and from a 4-byte record,
/// with nominal at offset 0 and minimum at offset 2. ToBytes sizes a buffer with GetSize and fills
/// it through WriteTo. FromBytes builds an empty instance and fills it through ReadFrom. The write
/// and read orders must stay identical for a round trip to return the same values.
/// </summary>
public class AcLimits {
	private ushort nominalAc;
	private ushort minAc;

	public ushort NominalAc { 
		get { return nominalAc; }
		set { nominalAc = value; }
	}
	public ushort MinAc { 
		get { return minAc; }
		set { minAc = value; }
	}
	public AcLimits() {
	}
	public AcLimits(ushort nominal, ushort min) {
		nominalAc = nominal;
		minAc = min;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, NominalAc);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, MinAc);
		return offset;
	}
	public static AcLimits FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static AcLimits FromBytes(byte[] data, int offset) {
		AcLimits result = new AcLimits();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Reads straight into the backing fields and returns the offset four bytes on, so a caller can
	/// chain the next record.
	/// </summary>
	public int ReadFrom(byte[] data, int offset) {
		offset = PrimitiveCodec.ReadUInt16(data, offset, out nominalAc);
		offset = PrimitiveCodec.ReadUInt16(data, offset, out minAc);
		return offset;
	}
	public int GetSize() {
		int ret = 0;
		ret += 2; // nominal_ac
		ret += 2; // min_ac
		return ret;
	}
    public override string ToString() {
        string str = "{";
        str += "nominal_ac: ";
        str += "0x" + NominalAc.ToString("x4");
        str += ", ";
        str += "min_ac: ";
        str += "0x" + MinAc.ToString("x4");
        str += "}\n";
        return str;
    }
}
