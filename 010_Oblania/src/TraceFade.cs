using System.Linq;

/// <summary>
/// Layout is the base colour, a 2-byte count, up to six trace colours, 4-byte duration, 4-byte fade
/// time, then the fade type.
/// </summary>
public class TraceFade : IRegionCodec {
	public const uint MaxColorCount = 6;
	private LightSettings baseColor;
	private ushort numColors;
	private LightSettings[] traceColors;
	private uint durationMs;
	private uint fadeMs;
	private EnumCodec.FadeType fadeType;

	public LightSettings BaseColor {

		get {
			return this.baseColor;
		}
		set {
			this.baseColor = value;
		}
	}

	public ushort NumColors {

		get {
			return this.numColors;
		}
		set {
			this.numColors = value;
		}
	}

	public LightSettings[] TraceColors {

		get {
			return this.traceColors;
		}
		set {
			this.traceColors = value;
		}
	}

	public uint DurationMs {

		get {
			return this.durationMs;
		}
		set {
			this.durationMs = value;
		}
	}

	public uint FadeMs {

		get {
			return this.fadeMs;
		}
		set {
			this.fadeMs = value;
		}
	}

	public EnumCodec.FadeType FadeType {

		get {
			return this.fadeType;
		}
		set {
			this.fadeType = value;
		}
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public TraceFade() {

		this.baseColor = new LightSettings();
		// Six slots are created up front to match MaxColorCount, because Deserialize fills these
		// objects in place.
		this.traceColors = new LightSettings[6];
		for (int idx = 0; idx < this.TraceColors.Length; idx++) {
			// Initializer
			this.TraceColors[idx] = new LightSettings();
		}
		
	}

	public TraceFade(LightSettings baseColor, ushort numColors, LightSettings[] traceColors, uint durationMs, uint fadeMs, EnumCodec.FadeType fadeType) {

		this.baseColor = baseColor;
		this.numColors = numColors;
		this.traceColors = traceColors;
		this.durationMs = durationMs;
		this.fadeMs = fadeMs;
		this.fadeType = fadeType;
	}



	/// <summary>
	/// Creates a byte-array from this instance.
	/// </summary>
	public byte[] ToBytes() {

		byte[] result = new byte [SerialLength()]; 

		// Invoke sibling method.
		Serialize(result, 0);
		return result;
	}

	/// <summary>
	/// Copies the elements of this instance into an existing byte-array (starting at the given offset).
	/// </summary>
	public int Serialize(byte[] array, int offset) {

		offset = BaseColor.Serialize(array, offset);
		// The full count is written even when it is above 6, but at most six colours follow, so
		// such a count does not match the bytes after it.
		offset = PrimitiveCodec.WriteUInt16(array, offset, NumColors);
		for (int idx = 0; idx < NumColors && idx < 6; idx++) {
			offset = TraceColors[idx].Serialize(array, offset);
		}
		offset = PrimitiveCodec.WriteUInt32(array, offset, DurationMs);
		offset = PrimitiveCodec.WriteUInt32(array, offset, FadeMs);
		offset = EnumCodec.WriteFadeType(array, offset, FadeType);

		return offset;
	}
	
	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at index 0.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	public static TraceFade FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}

	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at the given offset.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	/// <param name="offset"> The starting index of the instance in the given array </param>
	public static TraceFade FromBytes(byte[] data, int offset) {

		TraceFade result = new TraceFade();
		result.Deserialize(data, offset);

		return result;
	}

	/// <summary>
	/// Parses this instance's elements from a given byte-array. 
	/// </summary>
	/// <returns>
	/// The offset in the array right after the last parsed element of this instance.
	/// </returns>
	public int Deserialize(byte[] array, int offset) {

		offset = BaseColor.Deserialize(array, offset);
		offset = PrimitiveCodec.ReadUInt16(array, offset, out numColors);
		// At most six colours are read whatever the count says; a larger count leaves the bytes
		// for the extra colours unparsed, and parsing goes on from there.
		for (int idx = 0; idx < NumColors && idx < 6; idx++) {
			offset = TraceColors[idx].Deserialize(array, offset);
		}
		offset = PrimitiveCodec.ReadUInt32(array, offset, out durationMs);
		offset = PrimitiveCodec.ReadUInt32(array, offset, out fadeMs);
		offset = EnumCodec.ReadFadeType(array, offset, out fadeType);

		return offset;
	}

	/// <summary>
	/// Gets the amount of bytes of this instance.
	/// </summary>
	public int SerialLength() {

		int size = 0;

		// Loops through elements calculating sizeof
		size += BaseColor.SerialLength();
		size += 2;
		// Capped at six like Serialize, e.g. with 3 colours of 4 bytes and a 4-byte base colour:
		// 4+2+12+4+4+fade type.
		for (int idx = 0; idx < NumColors && idx < 6; idx++) {
			size += TraceColors[idx].SerialLength();
		}
		size += 4;
		size += 4;
		size += EnumCodec.GetFadeTypeSize(FadeType);

		return size;
	}

	/// <summary>
	/// Converts this instance into a string.
	/// </summary>
	public override string ToString() {

		string resultXYZ = "{";
		resultXYZ += "" + "baseColor: ";
		resultXYZ += "" + BaseColor.ToString();
		resultXYZ += ", " + "numColors: ";
		resultXYZ += "" + "0x" + NumColors.ToString("x4");
		resultXYZ += ", traceColors: ";
		string resultXYZDelimiter = "[";
		int idx;
		// The printed list is capped at six too, so the shown count may be greater than the number
		// of colours listed.
		for (idx = 0; idx < NumColors && idx < 6; idx++) {
			resultXYZ += resultXYZDelimiter;
			resultXYZ += "" + TraceColors[idx].ToString();
			resultXYZDelimiter = ", ";
		}
		resultXYZ += "]";
		resultXYZ += ", " + "durationMs: ";
		resultXYZ += "" + "0x" + DurationMs.ToString("x8");
		resultXYZ += ", " + "fadeMs: ";
		resultXYZ += "" + "0x" + FadeMs.ToString("x8");
		resultXYZ += ", " + "fadeType: ";
		resultXYZ += "" + FadeType.ToString();
		resultXYZ += "}\n";

		return resultXYZ;
	}
}
