/*
 * Defines small message and configuration records, each stored as a fixed sequence of fields in a
 * flat byte array. Every class follows one pattern: ToBytes allocates GetSerializedSize bytes and
 * has WriteTo fill them, while FromBytes or FromBytesAt build a default instance and let ReadFrom
 * fill it in place. WriteTo and ReadFrom take a start offset and return the offset just past their
 * last byte. Nested records (TimeStamp around CalendarDate, DaylightClampTimes around four
 * TimeOfDay values, TimeTableConfig around DaylightClampTimes) chain their children's calls by
 * passing that offset along. The bytes carry no field tags, so WriteTo, ReadFrom and
 * GetSerializedSize must list fields in the same order; OblaniaMessage alone leads with a type
 * value that decides how the rest is read.
 */
using System;
using System.Linq;
using System.Runtime;

/// <summary>
/// Pairs a message type with a payload object; the type decides which concrete payload class
/// ReadFrom builds.
/// </summary>
public class OblaniaMessage {
	EnumCodec.MessageType messageType;
	IRangeCodec payload;
	
	public EnumCodec.MessageType MessageType { get { return messageType; } set { messageType = value; } }
	public IRangeCodec Payload { get { return payload; } set { payload = value; } }
	/// <summary>
	/// These accessors use the as operator, so each returns null unless Payload holds that class.
	/// For example, after reading a Groupcast message only GroupcastPayload is non-null.
	/// </summary>
	public ExtendedAddress UnicastPayload { get { return this.Payload as ExtendedAddress; } }
	public PanLogicalAddress GroupcastPayload { get { return this.Payload as PanLogicalAddress; } }
	public PanAddress BroadcastPayload { get { return this.Payload as PanAddress; } }
	public SentinelMessage SetupPayload { get { return this.Payload as SentinelMessage; } }
	public FillerMessage NoDestinationPayload { get { return this.Payload as FillerMessage; } }
	
	/// <summary>
	/// Leaves payload null, so WriteTo, GetSerializedSize and ToString, which all call into
	/// Payload, need ReadFrom or the Payload setter to run first.
	/// </summary>
	public OblaniaMessage() {
	}
	
	public OblaniaMessage(EnumCodec.MessageType messageType, IRangeCodec payload) {
		this.messageType = messageType;
		this.payload = payload;
	}
	
	/// <summary>
	/// The buffer is sized by GetSerializedSize, so WriteTo must write exactly that many bytes for
	/// the array to come back fully filled.
	/// </summary>
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	public int WriteTo(byte[] data, int p) {
		// The type goes first because ReadFrom reads it first to choose the payload class.
		p = EnumCodec.WriteMessageType(data, p, MessageType);
		p = Payload.Serialize(data, p);
		return p;
	}
	
	public static OblaniaMessage FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static OblaniaMessage FromBytesAt(byte[] data, int p) {
		OblaniaMessage item = new OblaniaMessage();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		// The type is read straight into the field through out, before the switch inspects it.
		p = EnumCodec.ReadMessageType(data, p, out this.messageType);
		// Each case creates an empty payload of the class tied to that type and lets it
		// deserialize from the current offset. A type matching no case leaves payload unchanged
		// (null on a fresh instance) and returns the offset just after the type.
		switch(this.MessageType) {
		case EnumCodec.MessageType.kMessageType_Unicast:
			this.payload = new ExtendedAddress();
			p = Payload.Deserialize(data, p);
			break;
		case EnumCodec.MessageType.kMessageType_Groupcast:
			this.payload = new PanLogicalAddress();
			p = Payload.Deserialize(data, p);
			break;
		case EnumCodec.MessageType.kMessageType_Broadcast:
			this.payload = new PanAddress();
			p = Payload.Deserialize(data, p);
			break;
		case EnumCodec.MessageType.kMessageType_Setup:
			this.payload = new SentinelMessage();
			p = Payload.Deserialize(data, p);
			break;
		case EnumCodec.MessageType.kMessageType_NoDestination:
			this.payload = new FillerMessage();
			p = Payload.Deserialize(data, p);
			break;
		} //end switch
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		// The type's width comes from EnumCodec and may depend on its value, so it is not a fixed
		// constant here.
		size += EnumCodec.MessageTypeLength(this.MessageType);
		size += Payload.SerialLength();
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "type: ";
		s += this.MessageType.ToString();
		s += ", ";
		s += "oblania_address: ";
		// Every payload kind is printed under the same label, using the payload's own ToString.
		s += this.Payload.ToString();
		s += "}\n";
		return s;
	}
}


