/*
 * Defines fixed-layout binary records for a device protocol, each holding its fields and
 * converting them to and from a byte buffer. Write and Read walk the fields in the same order and
 * return the offset just past the last byte, so a nested record is encoded by passing that offset
 * to the inner record and continuing from the value it returns. GetSize adds up the same fields so
 * that ToBytes can allocate an exact buffer and write from offset 0. FromBytes and FromBytesAt
 * build a default instance and Read into it, so each parameterless constructor must allocate the
 * nested records and arrays that Read fills in place. ChipFeatures packs several flags into the
 * bits of single bytes; the other records use whole bytes, 16-bit values or enums encoded by
 * EnumCodec.
 */
using System;
using System.Linq;

/// <summary>
/// Encodes to exactly three bytes. The first byte holds the eight 1-bit flags, with HasKeypad in
/// bit 7 down to HasAnalogIo in bit 0. The second byte holds HwRevision in bits 7–5 and Reserved0
/// in bits 4–0. The third byte is Reserved1, stored whole.
/// </summary>
public class ChipFeatures
{
	// The capabilities of the controller.
	private uint m_hasKeypad;
	/// <summary>
	/// Each flag is kept as a uint, but Write masks it with 0x01, so only bit 0 survives encoding;
	/// a stored value of 2 is written as 0.
	/// </summary>
	private uint m_hasDMX;
	private uint m_hasGreenPhy;
	private uint m_hasZigBee;
	private uint m_hasWifi;
	private uint m_hasEthernet;
	private uint m_hasDALI;
	private uint m_hasAnalogIO;

	// The hardware revision.
	private uint m_hwRev;

	// Reserved bits that fill the rest of the byte.
	private uint m_reserved0;

	// The final reserved byte.
	private byte m_reserved1;


	public uint HasKeypad
	{
		get
		{
			return this.m_hasKeypad;
		}

		set
		{
			this.m_hasKeypad = value;
		}
	}

	public uint HasDmx
	{
		get
		{
			return this.m_hasDMX;
		}

		set
		{
			this.m_hasDMX = value;
		}
	}

	public uint HasGreenPhy
	{
		get
		{
			return this.m_hasGreenPhy;
		}

		set
		{
			this.m_hasGreenPhy = value;
		}
	}

	public uint HasZigBee
	{
		get
		{
			return this.m_hasZigBee;
		}

		set
		{
			this.m_hasZigBee = value;
		}
	}

	public uint HasWifi
	{
		get
		{
			return this.m_hasWifi;
		}

		set
		{
			this.m_hasWifi = value;
		}
	}

	public uint HasEthernet
	{
		get
		{
			return this.m_hasEthernet;
		}

		set
		{
			this.m_hasEthernet = value;
		}
	}

	public uint HasDali
	{
		get
		{
			return this.m_hasDALI;
		}

		set
		{
			this.m_hasDALI = value;
		}
	}

	public uint HasAnalogIo
	{
		get
		{
			return this.m_hasAnalogIO;
		}

		set
		{
			this.m_hasAnalogIO = value;
		}
	}

	public uint HwRevision
	{
		get
		{
			return this.m_hwRev;
		}

		set
		{
			this.m_hwRev = value;
		}
	}

	public uint Reserved0
	{
		get
		{
			return this.m_reserved0;
		}

		set
		{
			this.m_reserved0 = value;
		}
	}
	public byte Reserved1
	{
		get
		{
			return this.m_reserved1;
		}

		set
		{
			this.m_reserved1 = value;
		}
	}

	/// <summary>
	/// All fields stay zero here; FromBytesAt relies on this constructor and then lets Read
	/// overwrite every field.
	/// </summary>
	public ChipFeatures()
	{
	}

	public ChipFeatures(byte _reserved1, uint _hasKeypad, uint _hasDMX, uint _hasGreenPhy, uint _hasZigBee, uint _hasWifi, uint _hasEthernet, uint _hasDALI, uint _hasAnalogIO, uint _hwRev, uint _reserved0)
	{
		this.m_reserved1 = _reserved1;

		this.m_hasKeypad = _hasKeypad;
		this.m_hasDMX = _hasDMX;
		this.m_hasGreenPhy = _hasGreenPhy;
		this.m_hasZigBee = _hasZigBee;
		this.m_hasWifi = _hasWifi;
		this.m_hasEthernet = _hasEthernet;
		this.m_hasDALI = _hasDALI;
		this.m_hasAnalogIO = _hasAnalogIO;
		this.m_hwRev = _hwRev;
		this.m_reserved0 = _reserved0;
	}

