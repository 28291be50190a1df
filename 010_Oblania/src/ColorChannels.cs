/// <summary>
/// Packs four 16-bit channel values (red, green, blue and white) into an 8-byte record and back, in
/// that fixed order at offsets 0, 2, 4 and 6. Writing and reading each pass an offset through one
/// PrimitiveCodec call per channel and return the final offset, so a ColorChannels can sit inside a
/// larger buffer. ToBytes and FromBytes are the standalone forms starting at offset 0.
/// </summary>
public class ColorChannels {
	private ushort red;
	private ushort green;
	private ushort blue;
	private ushort white;

	public ushort Red { 
		get { return red; }
		set { red = value; }
	}
	public ushort Green { 
		get { return green; }
		set { green = value; }
	}
	public ushort Blue { 
		get { return blue; }
		set { blue = value; }
	}
	public ushort White { 
		get { return white; }
		set { white = value; }
	}
	public ColorChannels() {
	}
	public ColorChannels(ushort r, ushort g, ushort b, ushort w) {
		red = r;
		green = g;
		blue = b;
		white = w;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Red);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Green);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Blue);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, White);
		return offset;
	}
	public static ColorChannels FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static ColorChannels FromBytes(byte[] data, int offset) {
		ColorChannels result = new ColorChannels();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Overwrites all four fields of this instance in the same order WriteTo emits them; reordering
	/// either method alone would swap channels on a round trip.
	/// </summary>
	public int ReadFrom(byte[] data, int offset) {
		offset = PrimitiveCodec.ReadUInt16(data, offset, out red);
		offset = PrimitiveCodec.ReadUInt16(data, offset, out green);
		offset = PrimitiveCodec.ReadUInt16(data, offset, out blue);
		offset = PrimitiveCodec.ReadUInt16(data, offset, out white);
		return offset;
	}
	public int GetSize() {
		int ret = 0;
		ret += 2; // red
		ret += 2; // green
		ret += 2; // blue
		ret += 2; // white
		return ret;
	}
    /// <summary>
    /// Prints each channel as 0x plus four lowercase hex digits, so red 4095 becomes 0x0fff. The
    /// trailing newline is kept when this text is nested in another record's string.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "red: ";
        str += "0x" + Red.ToString("x4");
        str += ", ";
        str += "green: ";
        str += "0x" + Green.ToString("x4");
        str += ", ";
        str += "blue: ";
        str += "0x" + Blue.ToString("x4");
        str += ", ";
        str += "white: ";
        str += "0x" + White.ToString("x4");
        str += "}\n";
        return str;
    }
}
