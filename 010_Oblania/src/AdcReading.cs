using System;
using System.Linq;

/// <summary>
/// Test-mode analog readings: two single bytes, then AdcValueCount 16-bit values, which gives a
/// fixed size of 10 bytes.
/// </summary>
public class AdcReading : SerializableBase {
	// Member length definitions
	public const UInt32 AdcValueCount = 4;

	/* Start of member variable declarations
	 */
	private Byte kEnableTestMode_member;
	private Byte kChannelBitmask_member;

	// Start of array member declaration
	private UInt16 [] vADCValues_member;

	/* End of array member declaration
	 * End of member variable declarations
	 */

	/* Start of member variable accessors
	 */
	public Byte EnableTestMode {
		get {
			return kEnableTestMode_member;
		}

		set {
			kEnableTestMode_member = value;
		}
	}

	public Byte ChannelBitmask {
		get {
			return kChannelBitmask_member;
		}

		set {
			kChannelBitmask_member = value;
		}
	}

	// array member accessor
	public UInt16 [] AdcValues {
		get {
			return vADCValues_member;
		}

		set {
			vADCValues_member = value;
		}
	}

	/* End of array accessors
	 */
	/* End of member variable accessors
	 */



	// Constructor

	public AdcReading() {
		// The array must exist before deserialize, because the reads write into its elements
		// through out.
		vADCValues_member = new UInt16 [AdcValueCount];
	}

	// Constructor with arguments

	public AdcReading(Byte kEnableTestMode_arg, Byte kChannelBitmask_arg, UInt16 [] kADCValues_arg) {
		kEnableTestMode_member = kEnableTestMode_arg;
		kChannelBitmask_member = kChannelBitmask_arg;
		vADCValues_member = kADCValues_arg;
	}

	public Byte[] ToBytes() {
		Byte[] _bytes = new Byte[serialLength()];
		serialize(_bytes, 0);
		return _bytes;
	}

	public Int32 serialize(Byte[] _cgen_dest, Int32 _cgen_offset) {
		/* Start of member variable serialization
		 */
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, EnableTestMode);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ChannelBitmask);

		/* Start of array serialization
		 */
		for (Int32 ii = 0; ii < AdcValueCount; ii++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, AdcValues[ii]);
		}
		/* End of array serialization
		 */

		/* End of member variable serialization
		 */

		return _cgen_offset;
	}

	public Int32 serialLength() {
		Int32 _Length = 0;

		_Length++;
		_Length++;

		/* Start of array size computation of array "vADCValues_member"
		 */
		_Length += 8;
		/* End of array size computation of array "vADCValues_member"
		 */
		return _Length;
	}

	// Get deserialized transaction from buffer

	public static AdcReading FromBytes(Byte[] _buffer) {
		return FromBytesAt(_buffer, 0);
	}

	public static AdcReading FromBytesAt(Byte[] _buffer, Int32 _offset) {
		AdcReading _retval = new AdcReading();

		{
			_retval.deserialize(_buffer, _offset);
		}
		return _retval;
	}

	public Int32 deserialize(Byte[] _cgen_src, Int32 _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out kEnableTestMode_member);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out kChannelBitmask_member);
		for (Int32 ii = 0; ii < AdcValueCount; ii++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out vADCValues_member[ii]);
		}
		return _cgen_offset;
	}

	public override string ToString() {
		var _kDeserialized = "{";

		/* Start of member variable deserialization
		 */

		_kDeserialized += "enableTestMode: ";
		_kDeserialized += "0x" + (this.EnableTestMode).ToString("x2");
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "channelBitmask: ";
		_kDeserialized += "0x" + (this.ChannelBitmask).ToString("x2");
		_kDeserialized += ",";
		_kDeserialized += " ";

		/* Start of deserializing array vADCValues_member
		 */
		_kDeserialized += "adcValues: ";
		var _kADCValuesKtoCSeparator = "[";

		for (Int32 ii = 0; ii < AdcValueCount; ii++) {
			// Each value is printed as four hex digits, so 513 becomes 0x0201.
			_kDeserialized += _kADCValuesKtoCSeparator + "0x" + (this.AdcValues[ii]).ToString("x4") ;
			_kADCValuesKtoCSeparator = ", ";
		}
		_kDeserialized += "]";
		/* End of deserializing array vADCValues_member
		 */

		/* End of member variable deserialization
		 */
		_kDeserialized += "}";
		_kDeserialized += "\n";
		return _kDeserialized;
	}
}
