/*
 * Defines binary records that are laid out field by field and written and read through
 * BigEndianCodec, with EnumCodec handling the enum-typed fields. Each record follows the same
 * pattern. WriteTo and ReadFrom take a starting offset and return the offset just past the record,
 * so calls chain through one shared buffer. GetSize gives the byte count that ToBytes allocates
 * before writing from offset 0. FromBytes builds a default instance and fills it in place, and
 * EntryBlock and ConfigRecord2 pass the running offset on to their nested records. ToString
 * assembles text from strings fetched by numeric id through GetString.
 */
using System;

using static StringLookup;

#pragma warning disable 0162, 0219, 0414

//------------------------------------------------------------------------------
// Declarations
//------------------------------------------------------------------------------

public class EntryBlock
{
	/// <summary>
	/// The methods below loop with the literal 6 rather than this constant, so the two must be kept
	/// equal by hand.
	/// </summary>
	public const uint SlotCount = 6;
	/// <summary>
	/// Each slot reads and writes itself at a given offset and reports its own size, so this
	/// block's layout is the six slots back to back with nothing between them.
	/// </summary>
	private RecordArray[] slots = null;
	private byte trailer;

	public RecordArray[] Slots
	{
		get { return slots; }
		set { slots = value; }
	}

	public byte Trailer
	{
		get { return trailer; }
		set { trailer = value; }
	}

	/// <summary>
	/// Creates six empty slots so that ReadFrom, reached through FromBytes, has objects to fill;
	/// without them the first slot access would fail.
	/// </summary>
	public EntryBlock()
	{
		slots = new RecordArray[6];
		for (int i = 0; i < Slots.Length; i++) Slots[i] = new RecordArray();
	}

	/// <summary>
	/// Keeps the caller's array itself, not a copy. Serialization indexes slots 0 to 5, so the
	/// array needs at least six non-null entries.
	/// </summary>
	public EntryBlock(RecordArray[] slotArray, byte trailerValue)
	{
		slots = slotArray;
		trailer = trailerValue;
	}

	/// <summary>
	/// GetSize must match exactly what WriteTo emits, otherwise the buffer would be too short or
	/// end with unused bytes.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] dst = new byte[GetSize()];
		WriteTo(dst, 0);
		return dst;
	}

	/// <summary>
	/// Writes the six slots in order, then the single trailer byte, and returns the offset just
	/// after the trailer.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		for (int i = 0; i < 6; i++) offset = Slots[i].WriteTo(buffer, offset);
		offset = BigEndianCodec.WriteByte(buffer, offset, Trailer);
		return offset;
	}

	public static EntryBlock FromBytes(byte[] buffer)
	{
		return FromBytes(buffer, 0);
	}

	public static EntryBlock FromBytes(byte[] buffer, int offset)
	{
		EntryBlock data = new EntryBlock();
		data.ReadFrom(buffer, offset);
		return data;
	}

	/// <summary>
	/// Reads in the same order as WriteTo. Where the trailer sits depends on how many bytes each
	/// slot consumes.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		for (int i = 0; i < 6; i++) offset = Slots[i].ReadFrom(buffer, offset);
		offset = BigEndianCodec.ReadByte(buffer, offset, out trailer);
		return offset;
	}

	/// <summary>
	/// Adds the six slot sizes plus one byte for the trailer. For example, slots of 4 bytes each
	/// give 6 × 4 + 1 = 25.
	/// </summary>
	public int GetSize()
	{
		int c = 0;
		for (int i = 0; i < 6; i++) c += Slots[i].GetSize();
		c++;
		return c;
	}

	/// <summary>
	/// The separator starts as string 23497 before the first slot and then becomes 23589, the same
	/// id that separates fields in the other records.
	/// </summary>
	public override string ToString()
	{
		string s = GetString(23614);
		s += GetString(93496);
		string sep = GetString(23497);
		for (int i = 0; i < 6; i++)
		{
			s += sep;
			s += Slots[i].ToString();
			sep = GetString(23589);
		}
		s += GetString(23479);
		s += GetString(23589);
		s += GetString(93525);
		s += GetString(23326) + Trailer.ToString(GetString(23495));
		s += GetString(24020);
		return s;
	}
}


