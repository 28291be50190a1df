using System;
using System.Linq;

/// <summary>
/// Intensity frame: IntensityCount 16-bit intensity values followed by MasterIntensityCount 16-bit
/// master values, for a fixed size of 16 bytes.
/// </summary>
public class IntensityFrame : SerializableBase {
	// Member length definitions
	public const UInt32 IntensityCount = 4;
	public const UInt32 MasterIntensityCount = 4;

	/* Start of member variable declarations
	 */

	/* Start of array member declaration
	 */
	private UInt16 [] IVValues_member;
	private UInt16 [] vMasterIntensityValues_member;

	/* End of array member declaration
	 * End of member variable declarations
	 */

	/* Start of member variable accessors
	 */

	/* Start of array accessors
	 */
	// array member accessor
	public UInt16 [] IntensityValues {
		get {
			return IVValues_member;
		}

		set {
			IVValues_member = value;
		}
	}

	// array member accessor
	public UInt16 [] MasterIntensityValues {
		get {
			return vMasterIntensityValues_member;
		}

		set {
			vMasterIntensityValues_member = value;
		}
	}

	/* End of array accessors
	 */
	/* End of member variable accessors
	 */



	// Constructor

	public IntensityFrame() {
		// Both arrays are allocated here so deserialize can fill them through out element
		// references.
		IVValues_member = new UInt16 [IntensityCount];
		vMasterIntensityValues_member = new UInt16 [MasterIntensityCount];
	}

	// Constructor with arguments

	public IntensityFrame(UInt16 [] kIntensityValues_arg, UInt16 [] kMasterIntensityValues_arg) {
		IVValues_member = kIntensityValues_arg;
		vMasterIntensityValues_member = kMasterIntensityValues_arg;
	}

	public Byte[] ToBytes() {
		Byte[] _bytes = new Byte[serialLength()];
		serialize(_bytes, 0);
		return _bytes;
	}

	public Int32 serialize(Byte[] _cgen_dest, Int32 _cgen_offset) {
		/* Start of member variable serialization
		 */

		/* Start of array serialization of IVValues_member
		 */
		for (Int32 ii = 0; ii < IntensityCount; ii++) {
			// All intensity values are written before any master value; the reader expects this
			// order.
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, IntensityValues[ii]);
		}

		/* Start of array serialization of vMasterIntensityValues_member
		 */
		for (Int32 ii = 0; ii < MasterIntensityCount; ii++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, MasterIntensityValues[ii]);
		}

		/* End of member variable serialization
		 */

		return _cgen_offset;
	}

	public Int32 serialLength() {
		Int32 _Length = 0;

		/* Start of array size computation of array "IVValues_member"
		 */
		_Length += 8;
		/* End of array size computation of array "IVValues_member"

		 * Start of array size computation of array "vMasterIntensityValues_member"
		 */
		_Length += 8;
		/* End of array size computation of array "vMasterIntensityValues_member"
		 */
		return _Length;
	}

	// Get deserialized transaction from buffer

	public static IntensityFrame FromBytes(Byte[] _buffer) {
		return FromBytesAt(_buffer, 0);
	}

	public static IntensityFrame FromBytesAt(Byte[] _buffer, Int32 _offset) {
		IntensityFrame _retval = new IntensityFrame();

		{
			_retval.deserialize(_buffer, _offset);
		}
		return _retval;
	}

	public Int32 deserialize(Byte[] _cgen_src, Int32 _cgen_offset) {
		for (Int32 ii = 0; ii < IntensityCount; ii++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out IVValues_member[ii]);
		}
		for (Int32 ii = 0; ii < MasterIntensityCount; ii++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out vMasterIntensityValues_member[ii]);
		}
		return _cgen_offset;
	}

	public override string ToString() {
		var _kDeserialized = "{";

		/* Start of member variable deserialization
		 */

		/* Start of deserializing array IVValues_member
		 */
		_kDeserialized += "intensityValues: ";
		var _kIntensityValuesKtoCSeparator = "[";

		for (Int32 ii = 0; ii < IntensityCount; ii++) {
			_kDeserialized += _kIntensityValuesKtoCSeparator + "0x" + (this.IntensityValues[ii]).ToString("x4") ;
			_kIntensityValuesKtoCSeparator = ", ";
		}
		/* End of deserializing array IVValues_member
		 */

		_kDeserialized += "]";
		_kDeserialized += ",";
		_kDeserialized += " ";

		/* Start of deserializing array vMasterIntensityValues_member
		 */
		_kDeserialized += "masterIntensityValues: ";
		var _kMasterIntensityValuesKtoCSeparator = "[";

		for (Int32 ii = 0; ii < MasterIntensityCount; ii++) {
			_kDeserialized += _kMasterIntensityValuesKtoCSeparator + "0x" + (this.MasterIntensityValues[ii]).ToString("x4") ;
			_kMasterIntensityValuesKtoCSeparator = ", ";
		}
		_kDeserialized += "]";
		/* End of deserializing array vMasterIntensityValues_member
		 */

		/* End of member variable deserialization
		 */
		_kDeserialized += "}";
		_kDeserialized += "\n";
		return _kDeserialized;
	}
}
