using System.Linq;

/// <summary>
/// Wire layout is the address block followed by a 2-byte unit count; no unit bodies follow, so this
/// carries only the count, not the units.
/// </summary>
public class UnitHeader : IRegionCodec {
	private OblaniaMessage address;
	private ushort numUnits;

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

	/// <summary>
	/// Constructor.
	/// </summary>
	public UnitHeader() {

		this.address = new OblaniaMessage();
		
	}

	public UnitHeader(OblaniaMessage address, ushort numUnits) {

		this.address = address;
		this.numUnits = numUnits;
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

		// Order matters: the address is written first and the count second, and Deserialize reads
		// them back in the same order.
		offset = Address.WriteTo(array, offset);
		offset = PrimitiveCodec.WriteUInt16(array, offset, NumUnits);

		return offset;
	}
	
	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at index 0.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	public static UnitHeader FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}

	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at the given offset.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	/// <param name="offset"> The starting index of the instance in the given array </param>
	public static UnitHeader FromBytes(byte[] data, int offset) {

		UnitHeader result = new UnitHeader();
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

		// Reads into the existing Address instance, so a default-constructed header must already
		// hold a OblaniaMessage or this throws.
		offset = Address.ReadFrom(array, offset);
		offset = PrimitiveCodec.ReadUInt16(array, offset, out numUnits);

		return offset;
	}

	/// <summary>
	/// Gets the amount of bytes of this instance.
	/// </summary>
	public int SerialLength() {

		int size = 0;

		// Loops through elements calculating sizeof
		size += Address.GetSerializedSize();
		// The unit count always takes 2 bytes, whatever its value, so the size is the address size
		// plus 2.
		size += 2;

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
		// Printed as four hex digits, e.g. a count of 300 shows as 0x012c.
		resultXYZ += "" + "0x" + NumUnits.ToString("x4");
		resultXYZ += "}\n";

		return resultXYZ;
	}
}