public class HeaderRecord3
{
	private byte code;
	private byte mode;
	private ushort rawValue;

	public byte Code
	{
		get { return code; }
		set { code = value; }
	}

	public byte Mode
	{
		get { return mode; }
		set { mode = value; }
	}

	public ushort Value
	{
		get { return rawValue; }
		set { rawValue = value; }
	}
	public HeaderRecord3() {}

	public HeaderRecord3(byte codeValue, byte modeValue, ushort valueValue)
	{
		code = codeValue;
		mode = modeValue;
		rawValue = valueValue;
	}

	public byte[] ToBytes()
	{
		byte[] dst = new byte[GetSize()];
		WriteTo(dst, 0);
		return dst;
	}

	/// <summary>
	/// Fixed 4-byte layout: Code at +0, Mode at +1, and Value as a 2-byte unsigned value at +2.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.WriteByte(buffer, offset, Code);
		offset = BigEndianCodec.WriteByte(buffer, offset, Mode);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Value);
		return offset;
	}

	public static HeaderRecord3 FromBytes(byte[] buffer)
	{
		return FromBytes(buffer, 0);
	}

	public static HeaderRecord3 FromBytes(byte[] buffer, int offset)
	{
		HeaderRecord3 data = new HeaderRecord3();
		data.ReadFrom(buffer, offset);
		return data;
	}

	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.ReadByte(buffer, offset, out code);
		offset = BigEndianCodec.ReadByte(buffer, offset, out mode);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out rawValue);
		return offset;
	}

	/// <summary>
	/// Always 1 + 1 + 2 = 4, whatever the field values.
	/// </summary>
	public int GetSize()
	{
		int c = 0;
		c++;
		c++;
		c += sizeof(ushort);
		return c;
	}

	/// <summary>
	/// The byte fields use format id 23495 and the 16-bit Value uses 23325, so the two widths print
	/// differently.
	/// </summary>
	public override string ToString()
	{
		string s = GetString(23614);
		s += GetString(94736);
		s += GetString(23326) + Code.ToString(GetString(23495));
		s += GetString(23589);
		s += GetString(19523);
		s += GetString(23326) + Mode.ToString(GetString(23495));
		s += GetString(23589);
		s += GetString(93480);
		s += GetString(23326) + Value.ToString(GetString(23325));
		s += GetString(24020);
		return s;
	}
}


public class RangeRecord
{
	private ushort low;
	private ushort high;

	public ushort Low
	{
		get { return low; }
		set { low = value; }
	}

	public ushort High
	{
		get { return high; }
		set { high = value; }
	}
	public RangeRecord() {}

	public RangeRecord(ushort lowValue, ushort highValue)
	{
		low = lowValue;
		high = highValue;
	}

	public byte[] ToBytes()
	{
		byte[] dst = new byte[GetSize()];
		WriteTo(dst, 0);
		return dst;
	}

	/// <summary>
	/// Low comes first and then High, each 2 bytes, for 4 bytes in all; ReadFrom must keep this
	/// order.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Low);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, High);
		return offset;
	}

	public static RangeRecord FromBytes(byte[] buffer)
	{
		return FromBytes(buffer, 0);
	}

	public static RangeRecord FromBytes(byte[] buffer, int offset)
	{
		RangeRecord data = new RangeRecord();
		data.ReadFrom(buffer, offset);
		return data;
	}

	/// <summary>
	/// Fills low and high in place in the order WriteTo emitted them; the buffer must hold 4 bytes
	/// from the offset.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out low);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out high);
		return offset;
	}

	/// <summary>
	/// Always 2 + 2 = 4.
	/// </summary>
	public int GetSize()
	{
		int c = 0;
		c += sizeof(ushort);
		c += sizeof(ushort);
		return c;
	}

	public override string ToString()
	{
		string s = GetString(23614);
		s += GetString(93461);
		s += GetString(23326) + Low.ToString(GetString(23325));
		s += GetString(23589);
		s += GetString(93446);
		s += GetString(23326) + High.ToString(GetString(23325));
		s += GetString(24020);
		return s;
	}
}