/// <summary>
/// A 4-byte record holding a signed 16-bit integer part followed by an unsigned 16-bit fractional
/// part.
/// </summary>
public class FixedPointValue {
	short integer;
	ushort fractional;
	
	public short Integer { get { return integer; } set { integer = value; } }
	public ushort Fractional { get { return fractional; } set { fractional = value; } }
	
	public FixedPointValue() {
	}
	
	public FixedPointValue(short integer, ushort fractional) {
		this.integer = integer;
		this.fractional = fractional;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	/// <summary>
	/// Integer is written before Fractional; ReadFrom reads them in that same order.
	/// </summary>
	public int WriteTo(byte[] data, int p) {
		p = PrimitiveCodec.WriteInt16(data, p, Integer);
		p = PrimitiveCodec.WriteUInt16(data, p, Fractional);
		return p;
	}
	
	public static FixedPointValue FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static FixedPointValue FromBytesAt(byte[] data, int p) {
		FixedPointValue item = new FixedPointValue();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		p = PrimitiveCodec.ReadInt16(data, p, out this.integer);
		p = PrimitiveCodec.ReadUInt16(data, p, out this.fractional);
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += 2;
		size += 2;
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "integer: ";
		s += this.Integer.ToString();
		s += ", ";
		s += "fractional: ";
		// The fractional part prints as four zero-padded hex digits, so 32768 appears as 0x8000.
		s += "0x" + this.Fractional.ToString("x4");
		s += "}\n";
		return s;
	}
}

/// <summary>
/// A 2-byte record: one byte Rssi, then one byte Lqi, stored raw with no scaling.
/// </summary>
public class LinkQuality {
	byte rssi;
	byte lqi;
	
	public byte Rssi { get { return rssi; } set { rssi = value; } }
	public byte Lqi { get { return lqi; } set { lqi = value; } }
	
	public LinkQuality() {
	}
	
	public LinkQuality(byte rssi, byte lqi) {
		this.rssi = rssi;
		this.lqi = lqi;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	public int WriteTo(byte[] data, int p) {
		p = PrimitiveCodec.WriteByte(data, p, Rssi);
		p = PrimitiveCodec.WriteByte(data, p, Lqi);
		return p;
	}
	
	public static LinkQuality FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static LinkQuality FromBytesAt(byte[] data, int p) {
		LinkQuality item = new LinkQuality();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		p = PrimitiveCodec.ReadByte(data, p, out this.rssi);
		p = PrimitiveCodec.ReadByte(data, p, out this.lqi);
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += 1;
		size += 1;
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "rssi: ";
		// The x2 format zero-pads, so a value of 5 prints as 0x05.
		s += "0x" + this.Rssi.ToString("x2");
		s += ", ";
		s += "lqi: ";
		s += "0x" + this.Lqi.ToString("x2");
		s += "}\n";
		return s;
	}
}

public partial class DeviceAddress {
	/// <summary>
	/// AddressLength is 6, matching the literal 6 used by the loops and the size calculation below.
	/// </summary>
	public const uint AddressLength = 6;
	byte[] bytes;
	
	public byte[] Bytes { get { return bytes; } set { bytes = value; } }
	
	public DeviceAddress() {
		// Allocates the 6-byte array up front so ReadFrom can write into it element by element.
		this.bytes = new byte[6];
	}
	
	/// <summary>
	/// Stores the caller's array reference without copying, so a later ReadFrom overwrites the
	/// caller's bytes. WriteTo, ReadFrom and ToString index positions 0 to 5, so the array needs at
	/// least six elements; any further ones are ignored.
	/// </summary>
	public DeviceAddress(byte[] bytes) {
		this.bytes = bytes;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	public int WriteTo(byte[] data, int p) {
		// Copies the six bytes one at a time in index order, advancing the offset by one each
		// time.
		for (int i = 0; i < 6; i++) {
			p = PrimitiveCodec.WriteByte(data, p, Bytes[i]);
		}
		return p;
	}
	
	public static DeviceAddress FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static DeviceAddress FromBytesAt(byte[] data, int p) {
		DeviceAddress item = new DeviceAddress();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		for (int i = 0; i < 6; i++) {
			// Each byte goes through out directly into the existing array slot, so the array must
			// already exist.
			p = PrimitiveCodec.ReadByte(data, p, out this.bytes[i]);
		}
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += 6;
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "addr: ";
		string sep1 = "[";
		// The separator starts as an opening bracket and becomes a comma after the first byte,
		// giving output such as [0x01, 0x02, ...].
		for(int i = 0; i < 6; i++) {
			s += sep1;
			s += "0x" + this.Bytes[i].ToString("x2");
			sep1 = ", ";
		}
		s += "]";
		s += "}\n";
		return s;
	}
}

/// <summary>
/// Six fields serialized in declaration order; the two enum fields get their widths from EnumCodec,
/// the rest are fixed.
/// </summary>
public class NodeTestConfig {
	EnumCodec.KNodetestMode nodeTestMode;
	ushort txPowerMode;
	sbyte power;
	EnumCodec.OblaniaPeripheralState previousPeripheralState;
	ushort testTime;
	ushort testPackets;
	
