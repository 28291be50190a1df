using System.Linq;

/// <summary>
/// Only the 2-byte count, with no address and no units; always exactly 2 bytes on the wire.
/// </summary>
public class UnitCountHeader : IRegionCodec {
	private ushort numUnits;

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
	public UnitCountHeader() {
		
		
	}

	public UnitCountHeader(ushort numUnits) {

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

		// Writes only the 2-byte count; the returned offset is exactly 2 bytes past the input.
		offset = PrimitiveCodec.WriteUInt16(array, offset, NumUnits);

		return offset;
	}
	
	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at index 0.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	public static UnitCountHeader FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}

	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at the given offset.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	/// <param name="offset"> The starting index of the instance in the given array </param>
	public static UnitCountHeader FromBytes(byte[] data, int offset) {

		UnitCountHeader result = new UnitCountHeader();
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

		// The full ushort range 0 to 65535 is accepted; no limit is checked here.
		offset = PrimitiveCodec.ReadUInt16(array, offset, out numUnits);

		return offset;
	}

	/// <summary>
	/// Gets the amount of bytes of this instance.
	/// </summary>
	public int SerialLength() {

		int size = 0;

		// Loops through elements calculating sizeof
		size += 2;

		return size;
	}

	/// <summary>
	/// Converts this instance into a string.
	/// </summary>
	public override string ToString() {

		string resultXYZ = "{";
		resultXYZ += "" + "numUnits: ";
		// Printed as four hex digits, e.g. 5 shows as 0x0005.
		resultXYZ += "" + "0x" + NumUnits.ToString("x4");
		resultXYZ += "}\n";

		return resultXYZ;
	}
}
