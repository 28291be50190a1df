/// <summary>
/// Holds two 32-bit values, a checked count and an average, plus a 16-bit duty value, and maps them
/// to a 10-byte record: count at offsets 0–3, average at 4–7 and duty at 8–9. VfBank chains four of
/// these by passing each returned offset to the next entry's WriteTo or ReadFrom.
/// </summary>
public class VfStatus {
	private uint numVfsChecked;
	private uint vfAverage;
	private ushort buckDuty;

	public uint NumVfsChecked { 
		get { return numVfsChecked; }
		set { numVfsChecked = value; }
	}
	public uint VfAverage { 
		get { return vfAverage; }
		set { vfAverage = value; }
	}
	public ushort BuckDuty { 
		get { return buckDuty; }
		set { buckDuty = value; }
	}
	public VfStatus() {
	}
	public VfStatus(uint checkedCount, uint average, ushort duty) {
		numVfsChecked = checkedCount;
		vfAverage = average;
		buckDuty = duty;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, NumVfsChecked);
		offset = PrimitiveCodec.WriteUInt32(buffer, offset, VfAverage);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, BuckDuty);
		return offset;
	}
	public static VfStatus FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static VfStatus FromBytes(byte[] data, int offset) {
		VfStatus result = new VfStatus();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Fills the fields in place, which is how VfBank's pre-built entries receive decoded data.
	/// </summary>
	public int ReadFrom(byte[] data, int offset) {
		offset = PrimitiveCodec.ReadUInt32(data, offset, out numVfsChecked);
		offset = PrimitiveCodec.ReadUInt32(data, offset, out vfAverage);
		offset = PrimitiveCodec.ReadUInt16(data, offset, out buckDuty);
		return offset;
	}
	public int GetSize() {
		int ret = 0;
		ret += 4; // numVfsChecked
		ret += 4; // vfAverage
		ret += 2; // buck_duty
		return ret;
	}
    /// <summary>
    /// The 32-bit values print with eight hex digits, so an average of 500 shows as 0x000001f4.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "numVfsChecked: ";
        str += "0x" + NumVfsChecked.ToString("x8");
        str += ", ";
        str += "vfAverage: ";
        str += "0x" + VfAverage.ToString("x8");
        str += ", ";
        str += "buck_duty: ";
        str += "0x" + BuckDuty.ToString("x4");
        str += "}\n";
        return str;
    }
}