public class StatusRecord5
{
	private ushort status;
	private byte code;
	private byte flags;

	public ushort Status
	{
		get { return status; }
		set { status = value; }
	}

	public byte Code
	{
		get { return code; }
		set { code = value; }
	}

	public byte Flags
	{
		get { return flags; }
		set { flags = value; }
	}
	public StatusRecord5() {}

	public StatusRecord5(ushort statusValue, byte codeValue, byte flagsValue)
	{
		status = statusValue;
		code = codeValue;
		flags = flagsValue;
	}

	public byte[] ToBytes()
	{
		byte[] dst = new byte[GetSize()];
		WriteTo(dst, 0);
		return dst;
	}

	/// <summary>
	/// Also 4 bytes, but unlike HeaderRecord3 the 2-byte Status comes first, followed by Code at +2
	/// and Flags at +3.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Status);
		offset = BigEndianCodec.WriteByte(buffer, offset, Code);
		offset = BigEndianCodec.WriteByte(buffer, offset, Flags);
		return offset;
	}

	public static StatusRecord5 FromBytes(byte[] buffer)
	{
		return FromBytes(buffer, 0);
	}

	public static StatusRecord5 FromBytes(byte[] buffer, int offset)
	{
		StatusRecord5 data = new StatusRecord5();
		data.ReadFrom(buffer, offset);
		return data;
	}

	/// <summary>
	/// Mirrors WriteTo, so Status is read from +0, Code from +2 and Flags from +3.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out status);
		offset = BigEndianCodec.ReadByte(buffer, offset, out code);
		offset = BigEndianCodec.ReadByte(buffer, offset, out flags);
		return offset;
	}

	/// <summary>
	/// Always 2 + 1 + 1 = 4.
	/// </summary>
	public int GetSize()
	{
		int c = 0;
		c += sizeof(ushort);
		c++;
		c++;
		return c;
	}

	public override string ToString()
	{
		string s = GetString(23614);
		s += GetString(93455);
		s += GetString(23326) + Status.ToString(GetString(23325));
		s += GetString(23589);
		s += GetString(93686);
		s += GetString(23326) + Code.ToString(GetString(23495));
		s += GetString(23589);
		s += GetString(93671);
		s += GetString(23326) + Flags.ToString(GetString(23495));
		s += GetString(24020);
		return s;
	}
}


public class CalibrationRecord2
{
	private ushort first;
	private ushort second;
	private ushort third;
	private ushort fourth;

	public ushort First
	{
		get { return first; }
		set { first = value; }
	}

	public ushort Second
	{
		get { return second; }
		set { second = value; }
	}

	public ushort Third
	{
		get { return third; }
		set { third = value; }
	}

	public ushort Fourth
	{
		get { return fourth; }
		set { fourth = value; }
	}
	public CalibrationRecord2() {}

	public CalibrationRecord2(ushort firstValue, ushort secondValue, ushort thirdValue, ushort fourthValue)
	{
		first = firstValue;
		second = secondValue;
		third = thirdValue;
		fourth = fourthValue;
	}

	public byte[] ToBytes()
	{
		byte[] dst = new byte[GetSize()];
		WriteTo(dst, 0);
		return dst;
	}

	/// <summary>
	/// Four consecutive 2-byte values, First to Fourth, for 8 bytes. Reordering these lines changes
	/// the wire layout.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.WriteUInt16(buffer, offset, First);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Second);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Third);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Fourth);
		return offset;
	}

	public static CalibrationRecord2 FromBytes(byte[] buffer)
	{
		return FromBytes(buffer, 0);
	}

	public static CalibrationRecord2 FromBytes(byte[] buffer, int offset)
	{
		CalibrationRecord2 data = new CalibrationRecord2();
		data.ReadFrom(buffer, offset);
		return data;
	}

	/// <summary>
	/// Reads the four values back in the same order into the private fields.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out first);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out second);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out third);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out fourth);
		return offset;
	}

	/// <summary>
	/// Always 4 × 2 = 8.
	/// </summary>
	public int GetSize()
	{
		int c = 0;
		c += sizeof(ushort);
		c += sizeof(ushort);
		c += sizeof(ushort);
		c += sizeof(ushort);
		return c;
	}

	public override string ToString()
	{
		string s = GetString(23614);
		s += GetString(95575);
		s += GetString(23326) + First.ToString(GetString(23325));
		s += GetString(23589);
		s += GetString(95569);
		s += GetString(23326) + Second.ToString(GetString(23325));
		s += GetString(23589);
		s += GetString(95577);
		s += GetString(23326) + Third.ToString(GetString(23325));
		s += GetString(23589);
		s += GetString(95552);
		s += GetString(23326) + Fourth.ToString(GetString(23325));
		s += GetString(24020);
		return s;
	}
}