	public EnumCodec.KNodetestMode NodeTestMode { get { return nodeTestMode; } set { nodeTestMode = value; } }
	public ushort TxPowerMode { get { return txPowerMode; } set { txPowerMode = value; } }
	public sbyte Power { get { return power; } set { power = value; } }
	public EnumCodec.OblaniaPeripheralState PreviousPeripheralState { get { return previousPeripheralState; } set { previousPeripheralState = value; } }
	public ushort TestTime { get { return testTime; } set { testTime = value; } }
	public ushort TestPackets { get { return testPackets; } set { testPackets = value; } }
	
	public NodeTestConfig() {
	}
	
	public NodeTestConfig(EnumCodec.KNodetestMode nodeTestMode, ushort txPowerMode, sbyte power, EnumCodec.OblaniaPeripheralState previousPeripheralState, ushort testTime, ushort testPackets) {
		this.nodeTestMode = nodeTestMode;
		this.txPowerMode = txPowerMode;
		this.power = power;
		this.previousPeripheralState = previousPeripheralState;
		this.testTime = testTime;
		this.testPackets = testPackets;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	/// <summary>
	/// Order here is mode, tx power mode, power, previous state, test time, test packets; ReadFrom
	/// and GetSerializedSize follow the same order.
	/// </summary>
	public int WriteTo(byte[] data, int p) {
		p = EnumCodec.WriteKNodetestMode(data, p, NodeTestMode);
		p = PrimitiveCodec.WriteUInt16(data, p, TxPowerMode);
		// Power is a signed byte, so negative values round-trip through WriteSByte and ReadSByte.
		p = PrimitiveCodec.WriteSByte(data, p, Power);
		p = EnumCodec.WritePeripheralState(data, p, PreviousPeripheralState);
		p = PrimitiveCodec.WriteUInt16(data, p, TestTime);
		p = PrimitiveCodec.WriteUInt16(data, p, TestPackets);
		return p;
	}
	
	public static NodeTestConfig FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static NodeTestConfig FromBytesAt(byte[] data, int p) {
		NodeTestConfig item = new NodeTestConfig();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		p = EnumCodec.ReadKNodetestMode(data, p, out this.nodeTestMode);
		p = PrimitiveCodec.ReadUInt16(data, p, out this.txPowerMode);
		p = PrimitiveCodec.ReadSByte(data, p, out this.power);
		p = EnumCodec.ReadPeripheralState(data, p, out this.previousPeripheralState);
		p = PrimitiveCodec.ReadUInt16(data, p, out this.testTime);
		p = PrimitiveCodec.ReadUInt16(data, p, out this.testPackets);
		return p;
	}
	
	/// <summary>
	/// The total is mode size + 2 + 1 + state size + 2 + 2; if both enums take one byte, that is 9
	/// bytes.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += EnumCodec.GetKNodetestModeSize(this.NodeTestMode);
		size += 2;
		size += 1;
		size += EnumCodec.GetPeripheralStateSize(this.PreviousPeripheralState);
		size += 2;
		size += 2;
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "nodetestMode: ";
		s += this.NodeTestMode.ToString();
		s += ", ";
		s += "txPowerMode: ";
		s += "0x" + this.TxPowerMode.ToString("x4");
		s += ", ";
		s += "power: ";
		s += this.Power.ToString();
		s += ", ";
		s += "previousPeripheralState: ";
		s += this.PreviousPeripheralState.ToString();
		s += ", ";
		s += "testTime: ";
		// TestTime and TestPackets print in hex, so 300 appears as 0x012c.
		s += "0x" + this.TestTime.ToString("x4");
		s += ", ";
		s += "testPackets: ";
		s += "0x" + this.TestPackets.ToString("x4");
		s += "}\n";
		return s;
	}
}

/// <summary>
/// Four raw bytes with no range check, so a month of 13 or a day of 0 is stored and read back
/// unchanged.
/// </summary>
public class CalendarDate {
	byte year;
	byte month;
	byte day;
	byte dayOfWeek;
	