	/// <summary>
	/// The buffer is sized by GetSize, which matches the three bytes Write advances over, so the
	/// returned offset is not needed here.
	/// </summary>
	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	/// <summary>
	/// Requires at least three writable bytes starting at offset, and returns offset + 3. Bytes
	/// outside that range are left untouched.
	/// </summary>
	public int Write(byte[] _buffer, int offset)
	{
        // Clear the byte before trying to encode bit fields in there.
		Array.Clear(_buffer, offset, sizeof(byte));
		// The flags are ORed into the byte, which is why the byte is cleared first. For example,
		// HasKeypad = 1 and HasWifi = 1 with the other flags at 0 gives 0x80 | 0x08 = 0x88.
		_buffer[offset] |= (byte)((this.HasKeypad &  0x01) << 7);
		_buffer[offset] |= (byte)((this.HasDmx &  0x01) << 6);
		_buffer[offset] |= (byte)((this.HasGreenPhy &  0x01) << 5);
		_buffer[offset] |= (byte)((this.HasZigBee &  0x01) << 4);
		_buffer[offset] |= (byte)((this.HasWifi &  0x01) << 3);
		_buffer[offset] |= (byte)((this.HasEthernet &  0x01) << 2);
		_buffer[offset] |= (byte)((this.HasDali &  0x01) << 1);
		_buffer[offset] |= (byte)((this.HasAnalogIo &  0x01) << 0);
		offset += sizeof(byte);

        // Clear the byte before trying to encode bit fields in there.
		Array.Clear(_buffer, offset, sizeof(byte));
		// With HwRevision = 5 and Reserved0 = 3, this byte becomes (5 << 5) | 3 = 0xA0 | 0x03 =
		// 0xA3.
		_buffer[offset] |= (byte)((this.HwRevision &  0x07) << 5);
		_buffer[offset] |= (byte)((this.Reserved0 &  0x1f) << 0);
		offset += sizeof(byte);
		// The last byte is stored whole, and the offset PrimitiveCodec returns becomes the result
		// of Write.
		offset = PrimitiveCodec.WriteByte(_buffer, offset, this.Reserved1);
        return offset;
	}
	/// <summary>
	/// Decodes from the start of the buffer; FromBytesAt handles records embedded at another
	/// offset.
	/// </summary>
	public static ChipFeatures FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static ChipFeatures FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new ChipFeatures();
		instance.Read(_buffer, offset);
		return instance;
	}

	/// <summary>
	/// Mirrors Write bit for bit. Each tmp starts at zero, so the shift before the OR adds nothing,
	/// and the result is just the masked bits. For example, a first byte of 0x88 yields HasKeypad =
	/// 1, HasWifi = 1 and 0 for the other six flags.
	/// </summary>
	public int Read(byte[] _buffer, int offset)
	{
		uint tmp_hasKeypad = 0;
		tmp_hasKeypad = (tmp_hasKeypad << 1) | ((uint)((_buffer[offset] >> 7) & 0x01));
		this.HasKeypad = tmp_hasKeypad; // 1 Bits.
		uint tmp_hasDMX = 0;
		tmp_hasDMX = (tmp_hasDMX << 1) | ((uint)((_buffer[offset] >> 6) & 0x01));
		this.HasDmx = tmp_hasDMX; // 1 Bits.
		uint tmp_hasGreenPhy = 0;
		tmp_hasGreenPhy = (tmp_hasGreenPhy << 1) | ((uint)((_buffer[offset] >> 5) & 0x01));
		this.HasGreenPhy = tmp_hasGreenPhy; // 1 Bits.
		uint tmp_hasZigBee = 0;
		tmp_hasZigBee = (tmp_hasZigBee << 1) | ((uint)((_buffer[offset] >> 4) & 0x01));
		this.HasZigBee = tmp_hasZigBee; // 1 Bits.
		uint tmp_hasWifi = 0;
		tmp_hasWifi = (tmp_hasWifi << 1) | ((uint)((_buffer[offset] >> 3) & 0x01));
		this.HasWifi = tmp_hasWifi; // 1 Bits.
		uint tmp_hasEthernet = 0;
		tmp_hasEthernet = (tmp_hasEthernet << 1) | ((uint)((_buffer[offset] >> 2) & 0x01));
		this.HasEthernet = tmp_hasEthernet; // 1 Bits.
		uint tmp_hasDALI = 0;
		tmp_hasDALI = (tmp_hasDALI << 1) | ((uint)((_buffer[offset] >> 1) & 0x01));
		this.HasDali = tmp_hasDALI; // 1 Bits.
		uint tmp_hasAnalogIO = 0;
		tmp_hasAnalogIO = (tmp_hasAnalogIO << 1) | ((uint)((_buffer[offset] >> 0) & 0x01));
		this.HasAnalogIo = tmp_hasAnalogIO; // 1 Bits.
		offset += sizeof(byte);
		uint tmp_hwRev = 0;
		// For a second byte of 0xA3, (0xA3 >> 5) & 0x07 = 5 gives HwRevision, and 0xA3 & 0x1f = 3
		// gives Reserved0.
		tmp_hwRev = (tmp_hwRev << 3) | ((uint)((_buffer[offset] >> 5) & 0x07));
		this.HwRevision = tmp_hwRev; // 3 Bits.
		uint tmp_reserved0 = 0;
		tmp_reserved0 = (tmp_reserved0 << 5) | ((uint)((_buffer[offset] >> 0) & 0x1f));
		this.Reserved0 = tmp_reserved0; // 5 Bits.
		offset += sizeof(byte);
		// This reads into the backing field through out, because a property cannot be passed as an
		// out argument.
		offset = PrimitiveCodec.ReadByte(_buffer, offset, out this.m_reserved1);
        return offset;
	}
	/// <summary>
	/// The size is fixed at three bytes whatever the field values are, because out-of-range values
	/// are masked rather than widened.
	/// </summary>
	public int GetSize()
	{
		int result = 0;
		result += sizeof(byte);
		result += sizeof(byte);
		result += sizeof(byte);
		return result;
	}
	/// <summary>
	/// Each bit field is printed as eight hex digits and Reserved1 as two; for example, HwRevision
	/// 5 prints as 0x00000005. The output ends in "}\n", so records that embed this one will
	/// contain line breaks.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "hasKeypad: ";
		result += "0x" + this.HasKeypad.ToString("x8");
		result += ", ";
		result += "hasDMX: ";
		result += "0x" + this.HasDmx.ToString("x8");
		result += ", ";
		result += "hasGreenPhy: ";
		result += "0x" + this.HasGreenPhy.ToString("x8");
		result += ", ";
		result += "hasZigBee: ";
		result += "0x" + this.HasZigBee.ToString("x8");
		result += ", ";
		result += "hasWifi: ";
		result += "0x" + this.HasWifi.ToString("x8");
		result += ", ";
		result += "hasEthernet: ";
		result += "0x" + this.HasEthernet.ToString("x8");
		result += ", ";
		result += "hasDALI: ";
		result += "0x" + this.HasDali.ToString("x8");
		result += ", ";
		result += "hasAnalogIO: ";
		result += "0x" + this.HasAnalogIo.ToString("x8");
		result += ", ";
		result += "hwRev: ";
		result += "0x" + this.HwRevision.ToString("x8");
		result += ", ";
		result += "reserved0: ";
		result += "0x" + this.Reserved0.ToString("x8");
		result += ", ";
		result += "reserved1: ";
		result += "0x" + this.Reserved1.ToString("x2");
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Wraps a single DeviceHardwareVersion, so its encoding, size and reading all come directly from
/// that nested record.
/// </summary>
public class ChipVersionReport
{
	private DeviceHardwareVersion m_chipVersion;