public partial class DeviceRecord
{
	/// <summary>
	/// Serialized through EnumCodec rather than as a plain byte, so its width is whatever EnumCodec
	/// reports for the value.
	/// </summary>
	private EnumCodec.TI2CDeviceType deviceType;
	private byte index;

	public EnumCodec.TI2CDeviceType DeviceType
	{
		get { return deviceType; }
		set { deviceType = value; }
	}

	public byte Index
	{
		get { return index; }
		set { index = value; }
	}
	public DeviceRecord() {}

	public DeviceRecord(EnumCodec.TI2CDeviceType deviceTypeValue, byte indexValue)
	{
		deviceType = deviceTypeValue;
		index = indexValue;
	}

	public byte[] ToBytes()
	{
		byte[] dst = new byte[GetSize()];
		WriteTo(dst, 0);
		return dst;
	}

	/// <summary>
	/// Writes the device type via EnumCodec, then the Index byte right after wherever that encoding
	/// ends.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = EnumCodec.WriteI2cDeviceType(buffer, offset, DeviceType);
		offset = BigEndianCodec.WriteByte(buffer, offset, Index);
		return offset;
	}

	public static DeviceRecord FromBytes(byte[] buffer)
	{
		return FromBytes(buffer, 0);
	}

	public static DeviceRecord FromBytes(byte[] buffer, int offset)
	{
		DeviceRecord data = new DeviceRecord();
		data.ReadFrom(buffer, offset);
		return data;
	}

	/// <summary>
	/// Index's position depends on how many bytes ReadI2cDeviceType consumed.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = EnumCodec.ReadI2cDeviceType(buffer, offset, out deviceType);
		offset = BigEndianCodec.ReadByte(buffer, offset, out index);
		return offset;
	}

	/// <summary>
	/// The size depends on the current DeviceType, so it is only accurate once the type has been
	/// set or read.
	/// </summary>
	public int GetSize()
	{
		int c = 0;
		c += EnumCodec.GetI2cDeviceTypeSize(DeviceType);
		c++;
		return c;
	}

	/// <summary>
	/// DeviceType is concatenated directly, which uses the enum's own text rather than a numeric
	/// format string.
	/// </summary>
	public override string ToString()
	{
		string s = GetString(23614);
		s += GetString(94766);
		s += DeviceType;
		s += GetString(23589);
		s += GetString(96047);
		s += GetString(23326) + Index.ToString(GetString(23495));
		s += GetString(24020);
		return s;
	}
}


public class ConfigRecord2
{
	private ushort primary;
	private ushort secondary;
	private byte mode;
	/// <summary>
	/// Starts null, but the parameterless constructor replaces it. Every serialization method
	/// dereferences Device, so it must be non-null before use.
	/// </summary>
	private DeviceRecord device = null;

	public ushort Primary
	{
		get { return primary; }
		set { primary = value; }
	}

	public ushort Secondary
	{
		get { return secondary; }
		set { secondary = value; }
	}

	public byte Mode
	{
		get { return mode; }
		set { mode = value; }
	}

	public DeviceRecord Device
	{
		get { return device; }
		set { device = value; }
	}
	/// <summary>
	/// Gives ReadFrom a DeviceRecord to fill in place, which FromBytes relies on.
	/// </summary>
	public ConfigRecord2() { Device = new DeviceRecord(); }

