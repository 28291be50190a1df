using System.Linq;

/// <summary>
/// Three enum fields written back to back; each width comes from EnumCodec, so the total size
/// depends on those codecs.
/// </summary>
public class DmxFixtureConfig : IRecordSerializer {
	private EnumCodec.DmxFixtureType fixtureType;
	private EnumCodec.DmxBitSize bitSize;
	private EnumCodec.DmxOptions options;

	public EnumCodec.DmxFixtureType FixtureType {

		get {
			return this.fixtureType;
		}
		set {
			this.fixtureType = value;
		}
	}

	public EnumCodec.DmxBitSize BitSize {

		get {
			return this.bitSize;
		}
		set {
			this.bitSize = value;
		}
	}

	public EnumCodec.DmxOptions Options {

		get {
			return this.options;
		}
		set {
			this.options = value;
		}
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public DmxFixtureConfig() {
		
		
	}

	public DmxFixtureConfig(EnumCodec.DmxFixtureType fixtureType, EnumCodec.DmxBitSize bitSize, EnumCodec.DmxOptions options) {

		this.fixtureType = fixtureType;
		this.bitSize = bitSize;
		this.options = options;
	}



	/// <summary>
	/// Creates a byte-array from this instance.
	/// </summary>
	public byte[] ToBytes() {

		// The buffer is sized from GetSerializedSize, which must stay in step with WriteTo or the
		// write overruns or leaves trailing bytes.
		byte[] result = new byte [GetSerializedSize()]; 

		// Invoke sibling method.
		WriteTo(result, 0);
		return result;
	}

	/// <summary>
	/// Copies the elements of this instance into an existing byte-array (starting at the given offset).
	/// </summary>
	public int WriteTo(byte[] array, int offset) {

		// Order is fixture type, bit size, options; ReadFrom must keep the same order.
		offset = EnumCodec.WriteDmxFixtureType(array, offset, FixtureType);
		offset = EnumCodec.WriteDmxBitSize(array, offset, BitSize);
		offset = EnumCodec.WriteDmxOptions(array, offset, Options);

		return offset;
	}
	
	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at index 0.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	public static DmxFixtureConfig FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}

	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at the given offset.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	/// <param name="offset"> The starting index of the instance in the given array </param>
	public static DmxFixtureConfig FromBytes(byte[] data, int offset) {

		DmxFixtureConfig result = new DmxFixtureConfig();
		result.ReadFrom(data, offset);

		return result;
	}

	/// <summary>
	/// Parses this instance's elements from a given byte-array. 
	/// </summary>
	/// <returns>
	/// The offset in the array right after the last parsed element of this instance.
	/// </returns>
	public int ReadFrom(byte[] array, int offset) {

		// The fields are read in the same order they were written; changing one without the other
		// shifts every later field.
		offset = EnumCodec.ReadDmxFixtureType(array, offset, out fixtureType);
		offset = EnumCodec.ReadDmxBitSize(array, offset, out bitSize);
		offset = EnumCodec.ReadDmxOptions(array, offset, out options);

		return offset;
	}

	/// <summary>
	/// Gets the amount of bytes of this instance.
	/// </summary>
	public int GetSerializedSize() {

		int size = 0;

		// Loops through elements calculating sizeof
		size += EnumCodec.GetDmxFixtureTypeSize(FixtureType);
		size += EnumCodec.GetDmxBitSizeSize(BitSize);
		size += EnumCodec.GetDmxOptionsSize(Options);

		return size;
	}

	/// <summary>
	/// Converts this instance into a string.
	/// </summary>
	public override string ToString() {

		string resultXYZ = "{";
		resultXYZ += "" + "type: ";
		resultXYZ += "" + FixtureType.ToString();
		resultXYZ += ", " + "bitSize: ";
		resultXYZ += "" + BitSize.ToString();
		resultXYZ += ", " + "options: ";
		resultXYZ += "" + Options.ToString();
		resultXYZ += "}\n";

		return resultXYZ;
	}

    // IRecordSerializer's write, length and read: the same as WriteTo, GetSerializedSize and ReadFrom.
    public int serialize(byte[] buffer, int offset) { return WriteTo(buffer, offset); }
    public int serialLength() { return GetSerializedSize(); }
    public int deserialize(byte[] buffer, int offset) { return ReadFrom(buffer, offset); }
}