	public byte Year { get { return year; } set { year = value; } }
	public byte Month { get { return month; } set { month = value; } }
	public byte Day { get { return day; } set { day = value; } }
	public byte DayOfWeek { get { return dayOfWeek; } set { dayOfWeek = value; } }
	
	public CalendarDate() {
	}
	
	public CalendarDate(byte year, byte month, byte day, byte dayOfWeek) {
		this.year = year;
		this.month = month;
		this.day = day;
		this.dayOfWeek = dayOfWeek;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	/// <summary>
	/// Year, month, day and day of week are written one byte each, in that order.
	/// </summary>
	public int WriteTo(byte[] data, int p) {
		p = PrimitiveCodec.WriteByte(data, p, Year);
		p = PrimitiveCodec.WriteByte(data, p, Month);
		p = PrimitiveCodec.WriteByte(data, p, Day);
		p = PrimitiveCodec.WriteByte(data, p, DayOfWeek);
		return p;
	}
	
	public static CalendarDate FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static CalendarDate FromBytesAt(byte[] data, int p) {
		CalendarDate item = new CalendarDate();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		p = PrimitiveCodec.ReadByte(data, p, out this.year);
		p = PrimitiveCodec.ReadByte(data, p, out this.month);
		p = PrimitiveCodec.ReadByte(data, p, out this.day);
		p = PrimitiveCodec.ReadByte(data, p, out this.dayOfWeek);
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += 1;
		size += 1;
		size += 1;
		size += 1;
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "year: ";
		// Fields print in hex rather than decimal, so a year of 24 shows as 0x18.
		s += "0x" + this.Year.ToString("x2");
		s += ", ";
		s += "month: ";
		s += "0x" + this.Month.ToString("x2");
		s += ", ";
		s += "day: ";
		s += "0x" + this.Day.ToString("x2");
		s += ", ";
		s += "dayOfWeek: ";
		s += "0x" + this.DayOfWeek.ToString("x2");
		s += "}\n";
		return s;
	}
}

/// <summary>
/// A 7-byte record: the 4-byte CalendarDate followed by one byte each for hour, minute and second.
/// </summary>
public class TimeStamp {
	CalendarDate date;
	byte hour;
	byte minute;
	byte second;
	
	public CalendarDate Date { get { return date; } set { date = value; } }
	public byte Hour { get { return hour; } set { hour = value; } }
	public byte Minute { get { return minute; } set { minute = value; } }
	public byte Second { get { return second; } set { second = value; } }
	
	public TimeStamp() {
		// Creates the nested date so ReadFrom can fill it in place; the other constructor stores
		// whatever date it is given, and WriteTo, ReadFrom and GetSerializedSize all call into it.
		this.date = new CalendarDate();
	}
	
	public TimeStamp(CalendarDate date, byte hour, byte minute, byte second) {
		this.date = date;
		this.hour = hour;
		this.minute = minute;
		this.second = second;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	public int WriteTo(byte[] data, int p) {
		// The date's WriteTo returns the offset after its four bytes, which is where the hour is
		// written.
		p = this.Date.WriteTo(data, p);
		p = PrimitiveCodec.WriteByte(data, p, Hour);
		p = PrimitiveCodec.WriteByte(data, p, Minute);
		p = PrimitiveCodec.WriteByte(data, p, Second);
		return p;
	}
	
	public static TimeStamp FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static TimeStamp FromBytesAt(byte[] data, int p) {
		TimeStamp item = new TimeStamp();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		// Reading starts with the date so the time bytes are taken from the offset it returns,
		// mirroring WriteTo.
		p = this.Date.ReadFrom(data, p);
		p = PrimitiveCodec.ReadByte(data, p, out this.hour);
		p = PrimitiveCodec.ReadByte(data, p, out this.minute);
		p = PrimitiveCodec.ReadByte(data, p, out this.second);
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += this.Date.GetSerializedSize();
		size += 1;
		size += 1;
		size += 1;
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "date: ";
		s += this.Date.ToString();
		s += ", ";
		s += "hour: ";
		s += "0x" + this.Hour.ToString("x2");
		s += ", ";
		s += "minute: ";
		s += "0x" + this.Minute.ToString("x2");
		s += ", ";
		s += "second: ";
		s += "0x" + this.Second.ToString("x2");
		s += "}\n";
		return s;
	}
}

/// <summary>
/// A 2-byte record: hour, then minute, each one raw byte.
/// </summary>
public class TimeOfDay {
	byte hour;
	byte minute;
	
