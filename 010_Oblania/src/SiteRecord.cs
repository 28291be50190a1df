/// <summary>
/// Stores a site byte, a string byte and a 16-bit value, and maps them to a 4-byte record: site at
/// offset 0, string at 1 and the 16-bit value at 2–3. WriteTo and ReadFrom keep that order and
/// return the offset after the record. Several records can therefore be laid end to end by passing
/// each result to the next call.
/// </summary>
public class SiteRecord {
	private byte site;
	private byte ledString;
	private ushort vf;

	public byte Site { 
		get { return site; }
		set { site = value; }
	}
	public byte LedString { 
		get { return ledString; }
		set { ledString = value; }
	}
	public ushort Vf { 
		get { return vf; }
		set { vf = value; }
	}
	public SiteRecord() {
	}
	public SiteRecord(byte siteIndex, byte stringIndex, ushort forwardVoltage) {
		site = siteIndex;
		ledString = stringIndex;
		vf = forwardVoltage;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteByte(buffer, offset, Site);
		offset = PrimitiveCodec.WriteByte(buffer, offset, LedString);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Vf);
		return offset;
	}
	public static SiteRecord FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static SiteRecord FromBytes(byte[] data, int offset) {
		SiteRecord result = new SiteRecord();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Overwrites the three fields in place; to read two consecutive records, call ReadFrom again
	/// with the returned offset.
	/// </summary>
	public int ReadFrom(byte[] data, int offset) {
		offset = PrimitiveCodec.ReadByte(data, offset, out site);
		offset = PrimitiveCodec.ReadByte(data, offset, out ledString);
		offset = PrimitiveCodec.ReadUInt16(data, offset, out vf);
		return offset;
	}
	public int GetSize() {
		int ret = 0;
		ret += 1; // site
		ret += 1; // led_string
		ret += 2; // vf
		return ret;
	}
    /// <summary>
    /// The 16-bit value prints with four hex digits, so 1200 shows as 0x04b0.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "site: ";
        str += "0x" + Site.ToString("x2");
        str += ", ";
        str += "led_string: ";
        str += "0x" + LedString.ToString("x2");
        str += ", ";
        str += "vf: ";
        str += "0x" + Vf.ToString("x4");
        str += "}\n";
        return str;
    }
}
