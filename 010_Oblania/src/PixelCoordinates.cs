/// <summary>
/// Holds five signed 16-bit x samples and five y samples and serializes them as a 20-byte record.
/// All x values come first at offsets 0 to 9, then all y values at 10 to 19, rather than as
/// interleaved pairs. Loop bounds come from XLength and YLength, not from the arrays' lengths, so
/// arrays passed to the two-argument constructor or the setters need at least five elements each.
/// </summary>
public class PixelCoordinates {
    public const uint XLength = 5;
    public const uint YLength = 5;
	private short[] xSamples;
	private short[] ySamples;

	public short[] XSamples { 
		get { return xSamples; }
		set { xSamples = value; }
	}
	public short[] YSamples { 
		get { return ySamples; }
		set { ySamples = value; }
	}
	public PixelCoordinates() {
		xSamples = new short[XLength];
		ySamples = new short[YLength];
	}
	public PixelCoordinates(short[] x, short[] y) {
		xSamples = x;
		ySamples = y;
	}
	public byte[] ToBytes() {
	  byte[] buffer = new byte[GetSize()];
	  WriteTo(buffer, 0);
	  return buffer;
	}
	public int WriteTo(byte[] buffer, int offset) {
        for (int x = 0; x < XLength; x++) {
			offset = PrimitiveCodec.WriteInt16(buffer, offset, XSamples[x]);
        }
        for (int x = 0; x < YLength; x++) {
			offset = PrimitiveCodec.WriteInt16(buffer, offset, YSamples[x]);
        }
		return offset;
	}
	public static PixelCoordinates FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}
	public static PixelCoordinates FromBytes(byte[] data, int offset) {
		PixelCoordinates result = new PixelCoordinates();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Each out argument writes directly into an array element, so the arrays must already exist;
	/// FromBytes gets them from the default constructor.
	/// </summary>
	public int ReadFrom(byte[] data, int offset) {
        for (int x = 0; x < XLength; x++) {
			offset = PrimitiveCodec.ReadInt16(data, offset, out xSamples[x]);
        }
        for (int x = 0; x < YLength; x++) {
			offset = PrimitiveCodec.ReadInt16(data, offset, out ySamples[x]);
        }
		return offset;
	}
	public int GetSize() {
		int ret = 0;
      	for (int x = 0; x < XLength; x++) {
	      ret += 2; // x[]
      	}
      	for (int x = 0; x < YLength; x++) {
	      ret += 2; // y[]
      	}
		return ret;
	}
    /// <summary>
    /// Samples print in signed decimal, for example [-3, 0, 12, 7, 1]. The literal 5 in both loops
    /// mirrors XLength and YLength.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "x: ";
        string s2 = "[";
        for (int i = 0; i < 5; i++) {
          str += s2;
          str += XSamples[i].ToString();
          s2 = ", ";
        }
        str += "]";
        str += ", ";
        str += "y: ";
        string s3 = "[";
        for (int i = 0; i < 5; i++) {
          str += s3;
          str += YSamples[i].ToString();
          s3 = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
}