	public byte Hour { get { return hour; } set { hour = value; } }
	public byte Minute { get { return minute; } set { minute = value; } }
	
	public TimeOfDay() {
	}
	
	public TimeOfDay(byte hour, byte minute) {
		this.hour = hour;
		this.minute = minute;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	public int WriteTo(byte[] data, int p) {
		p = PrimitiveCodec.WriteByte(data, p, Hour);
		p = PrimitiveCodec.WriteByte(data, p, Minute);
		return p;
	}
	
	public static TimeOfDay FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static TimeOfDay FromBytesAt(byte[] data, int p) {
		TimeOfDay item = new TimeOfDay();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		p = PrimitiveCodec.ReadByte(data, p, out this.hour);
		p = PrimitiveCodec.ReadByte(data, p, out this.minute);
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += 1;
		size += 1;
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "hour: ";
		s += "0x" + this.Hour.ToString("x2");
		s += ", ";
		s += "minute: ";
		s += "0x" + this.Minute.ToString("x2");
		s += "}\n";
		return s;
	}
}

/// <summary>
/// Four TimeOfDay values, 2 bytes each, for 8 bytes in total.
/// </summary>
public class DaylightClampTimes {
	TimeOfDay sunriseEarlyClamp;
	TimeOfDay sunriseLateClamp;
	TimeOfDay sunsetEarlyClamp;
	TimeOfDay sunsetLateClamp;
	
	public TimeOfDay SunriseEarlyClamp { get { return sunriseEarlyClamp; } set { sunriseEarlyClamp = value; } }
	public TimeOfDay SunriseLateClamp { get { return sunriseLateClamp; } set { sunriseLateClamp = value; } }
	public TimeOfDay SunsetEarlyClamp { get { return sunsetEarlyClamp; } set { sunsetEarlyClamp = value; } }
	public TimeOfDay SunsetLateClamp { get { return sunsetLateClamp; } set { sunsetLateClamp = value; } }
	
	public DaylightClampTimes() {
		// All four children are created here because ReadFrom fills existing objects rather than
		// building new ones.
		this.sunriseEarlyClamp = new TimeOfDay();
		this.sunriseLateClamp = new TimeOfDay();
		this.sunsetEarlyClamp = new TimeOfDay();
		this.sunsetLateClamp = new TimeOfDay();
	}
	
	public DaylightClampTimes(TimeOfDay sunriseEarlyClamp, TimeOfDay sunriseLateClamp, TimeOfDay sunsetEarlyClamp, TimeOfDay sunsetLateClamp) {
		this.sunriseEarlyClamp = sunriseEarlyClamp;
		this.sunriseLateClamp = sunriseLateClamp;
		this.sunsetEarlyClamp = sunsetEarlyClamp;
		this.sunsetLateClamp = sunsetLateClamp;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	/// <summary>
	/// Order is sunrise early, sunrise late, sunset early, sunset late; ReadFrom reads in the same
	/// order, so swapping lines here alone would swap values on read.
	/// </summary>
	public int WriteTo(byte[] data, int p) {
		p = this.SunriseEarlyClamp.WriteTo(data, p);
		p = this.SunriseLateClamp.WriteTo(data, p);
		p = this.SunsetEarlyClamp.WriteTo(data, p);
		p = this.SunsetLateClamp.WriteTo(data, p);
		return p;
	}
	
	public static DaylightClampTimes FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static DaylightClampTimes FromBytesAt(byte[] data, int p) {
		DaylightClampTimes item = new DaylightClampTimes();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		p = this.SunriseEarlyClamp.ReadFrom(data, p);
		p = this.SunriseLateClamp.ReadFrom(data, p);
		p = this.SunsetEarlyClamp.ReadFrom(data, p);
		p = this.SunsetLateClamp.ReadFrom(data, p);
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += this.SunriseEarlyClamp.GetSerializedSize();
		size += this.SunriseLateClamp.GetSerializedSize();
		size += this.SunsetEarlyClamp.GetSerializedSize();
		size += this.SunsetLateClamp.GetSerializedSize();
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "sunriseEarlyClamp: ";
		s += this.SunriseEarlyClamp.ToString();
		s += ", ";
		s += "sunriseLateClamp: ";
		s += this.SunriseLateClamp.ToString();
		s += ", ";
		s += "sunsetEarlyClamp: ";
		s += this.SunsetEarlyClamp.ToString();
		s += ", ";
		s += "sunsetLateClamp: ";
		s += this.SunsetLateClamp.ToString();
		s += "}\n";
		return s;
	}
}

/// <summary>
/// Clamp times (8 bytes), a 16-bit entry count, then 16-bit entries, with at most MaxEntries (1000)
/// entries written or read.
/// </summary>
public class TimeTableConfig {
	public const uint MaxEntries = 1000;
	DaylightClampTimes data;
	ushort numEntries;
	ushort[] entries;
	
