/// <summary>
/// Carries one VfBank plus two status bytes, serialized as the bank's 40 bytes followed by the
/// checking flag at relative offset 40 and the unstable-status byte at 41, for 42 bytes in all. The
/// bank is written and read by its own WriteTo and ReadFrom, which return the offset where the two
/// bytes continue. The default constructor creates the bank so ReadFrom has an object to fill. The
/// three-argument constructor stores the given bank, which must be non-null before any
/// serialization.
/// </summary>
public class EmitterStats {
	private VfBank ebiStats;
	private byte vfCheckingEnabled;
	private byte acUnstableStatus;

	public VfBank EbiStats { 
		get { return ebiStats; }
		set { ebiStats = value; }
	}
	public byte VfCheckingEnabled { 
		get { return vfCheckingEnabled; }
		set { vfCheckingEnabled = value; }
	}
	public byte AcUnstableStatus { 
		get { return acUnstableStatus; }
		set { acUnstableStatus = value; }
	}
	public EmitterStats() {
		ebiStats = new VfBank();
	}
	public EmitterStats(VfBank stats, byte checkingEnabled, byte unstableStatus) {
		ebiStats = stats;
		vfCheckingEnabled = checkingEnabled;
		acUnstableStatus = unstableStatus;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
		offset = EbiStats.WriteTo(buffer, offset);
		offset = PrimitiveCodec.WriteByte(buffer, offset, VfCheckingEnabled);
		offset = PrimitiveCodec.WriteByte(buffer, offset, AcUnstableStatus);
		return offset;
	}
	public static EmitterStats FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	/// <summary>
	/// Fills a fresh instance, so the bank allocated by the default constructor is the one that
	/// receives the decoded entries.
	/// </summary>
	public static EmitterStats FromBytes(byte[] data, int offset) {
		EmitterStats result = new EmitterStats();
		result.ReadFrom(data, offset);
		return result;
	}
	public int ReadFrom(byte[] data, int offset) {
		offset = EbiStats.ReadFrom(data, offset);
		offset = PrimitiveCodec.ReadByte(data, offset, out vfCheckingEnabled);
		offset = PrimitiveCodec.ReadByte(data, offset, out acUnstableStatus);
		return offset;
	}
	public int GetSize() {
		int ret = 0;
		ret += EbiStats.GetSize();
		ret += 1; // vf_checking_enabled
		ret += 1; // ac_unstable_status
		return ret;
	}
    public override string ToString() {
        string str = "{";
        str += "emitter_EBI_stats: ";
        str += EbiStats.ToString();
        str += ", ";
        str += "vf_checking_enabled: ";
        str += "0x" + VfCheckingEnabled.ToString("x2");
        str += ", ";
        str += "ac_unstable_status: ";
        str += "0x" + AcUnstableStatus.ToString("x2");
        str += "}\n";
        return str;
    }
}
