using System.Linq;

/// <summary>
/// A 2-byte count followed by that many entries, each holding its own opcode and payload, with no
/// address block in front.
/// </summary>
public class ShowInstructionTable : IRegionCodec {
	public const uint MaxUnitCount = 65535;
	private ushort numUnits;
	private ShowInstructionEntry[] units;

	public ushort NumUnits {

		get {
			return this.numUnits;
		}
		set {
			this.numUnits = value;
		}
	}

	public ShowInstructionEntry[] Units {

		get {
			return this.units;
		}
		set {
			this.units = value;
		}
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public ShowInstructionTable() {

		// Every slot is filled beforehand because Deserialize parses in place into Units[idx] and
		// never allocates entries.
		this.units = new ShowInstructionEntry[65535];
		for (int idx = 0; idx < this.Units.Length; idx++) {
			// Initializer
			this.Units[idx] = new ShowInstructionEntry();
		}
		
	}

	public ShowInstructionTable(ushort numUnits, ShowInstructionEntry[] units) {

		this.numUnits = numUnits;
		this.units = units;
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

		offset = PrimitiveCodec.WriteUInt16(array, offset, NumUnits);
		// Writes only the first NumUnits entries; a caller-supplied Units array shorter than
		// NumUnits throws here.
		for (int idx = 0; idx < NumUnits && idx < 65535; idx++) {
			offset = Units[idx].Serialize(array, offset);
		}

		return offset;
	}
	
	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at index 0.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	public static ShowInstructionTable FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}

	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at the given offset.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	/// <param name="offset"> The starting index of the instance in the given array </param>
	public static ShowInstructionTable FromBytes(byte[] data, int offset) {

		ShowInstructionTable result = new ShowInstructionTable();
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

		// The count read here decides how many entries follow; each entry's length depends on its
		// own opcode, so entries must be parsed in order.
		offset = PrimitiveCodec.ReadUInt16(array, offset, out numUnits);
		for (int idx = 0; idx < NumUnits && idx < 65535; idx++) {
			offset = Units[idx].Deserialize(array, offset);
		}

		return offset;
	}

	/// <summary>
	/// Gets the amount of bytes of this instance.
	/// </summary>
	public int SerialLength() {

		int size = 0;

		// Loops through elements calculating sizeof
		size += 2;
		// Sums variable entry lengths; e.g. a count of 2 with entries of 7 and 9 bytes gives 2+7+9
		// = 18.
		for (int idx = 0; idx < NumUnits && idx < 65535; idx++) {
			size += Units[idx].SerialLength();
		}

		return size;
	}

	/// <summary>
	/// Converts this instance into a string.
	/// </summary>
	public override string ToString() {

		string resultXYZ = "{";
		resultXYZ += "" + "numUnits: ";
		resultXYZ += "" + "0x" + NumUnits.ToString("x4");
		resultXYZ += ", units: ";
		string resultXYZDelimiter = "[";
		int idx;
		// This loop is bounded by NumUnits only, without the 65535 check the other loops have.
		for (idx = 0; idx < NumUnits; idx++) {
			resultXYZ += resultXYZDelimiter;
			resultXYZ += "" + Units[idx].ToString();
			resultXYZDelimiter = ", ";
		}
		resultXYZ += "]";
		resultXYZ += "}\n";

		return resultXYZ;
	}
}