	public DaylightClampTimes Data { get { return data; } set { data = value; } }
	public ushort NumEntries { get { return numEntries; } set { numEntries = value; } }
	public ushort[] Entries { get { return entries; } set { entries = value; } }
	
	public TimeTableConfig() {
		this.data = new DaylightClampTimes();
		// Allocates the full 1000 slots so ReadFrom can store any count up to the cap without
		// resizing.
		this.entries = new ushort[1000];
	}
	
	/// <summary>
	/// The given array is stored as-is; WriteTo and ToString index it up to the smaller of
	/// numEntries and 1000, so it needs at least that many elements.
	/// </summary>
	public TimeTableConfig(DaylightClampTimes data, ushort numEntries, ushort[] entries) {
		this.data = data;
		this.numEntries = numEntries;
		this.entries = entries;
	}
	
	public byte[] ToBytes() {
		byte[] data = new byte[GetSerializedSize()];
		WriteTo(data, 0);
		return data;
	}
	
	public int WriteTo(byte[] data, int p) {
		p = this.Data.WriteTo(data, p);
		// The count is written unchanged, even when it is above 1000.
		p = PrimitiveCodec.WriteUInt16(data, p, NumEntries);
		// The loop stops at the smaller of NumEntries and 1000, so NumEntries 3 writes three
		// entries and NumEntries 1200 writes 1000.
		for(int i = 0; i < this.NumEntries && i < 1000; i++) {
			p = PrimitiveCodec.WriteUInt16(data, p, Entries[i]);
		}
		return p;
	}
	
	public static TimeTableConfig FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	
	public static TimeTableConfig FromBytesAt(byte[] data, int p) {
		TimeTableConfig item = new TimeTableConfig();
		item.ReadFrom(data, p);
		return item;
	}
	
	public int ReadFrom(byte[] data, int p) {
		p = this.Data.ReadFrom(data, p);
		// The count read here bounds the loop below, which fills the preallocated array from index
		// 0.
		p = PrimitiveCodec.ReadUInt16(data, p, out this.numEntries);
		for(int i = 0; i < this.NumEntries && i < 1000; i++) {
			p = PrimitiveCodec.ReadUInt16(data, p, out this.entries[i]);
		}
		return p;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += this.Data.GetSerializedSize();
		size += 2;
		// The count is capped at 1000 before doubling; NumEntries 3 gives 8 + 2 + 6 = 16 bytes,
		// and NumEntries 1500 gives 8 + 2 + 2000 = 2010 bytes.
		size += Math.Min((int)this.NumEntries, 1000) * 2;
		return size;
	}
	
	public override string ToString() {
		string s = "{";
		s += "data: ";
		s += this.Data.ToString();
		s += ", ";
		s += "numTTEntries: ";
		// The count prints as four hex digits, so 20 entries appears as 0x0014.
		s += "0x" + this.NumEntries.ToString("x4");
		s += ", ";
		s += "ttEntries: ";
		string sep1 = "[";
		uint i;
		// Like the serializers, this loop is bounded by NumEntries and by the 1000 cap.
		for(i = 0; i < this.NumEntries && i < 1000; i++) {
			s += sep1;
			s += "0x" + this.Entries[i].ToString("x4");
			sep1 = ", ";
		}
		s += "]";
		s += "}\n";
		return s;
	}
}