	public ConfigRecord2(ushort primaryValue, ushort secondaryValue, byte modeValue, DeviceRecord deviceValue)
	{
		primary = primaryValue;
		secondary = secondaryValue;
		mode = modeValue;
		device = deviceValue;
	}

	public byte[] ToBytes()
	{
		byte[] dst = new byte[GetSize()];
		WriteTo(dst, 0);
		return dst;
	}

	/// <summary>
	/// Layout is Primary (2 bytes), Secondary (2 bytes), Mode (1 byte), then the nested device
	/// record starting at offset +5.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Primary);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Secondary);
		offset = BigEndianCodec.WriteByte(buffer, offset, Mode);
		offset = Device.WriteTo(buffer, offset);
		return offset;
	}

	public static ConfigRecord2 FromBytes(byte[] buffer)
	{
		return FromBytes(buffer, 0);
	}

	public static ConfigRecord2 FromBytes(byte[] buffer, int offset)
	{
		ConfigRecord2 data = new ConfigRecord2();
		data.ReadFrom(buffer, offset);
		return data;
	}

	/// <summary>
	/// Fills the existing Device in place at the offset reached after Mode.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out primary);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out secondary);
		offset = BigEndianCodec.ReadByte(buffer, offset, out mode);
		offset = Device.ReadFrom(buffer, offset);
		return offset;
	}

	/// <summary>
	/// 2 + 2 + 1 + the device size. For example, if EnumCodec reports 1 byte for the device type,
	/// the total is 5 + 1 + 1 = 7.
	/// </summary>
	public int GetSize()
	{
		int c = 0;
		c += sizeof(ushort);
		c += sizeof(ushort);
		c++;
		c += Device.GetSize();
		return c;
	}

	public override string ToString()
	{
		string s = GetString(23614);
		s += GetString(93654);
		s += GetString(23326) + Primary.ToString(GetString(23325));
		s += GetString(23589);
		s += GetString(93658);
		s += GetString(23326) + Secondary.ToString(GetString(23325));
		s += GetString(23589);
		s += GetString(93646);
		s += GetString(23326) + Mode.ToString(GetString(23495));
		s += GetString(23589);
		s += GetString(93617);
		s += Device.ToString();
		s += GetString(24020);
		return s;
	}
}


public class BistRecord
{
	/// <summary>
	/// The loops below use the literal 3 instead of this constant, while GetSize does use
	/// SecondArrayLength, so both literals must track these values.
	/// </summary>
	public const uint FirstArrayLength = 3;
	public const uint SecondArrayLength = 30;
	private EnumCodec.TBistFSM state;
	private ushort counter;
	private byte control;
	/// <summary>
	/// Always serialized as exactly three entries.
	/// </summary>
	private ushort[] firstArray = null;
	/// <summary>
	/// Count of SecondArray entries that are meaningful; it can exceed the array's capacity of 30.
	/// </summary>
	private byte secondCount;
	private ushort[] secondArray = null;

	public EnumCodec.TBistFSM State
	{
		get { return state; }
		set { state = value; }
	}

	public ushort Counter
	{
		get { return counter; }
		set { counter = value; }
	}

	public byte Control
	{
		get { return control; }
		set { control = value; }
	}

	public ushort[] FirstArray
	{
		get { return firstArray; }
		set { firstArray = value; }
	}

	public byte SecondCount
	{
		get { return secondCount; }
		set { secondCount = value; }
	}

	public ushort[] SecondArray
	{
		get { return secondArray; }
		set { secondArray = value; }
	}
	/// <summary>
	/// Allocates arrays at full capacity so ReadFrom can store into them by index.
	/// </summary>
	public BistRecord()
	{
		firstArray = new ushort[3];
		secondArray = new ushort[30];
	}

	/// <summary>
	/// Stores the caller's arrays by reference. FirstArray needs at least 3 entries, and
	/// SecondArray needs at least min(SecondCount, 30).
	/// </summary>
	public BistRecord(EnumCodec.TBistFSM stateValue, ushort counterValue, byte controlValue, ushort[] firstArrayValue, byte secondCountValue, ushort[] secondArrayValue)
	{
		state = stateValue;
		counter = counterValue;
		control = controlValue;
		firstArray = firstArrayValue;
		secondCount = secondCountValue;
		secondArray = secondArrayValue;
	}