	public DeviceHardwareVersion ChipVersion
	{
		get
		{
			return this.m_chipVersion;
		}

		set
		{
			this.m_chipVersion = value;
		}
	}

	public ChipVersionReport()
	{
		// Read fills this object in place, so FromBytesAt depends on it being created here.
		m_chipVersion = new DeviceHardwareVersion();
	}

	/// <summary>
	/// The reference is stored as given. If it is null, Write, Read and GetSize throw a
	/// NullReferenceException when they call through it.
	/// </summary>
	public ChipVersionReport(DeviceHardwareVersion _chipVersion)
	{
		this.m_chipVersion = _chipVersion;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		offset = this.ChipVersion.Write(_buffer, offset);
        return offset;
	}
	public static ChipVersionReport FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static ChipVersionReport FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new ChipVersionReport();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		offset = this.ChipVersion.Read(_buffer, offset);
        return offset;
	}
	public int GetSize()
	{
		int result = 0;
		result += this.ChipVersion.GetSize();
		return result;
	}
	public override string ToString()
	{
		string result = "{";
		result += "chipVersion: ";
		result += this.ChipVersion.ToString();
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Wire layout: the emitter chip version, then the primary chip version, then SerialLength serial
/// bytes, then one optic ID byte, then the radio protocol version.
/// </summary>
public class EmitterInfo
{
	// The length of the device ID for the emitter chip.
	public const uint SerialLength = 10;
	private DeviceHardwareVersion m_emitterChipVersion;
	private DeviceHardwareVersion m_primaryChipVersion;
	// The device ID for the emitter chip.
	private byte[] m_emitterSN;
	private byte m_opticID;
	private ProtocolVersion m_radioVersion;



	public DeviceHardwareVersion EmitterChipVersion
	{
		get
		{
			return this.m_emitterChipVersion;
		}

		set
		{
			this.m_emitterChipVersion = value;
		}
	}

	public DeviceHardwareVersion PrimaryChipVersion
	{
		get
		{
			return this.m_primaryChipVersion;
		}

		set
		{
			this.m_primaryChipVersion = value;
		}
	}

	public byte[] EmitterSerial
	{
		get
		{
			return this.m_emitterSN;
		}

		set
		{
			this.m_emitterSN = value;
		}
	}
	public byte OpticId
	{
		get
		{
			return this.m_opticID;
		}

		set
		{
			this.m_opticID = value;
		}
	}

	public ProtocolVersion RadioVersion
	{
		get
		{
			return this.m_radioVersion;
		}

		set
		{
			this.m_radioVersion = value;
		}
	}

	public EmitterInfo()
	{
		m_emitterChipVersion = new DeviceHardwareVersion();
		m_primaryChipVersion = new DeviceHardwareVersion();
		// The array is allocated at exactly SerialLength bytes, because Read fills its existing
		// elements instead of replacing the array.
		m_emitterSN = new byte[SerialLength];
		m_radioVersion = new ProtocolVersion();
	}

	/// <summary>
	/// The array length is not checked. Write, Read and ToString index elements 0 through 9, so a
	/// shorter array throws IndexOutOfRangeException, and any elements past 9 are ignored.
	/// </summary>
	public EmitterInfo(DeviceHardwareVersion _emitterChipVersion, DeviceHardwareVersion _primaryChipVersion, byte[] _emitterSN, byte _opticID, ProtocolVersion _radioVersion)
	{
		this.m_emitterChipVersion = _emitterChipVersion;
		this.m_primaryChipVersion = _primaryChipVersion;
		this.m_emitterSN = _emitterSN;
		this.m_opticID = _opticID;
		this.m_radioVersion = _radioVersion;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		offset = this.EmitterChipVersion.Write(_buffer, offset);
		offset = this.PrimaryChipVersion.Write(_buffer, offset);
		// The serial is written one byte at a time in array order, exactly 10 bytes, with no
		// length prefix.
		for (int i = 0; i < SerialLength; ++i)
			offset = PrimitiveCodec.WriteByte(_buffer, offset, this.EmitterSerial[i]);
		offset = PrimitiveCodec.WriteByte(_buffer, offset, this.OpticId);
		offset = this.RadioVersion.Write(_buffer, offset);
        return offset;
	}
	public static EmitterInfo FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static EmitterInfo FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new EmitterInfo();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		offset = this.EmitterChipVersion.Read(_buffer, offset);
		offset = this.PrimaryChipVersion.Read(_buffer, offset);
		// Each byte is read through out straight into the existing array, so an instance whose
		// serial array has been replaced with a shorter one will throw here.
		for (int i = 0; i < SerialLength; ++i)
			offset = PrimitiveCodec.ReadByte(_buffer, offset, out this.m_emitterSN[i]);
		offset = PrimitiveCodec.ReadByte(_buffer, offset, out this.m_opticID);
		offset = this.RadioVersion.Read(_buffer, offset);
        return offset;
	}
	/// <summary>
	/// The total is the size of each chip version, plus 10 serial bytes, plus 1 optic byte, plus
	/// the size of the radio version, which matches the order in which Write advances.
	/// </summary>
	public int GetSize()
	{
		int result = 0;
		result += this.EmitterChipVersion.GetSize();
		result += this.PrimaryChipVersion.GetSize();
		result += (int)SerialLength;
		result += sizeof(byte);
		result += this.RadioVersion.GetSize();
		return result;
	}
	public override string ToString()
	{
		string result = "{";
		result += "emitterChipVersion: ";
		result += this.EmitterChipVersion.ToString();
		result += ", ";
		result += "primaryChipVersion: ";
		result += this.PrimaryChipVersion.ToString();
		result += ", ";
		result += "emitterSN: ";
		// The first element is preceded by "[" and each later one by ", ", which gives a list such
		// as [0x01, 0x02, ...].
		string prefix = "[";
		for (int i = 0; i < SerialLength; ++i)
		{
			result += prefix;
			result += "0x" + this.EmitterSerial[i].ToString("x2");
			prefix = ", ";
		}
		result += "]";
		result += ", ";
		result += "opticID: ";
		result += "0x" + this.OpticId.ToString("x2");
		result += ", ";
		result += "radioVersion: ";
		result += this.RadioVersion.ToString();
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Wire layout: the firmware version, then the three-byte ChipFeatures, then the controller type as
/// encoded by EnumCodec, then a 16-bit logical ID.
/// </summary>
public class ControllerReport
{
	private FirmwareVersion2 m_controllerVersion;
	// Extended chip capabilities.
	private ChipFeatures m_controllerCapabilities;
	private EnumCodec.TSatelliteType m_controllerType;
	// The logical index of this node.
	private ushort m_logical;



	public FirmwareVersion2 ControllerVersion
	{
		get
		{
			return this.m_controllerVersion;
		}

		set
		{
			this.m_controllerVersion = value;
		}
	}

	public ChipFeatures Capabilities
	{
		get
		{
			return this.m_controllerCapabilities;
		}

		set
		{
			this.m_controllerCapabilities = value;
		}
	}

	public EnumCodec.TSatelliteType ControllerType
	{
		get
		{
			return this.m_controllerType;
		}

		set
		{
			this.m_controllerType = value;
		}
	}

	public ushort LogicalId
	{
		get
		{
			return this.m_logical;
		}

		set
		{
			this.m_logical = value;
		}
	}

	public ControllerReport()
	{
		// Only the nested records are allocated here. ControllerType keeps its enum's zero value
		// and LogicalId starts at 0 until Read or a setter changes them.
		m_controllerVersion = new FirmwareVersion2();
		m_controllerCapabilities = new ChipFeatures();
	}

	public ControllerReport(FirmwareVersion2 _controllerVersion, ChipFeatures _controllerCapabilities, EnumCodec.TSatelliteType _controllerType, ushort _logical)
	{
		this.m_controllerVersion = _controllerVersion;
		this.m_controllerCapabilities = _controllerCapabilities;
		this.m_controllerType = _controllerType;
		this.m_logical = _logical;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		offset = this.ControllerVersion.Write(_buffer, offset);
		offset = this.Capabilities.Write(_buffer, offset);
		// The enum's encoding and width are delegated to EnumCodec, and GetSize asks EnumCodec for
		// the width of the current value, so both must agree.
		offset = EnumCodec.WriteSatelliteType(_buffer, offset, this.ControllerType);
		offset = PrimitiveCodec.WriteUInt16(_buffer, offset, this.LogicalId);
        return offset;
	}
	public static ControllerReport FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static ControllerReport FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new ControllerReport();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		offset = this.ControllerVersion.Read(_buffer, offset);
		offset = this.Capabilities.Read(_buffer, offset);
		// Reading through out fills the field directly, replacing whatever value the default
		// constructor left.
		offset = EnumCodec.ReadSatelliteType(_buffer, offset, out this.m_controllerType);
		offset = PrimitiveCodec.ReadUInt16(_buffer, offset, out this.m_logical);
        return offset;
	}
	public int GetSize()
	{
		int result = 0;
		result += this.ControllerVersion.GetSize();
		result += this.Capabilities.GetSize();
		// The width is computed for the value held now. For the sized buffer in ToBytes to match,
		// the value must not change between GetSize and Write.
		result += EnumCodec.GetSatelliteTypeSize(this.ControllerType);
		result += sizeof(ushort);
		return result;
	}
	public override string ToString()
	{
		string result = "{";
		result += "controllerVersion: ";
		result += this.ControllerVersion.ToString();
		result += ", ";
		result += "controllerCapabilities: ";
		result += this.Capabilities.ToString();
		result += ", ";
		result += "controllerType: ";
		result += this.ControllerType.ToString();
		result += ", ";
		result += "logical: ";
		// The logical ID is printed as four hex digits; for example, 300 becomes 0x012c.
		result += "0x" + this.LogicalId.ToString("x4");
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Two raw bytes, ForceState and then RadioOn. No interpretation or range check is applied to
/// either.
/// </summary>
public class RadioState
{
	private byte m_force_state;
	private byte m_radio_on;



	public byte ForceState
	{
		get
		{
			return this.m_force_state;
		}

		set
		{
			this.m_force_state = value;
		}
	}

	public byte RadioOn
	{
		get
		{
			return this.m_radio_on;
		}

		set
		{
			this.m_radio_on = value;
		}
	}

	public RadioState()
	{
	}

	public RadioState(byte _force_state, byte _radio_on)
	{
		this.m_force_state = _force_state;
		this.m_radio_on = _radio_on;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		offset = PrimitiveCodec.WriteByte(_buffer, offset, this.ForceState);
		offset = PrimitiveCodec.WriteByte(_buffer, offset, this.RadioOn);
        return offset;
	}
	public static RadioState FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static RadioState FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new RadioState();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		offset = PrimitiveCodec.ReadByte(_buffer, offset, out this.m_force_state);
		offset = PrimitiveCodec.ReadByte(_buffer, offset, out this.m_radio_on);
        return offset;
	}
	public int GetSize()
	{
		int result = 0;
		result += sizeof(byte);
		result += sizeof(byte);
		return result;
	}
	public override string ToString()
	{
		string result = "{";
		result += "force_state: ";
		result += "0x" + this.ForceState.ToString("x2");
		result += ", ";
		result += "radio_on: ";
		result += "0x" + this.RadioOn.ToString("x2");
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Wire layout: the emitter state enum, then the calibration stage enum, both encoded by EnumCodec,
/// followed by the two-byte RadioState.
/// </summary>
public class EmitterCommand
{
	private EnumCodec.EmitterState m_emitterState;
	private EnumCodec.CalStage m_calStage;
	private RadioState m_action;
	public EnumCodec.EmitterState EmitterState
	{
		get
		{
			return this.m_emitterState;
		}

		set
		{
			this.m_emitterState = value;
		}
	}

	public EnumCodec.CalStage CalStage
	{
		get
		{
			return this.m_calStage;
		}

		set
		{
			this.m_calStage = value;
		}
	}

	public RadioState Action
	{
		get
		{
			return this.m_action;
		}

		set
		{
			this.m_action = value;
		}
	}

	public EmitterCommand()
	{
		// Only Action is allocated, since Read fills it in place; both enums start at their zero
		// values.
		m_action = new RadioState();
	}

	public EmitterCommand(EnumCodec.EmitterState _emitterState, EnumCodec.CalStage _calStage, RadioState _action)
	{
		this.m_emitterState = _emitterState;
		this.m_calStage = _calStage;
		this.m_action = _action;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		offset = EnumCodec.WriteEmitterState(_buffer, offset, this.EmitterState);
		offset = EnumCodec.WriteCalStage(_buffer, offset, this.CalStage);
		offset = this.Action.Write(_buffer, offset);
        return offset;
	}
	public static EmitterCommand FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static EmitterCommand FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new EmitterCommand();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		offset = EnumCodec.ReadEmitterState(_buffer, offset, out this.m_emitterState);
		offset = EnumCodec.ReadCalStage(_buffer, offset, out this.m_calStage);
		offset = this.Action.Read(_buffer, offset);
        return offset;
	}
	public int GetSize()
	{
		int result = 0;
		// Both enum widths come from EnumCodec for the current values, followed by the two bytes
		// of RadioState.
		result += EnumCodec.EmitterStateSize(this.EmitterState);
		result += EnumCodec.GetCalStageSize(this.CalStage);
		result += this.Action.GetSize();
		return result;
	}
	public override string ToString()
	{
		string result = "{";
		result += "emitterState: ";
		result += this.EmitterState.ToString();
		result += ", ";
		result += "calStage: ";
		result += this.CalStage.ToString();
		result += ", ";
		result += "action: ";
		result += this.Action.ToString();
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Three raw bytes, in order: bank, pin, value.
/// </summary>
public class GpioState
{
	private byte m_gpio_bank;
	private byte m_pin;
	private byte m_value;
	public byte GpioBank
	{
		get
		{
			return this.m_gpio_bank;
		}

		set
		{
			this.m_gpio_bank = value;
		}
	}

	public byte Pin
	{
		get
		{
			return this.m_pin;
		}

		set
		{
			this.m_pin = value;
		}
	}

	public byte Value
	{
		get
		{
			return this.m_value;
		}

		set
		{
			this.m_value = value;
		}
	}

	public GpioState()
	{
	}

	public GpioState(byte _gpio_bank, byte _pin, byte _value)
	{
		this.m_gpio_bank = _gpio_bank;
		this.m_pin = _pin;
		this.m_value = _value;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		offset = PrimitiveCodec.WriteByte(_buffer, offset, this.GpioBank);
		offset = PrimitiveCodec.WriteByte(_buffer, offset, this.Pin);
		offset = PrimitiveCodec.WriteByte(_buffer, offset, this.Value);
        return offset;
	}
	public static GpioState FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static GpioState FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new GpioState();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		offset = PrimitiveCodec.ReadByte(_buffer, offset, out this.m_gpio_bank);
		offset = PrimitiveCodec.ReadByte(_buffer, offset, out this.m_pin);
		offset = PrimitiveCodec.ReadByte(_buffer, offset, out this.m_value);
        return offset;
	}
	public int GetSize()
	{
		int result = 0;
		result += sizeof(byte);
		result += sizeof(byte);
		result += sizeof(byte);
		return result;
	}
	public override string ToString()
	{
		string result = "{";
		result += "gpio_bank: ";
		result += "0x" + this.GpioBank.ToString("x2");
		result += ", ";
		result += "pin: ";
		result += "0x" + this.Pin.ToString("x2");
		result += ", ";
		result += "value: ";
		result += "0x" + this.Value.ToString("x2");
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Wire layout: ExpectedCount 16-bit expected values followed by MeasuredCount 16-bit measured
/// values, with no count prefix; with both counts at 5 this comes to 20 bytes.
/// </summary>
public class CalibrationSamples
{
	public const uint ExpectedCount = 5;
	public const uint MeasuredCount = 5;
	private ushort[] m_expected;
	private ushort[] m_measured;
	public ushort[] Expected
	{
		get
		{
			return this.m_expected;
		}

		set
		{
			this.m_expected = value;
		}
	}

	public ushort[] Measured
	{
		get
		{
			return this.m_measured;
		}

		set
		{
			this.m_measured = value;
		}
	}

	/// <summary>
	/// Both arrays are allocated at their fixed counts, because Read writes into existing elements.
	/// </summary>
	public CalibrationSamples()
	{
		m_expected = new ushort[ExpectedCount];
		m_measured = new ushort[MeasuredCount];
	}

	/// <summary>
	/// The array lengths are not checked; an array shorter than five elements throws
	/// IndexOutOfRangeException in Write, Read or ToString.
	/// </summary>
	public CalibrationSamples(ushort[] _expected, ushort[] _measured)
	{
		this.m_expected = _expected;
		this.m_measured = _measured;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		// All expected values are written before any measured value, so the two arrays are not
		// interleaved on the wire.
		for (int i = 0; i < ExpectedCount; ++i)
			offset = PrimitiveCodec.WriteUInt16(_buffer, offset, this.Expected[i]);
		for (int i = 0; i < MeasuredCount; ++i)
			offset = PrimitiveCodec.WriteUInt16(_buffer, offset, this.Measured[i]);
        return offset;
	}
	public static CalibrationSamples FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static CalibrationSamples FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new CalibrationSamples();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		// The order must match Write: the five expected values are read first, then the five
		// measured values.
		for (int i = 0; i < ExpectedCount; ++i)
			offset = PrimitiveCodec.ReadUInt16(_buffer, offset, out this.m_expected[i]);
		for (int i = 0; i < MeasuredCount; ++i)
			offset = PrimitiveCodec.ReadUInt16(_buffer, offset, out this.m_measured[i]);
        return offset;
	}
	public int GetSize()
	{
		int result = 0;
		// With the counts at 5 and ushort at 2 bytes, the size is 5 × 2 + 5 × 2 = 20.
		result += (int)ExpectedCount*sizeof(ushort);
		result += (int)MeasuredCount*sizeof(ushort);
		return result;
	}
	public override string ToString()
	{
		string result = "{";
		result += "expected: ";
		string prefix = "[";
		for (int i = 0; i < ExpectedCount; ++i)
		{
			result += prefix;
			result += "0x" + this.Expected[i].ToString("x4");
			prefix = ", ";
		}
		result += "]";
		result += ", ";
		result += "measured: ";
		prefix = "[";
		for (int i = 0; i < MeasuredCount; ++i)
		{
			result += prefix;
			result += "0x" + this.Measured[i].ToString("x4");
			prefix = ", ";
		}
		result += "]";
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Four bytes on the wire: X and then Y, each written as a 16-bit value through PrimitiveCodec.
/// </summary>
public class Coordinate16
{
	private ushort m_x;
	private ushort m_y;
	public ushort X
	{
		get
		{
			return this.m_x;
		}

		set
		{
			this.m_x = value;
		}
	}

	public ushort Y
	{
		get
		{
			return this.m_y;
		}

		set
		{
			this.m_y = value;
		}
	}

	public Coordinate16()
	{
	}

	public Coordinate16(ushort _x, ushort _y)
	{
		this.m_x = _x;
		this.m_y = _y;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(_buffer, offset, this.X);
		offset = PrimitiveCodec.WriteUInt16(_buffer, offset, this.Y);
        return offset;
	}
	public static Coordinate16 FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static Coordinate16 FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new Coordinate16();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(_buffer, offset, out this.m_x);
		offset = PrimitiveCodec.ReadUInt16(_buffer, offset, out this.m_y);
        return offset;
	}
	public int GetSize()
	{
		int result = 0;
		result += sizeof(ushort);
		result += sizeof(ushort);
		return result;
	}
	public override string ToString()
	{
		string result = "{";
		result += "x: ";
		result += "0x" + this.X.ToString("x4");
		result += ", ";
		result += "y: ";
		result += "0x" + this.Y.ToString("x4");
		result += "}\n";
		return result;
	}

}

/// <summary>
/// Three 16-bit values written in order. First, Second and Third map to the fields m_m, m_n and
/// m_b, and ToString labels them m, n and b.
/// </summary>
public class TripleValue
{
	private ushort m_m;
	private ushort m_n;
	private ushort m_b;
	public ushort First
	{
		get
		{
			return this.m_m;
		}

		set
		{
			this.m_m = value;
		}
	}

	public ushort Second
	{
		get
		{
			return this.m_n;
		}

		set
		{
			this.m_n = value;
		}
	}

	public ushort Third
	{
		get
		{
			return this.m_b;
		}

		set
		{
			this.m_b = value;
		}
	}

	public TripleValue()
	{
	}

	public TripleValue(ushort _m, ushort _n, ushort _b)
	{
		this.m_m = _m;
		this.m_n = _n;
		this.m_b = _b;
	}

	public byte[] ToBytes()
	{
	    var result = new byte[GetSize()];
		Write(result, 0);
		return result;
	}

	public int Write(byte[] _buffer, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(_buffer, offset, this.First);
		offset = PrimitiveCodec.WriteUInt16(_buffer, offset, this.Second);
		offset = PrimitiveCodec.WriteUInt16(_buffer, offset, this.Third);
        return offset;
	}
	public static TripleValue FromBytes(byte[] _buffer)
	{
		return FromBytesAt(_buffer, 0);
	}
	public static TripleValue FromBytesAt(byte[] _buffer, int offset)
	{
	    var instance = new TripleValue();
		instance.Read(_buffer, offset);
		return instance;
	}

	public int Read(byte[] _buffer, int offset)
	{
		// The read order must match Write, so the same property receives the same value after a
		// round trip.
		offset = PrimitiveCodec.ReadUInt16(_buffer, offset, out this.m_m);
		offset = PrimitiveCodec.ReadUInt16(_buffer, offset, out this.m_n);
		offset = PrimitiveCodec.ReadUInt16(_buffer, offset, out this.m_b);
        return offset;
	}
	public int GetSize()
	{
		int result = 0;
		result += sizeof(ushort);
		result += sizeof(ushort);
		result += sizeof(ushort);
		return result;
	}
	public override string ToString()
	{
		// Each value is printed as four hex digits under its field label; for example, First = 10
		// prints as "m: 0x000a".
		string result = "{";
		result += "m: ";
		result += "0x" + this.First.ToString("x4");
		result += ", ";
		result += "n: ";
		result += "0x" + this.Second.ToString("x4");
		result += ", ";
		result += "b: ";
		result += "0x" + this.Third.ToString("x4");
		result += "}\n";
		return result;
	}

}
