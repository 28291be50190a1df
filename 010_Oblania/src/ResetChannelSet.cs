/*
 * Groups a fixed count of ResetChannel entries and encodes them back to back, each through its own
 * serialize, with no count or separator in the byte stream. serialLength sums the entries'
 * lengths, and ToBytes allocates that size and fills it. deserialize reads into the entries that
 * the default constructor has already created.
 */
using System;
using System.Linq;

public class ResetChannelSet : SerializableBase {
	// Member length definitions
	public const UInt32 ConfigurationCount = 4;

	// Start of array member declaration
	private ResetChannel [] vConfigurations_member;

	// End of array member declaration
	// array member accessor
	public ResetChannel [] Configurations {
		get {
			return vConfigurations_member;
		}

		set {
			vConfigurations_member = value;
		}
	}



	// Constructor

	public ResetChannelSet() {
		vConfigurations_member = new ResetChannel [ConfigurationCount];
		{
			for (int ii = 0; ii < Configurations.Length; ii++) {
				// Each slot gets an object up front because deserialize reads into the existing
				// entries instead of creating them.
				Configurations[ii] = new ResetChannel();
			}
		}
	}

	// Constructor with arguments

	public ResetChannelSet(ResetChannel [] kConfigurations_arg) {
		// Every loop in this class runs ConfigurationCount times, so an array given here needs at
		// least that many non-null entries.
		vConfigurations_member = kConfigurations_arg;
	}

	public Byte[] ToBytes() {
		Byte[] _bytes = new Byte[serialLength()];
		serialize(_bytes, 0);
		return _bytes;
	}

	public Int32 serialize(Byte[] _cgen_dest, Int32 _cgen_offset) {
		{
			for (Int32 ii = 0; ii < ConfigurationCount; ii++) {
				{
					_cgen_offset = Configurations[ii].serialize(_cgen_dest, _cgen_offset);
				}
			}
		}

		return _cgen_offset;
	}

	public Int32 serialLength() {
		Int32 _Length = 0;

		{
			for (Int32 ii = 0; ii < ConfigurationCount; ii++) {
				// If each entry came to 3 bytes, the set would be 4 × 3 = 12 bytes.
				_Length += Configurations[ii].serialLength();
			}
		}
		return _Length;
	}

	// Get deserialized transaction from buffer

	public static ResetChannelSet FromBytes(Byte[] _buffer) {
		return FromBytesAt(_buffer, 0);
	}

	public static ResetChannelSet FromBytesAt(Byte[] _buffer, Int32 _offset) {
		ResetChannelSet _retval = new ResetChannelSet();

		{
			_retval.deserialize(_buffer, _offset);
		}
		return _retval;
	}

	public Int32 deserialize(Byte[] _cgen_src, Int32 _cgen_offset) {
		{
			for (Int32 ii = 0; ii < ConfigurationCount; ii++) {
				_cgen_offset = Configurations[ii].deserialize(_cgen_src, _cgen_offset);
			}
		}

		return _cgen_offset;
	}

	public override string ToString() {
		var _kDeserialized = "{";

		_kDeserialized += "configurations: ";
		var _kConfigurationsKtoCSeparator = "[" ;
		{
			for (Int32 ii = 0; ii < ConfigurationCount; ii++) {
				_kDeserialized += _kConfigurationsKtoCSeparator + (this.Configurations[ii]).ToString();
				_kConfigurationsKtoCSeparator = ", ";
			}
		}
		_kDeserialized += "]";
		_kDeserialized += "}";
		_kDeserialized += "\n";
		return _kDeserialized;
	}
}