	public byte[] ToBytes()
	{
		byte[] dst = new byte[GetSize()];
		WriteTo(dst, 0);
		return dst;
	}

	/// <summary>
	/// Layout: state (EnumCodec width), Counter (2), Control (1), three 2-byte values, the count
	/// byte, then min(SecondCount, 30) 2-byte values. A count of 40 is written as 40, but only 30
	/// values follow it.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = EnumCodec.WriteBistState(buffer, offset, State);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Counter);
		offset = BigEndianCodec.WriteByte(buffer, offset, Control);
		for (int i = 0; i < 3; i++) offset = BigEndianCodec.WriteUInt16(buffer, offset, FirstArray[i]);
		offset = BigEndianCodec.WriteByte(buffer, offset, SecondCount);
		for (int i = 0; i < SecondCount && i < 30; i++) offset = BigEndianCodec.WriteUInt16(buffer, offset, SecondArray[i]);
		return offset;
	}

	public static BistRecord FromBytes(byte[] buffer)
	{
		return FromBytes(buffer, 0);
	}

	public static BistRecord FromBytes(byte[] buffer, int offset)
	{
		BistRecord data = new BistRecord();
		data.ReadFrom(buffer, offset);
		return data;
	}

	/// <summary>
	/// Mirrors WriteTo, including the cap: a stored count of 40 reads 30 values and leaves the rest
	/// unread, which lands the offset where the writer stopped.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = EnumCodec.ReadBistState(buffer, offset, out state);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out counter);
		offset = BigEndianCodec.ReadByte(buffer, offset, out control);
		for (int i = 0; i < 3; i++) offset = BigEndianCodec.ReadUInt16(buffer, offset, out firstArray[i]);
		offset = BigEndianCodec.ReadByte(buffer, offset, out secondCount);
		for (int i = 0; i < SecondCount && i < 30; i++) offset = BigEndianCodec.ReadUInt16(buffer, offset, out secondArray[i]);
		return offset;
	}

	/// <summary>
	/// State size + 2 + 1 + 6 + 1 + 2 × min(SecondCount, 30). With SecondCount 5 this is state size
	/// + 10 + 10; with SecondCount 200 the capped term gives 60.
	/// </summary>
	public int GetSize()
	{
		int c = 0;
		c += EnumCodec.GetBistStateSize(State);
		c += sizeof(ushort);
		c++;
		c += 6;
		c++;
		c += (int)Math.Min(SecondCount, SecondArrayLength) * 2;
		return c;
	}

	/// <summary>
	/// Lists only the entries that are serialized, at most 30, while still printing the raw
	/// SecondCount.
	/// </summary>
	public override string ToString()
	{
		string s = GetString(23614);
		s += GetString(93600);
		s += State;
		s += GetString(23589);
		s += GetString(93654);
		s += GetString(23326) + Counter.ToString(GetString(23325));
		s += GetString(23589);
		s += GetString(93646);
		s += GetString(23326) + Control.ToString(GetString(23495));
		s += GetString(23589);
		s += GetString(93586);
		string sep = GetString(23497);
		for (int i = 0; i < 3; i++)
		{
			s += sep;
			s += GetString(23326) + FirstArray[i].ToString(GetString(23325));
			sep = GetString(23589);
		}
		s += GetString(23479);
		s += GetString(23589);
		s += GetString(93571);
		s += GetString(23326) + SecondCount.ToString(GetString(23495));
		s += GetString(23589);
		s += GetString(93809);
		// Resets the separator so the second list starts with the same prefix as the first.
		sep = GetString(23497);
		for (int i = 0; i < SecondCount && i < 30; i++)
		{
			s += sep;
			s += GetString(23326) + SecondArray[i].ToString(GetString(23325));
			sep = GetString(23589);
		}
		s += GetString(23479);
		s += GetString(24020);
		return s;
	}
}
