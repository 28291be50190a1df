using System.Linq;

/// <summary>
/// Address, a 2-byte count, then exactly NumUnits show instructions back to back; the count on the
/// wire governs how many bodies are read.
/// </summary>
public class UnitCollection : IRegionCodec {
	public const uint MaxUnitCount = 65535;
	private OblaniaMessage address;
	private ushort numUnits;
	private ShowInstruction[] units;

	public OblaniaMessage Address {

		get {
			return this.address;
		}
		set {
			this.address = value;
		}
	}

	public ushort NumUnits {

		get {
			return this.numUnits;
		}
		set {
			this.numUnits = value;
		}
	}

	public ShowInstruction[] Units {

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
	public UnitCollection() {

		this.address = new OblaniaMessage();
		// Preallocates all 65535 slots so Deserialize can fill any count a ushort can carry
		// without growing the array.
		this.units = new ShowInstruction[65535];
		for (int idx = 0; idx < this.Units.Length; idx++) {
			// Initializer
			this.Units[idx] = new ShowInstruction();
		}
		
	}

	public UnitCollection(OblaniaMessage address, ushort numUnits, ShowInstruction[] units) {

		this.address = address;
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

		offset = Address.WriteTo(array, offset);
		offset = PrimitiveCodec.WriteUInt16(array, offset, NumUnits);
		// Only the first NumUnits entries are written, so Units must hold at least that many; the
		// 65535 bound matches the preallocated array.
		for (int idx = 0; idx < NumUnits && idx < 65535; idx++) {
			offset = Units[idx].Serialize(array, offset);
		}

		return offset;
	}
	
	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at index 0.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	public static UnitCollection FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}

	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at the given offset.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	/// <param name="offset"> The starting index of the instance in the given array </param>
	public static UnitCollection FromBytes(byte[] data, int offset) {

		UnitCollection result = new UnitCollection();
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

		offset = Address.ReadFrom(array, offset);
		offset = PrimitiveCodec.ReadUInt16(array, offset, out numUnits);
		// Each unit parses in place into a preallocated slot, so the array passed to the
		// three-argument constructor must be long enough for the count read here.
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
		size += Address.GetSerializedSize();
		size += 2;
		// Must stay in step with Serialize: same count, same per-unit sizes, or ToBytes allocates
		// the wrong length.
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
		resultXYZ += "" + "address: ";
		resultXYZ += "" + Address.ToString();
		resultXYZ += ", " + "numUnits: ";
		resultXYZ += "" + "0x" + NumUnits.ToString("x4");
		resultXYZ += ", units: ";
		string resultXYZDelimiter = "[";
		int idx;
		// Unlike the other loops this one has no 65535 bound and relies on NumUnits alone.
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
