/// <summary>
/// Holds a high pair and a low pair, each a 16-bit clock value and an 8-bit consecutive count, and
/// packs them into a 6-byte record. The layout interleaves the pairs: high clocks at offsets 0–1,
/// high count at 2, low clocks at 3–4 and low count at 5. This puts the low clock value on an odd
/// offset. WriteTo and ReadFrom walk the same order and return the advanced offset for chaining;
/// ToBytes and FromBytes are the offset-0 wrappers.
/// </summary>
public class LsnsClocks {
	private ushort highLsnsClocks;
	private byte highLsnsConsecutiveCounts;
	private ushort lowLsnsClocks;
	private byte lowLsnsConsecutiveCounts;

	public ushort HighLsnsClocks { 
		get { return highLsnsClocks; }
		set { highLsnsClocks = value; }
	}
	public byte HighLsnsConsecutiveCounts { 
		get { return highLsnsConsecutiveCounts; }
		set { highLsnsConsecutiveCounts = value; }
	}
	public ushort LowLsnsClocks { 
		get { return lowLsnsClocks; }
		set { lowLsnsClocks = value; }
	}
	public byte LowLsnsConsecutiveCounts { 
		get { return lowLsnsConsecutiveCounts; }
		set { lowLsnsConsecutiveCounts = value; }
	}
	public LsnsClocks() {
	}
	/// <summary>
	/// Argument order matches the serialized order, high pair then low pair.
	/// </summary>
	public LsnsClocks(ushort highClocks, byte highCounts, ushort lowClocks, byte lowCounts) {
		highLsnsClocks = highClocks;
		highLsnsConsecutiveCounts = highCounts;
		lowLsnsClocks = lowClocks;
		lowLsnsConsecutiveCounts = lowCounts;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, HighLsnsClocks);
		offset = PrimitiveCodec.WriteByte(buffer, offset, HighLsnsConsecutiveCounts);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, LowLsnsClocks);
		offset = PrimitiveCodec.WriteByte(buffer, offset, LowLsnsConsecutiveCounts);
		return offset;
	}
	public static LsnsClocks FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static LsnsClocks FromBytes(byte[] data, int offset) {
		LsnsClocks result = new LsnsClocks();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Reads into the backing fields in place, replacing any previous values; the returned offset
	/// is the input offset plus six.
	/// </summary>
	public int ReadFrom(byte[] data, int offset) {
		offset = PrimitiveCodec.ReadUInt16(data, offset, out highLsnsClocks);
		offset = PrimitiveCodec.ReadByte(data, offset, out highLsnsConsecutiveCounts);
		offset = PrimitiveCodec.ReadUInt16(data, offset, out lowLsnsClocks);
		offset = PrimitiveCodec.ReadByte(data, offset, out lowLsnsConsecutiveCounts);
		return offset;
	}
	public int GetSize() {
		int ret = 0;
		ret += 2; // high_lsns_clocks
		ret += 1; // high_lsns_consecutive_counts
		ret += 2; // low_lsns_clocks
		ret += 1; // low_lsns_consecutive_counts
		return ret;
	}
    /// <summary>
    /// Clock values print with four hex digits and counts with two, so a low count of 3 shows as
    /// 0x03.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "high_lsns_clocks: ";
        str += "0x" + HighLsnsClocks.ToString("x4");
        str += ", ";
        str += "high_lsns_consecutive_counts: ";
        str += "0x" + HighLsnsConsecutiveCounts.ToString("x2");
        str += ", ";
        str += "low_lsns_clocks: ";
        str += "0x" + LowLsnsClocks.ToString("x4");
        str += ", ";
        str += "low_lsns_consecutive_counts: ";
        str += "0x" + LowLsnsConsecutiveCounts.ToString("x2");
        str += "}\n";
        return str;
    }
}
