using System;

using System.Linq;
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
#pragma warning disable RECS0017 // Possible compare of value type with 'null'
#pragma warning disable RECS0022 // A catch clause that catches System.Exception and has an empty body
#pragma warning disable RECS0060 // Redundant cast inside 'using' expression
#pragma warning disable RECS0096 // Type parameter is never used
#pragma warning disable RECS0098 // Redundant 'params' modifier

/*
 * CronDate
 * Represents a generic set, month, day and day of week specification via
 * cron compatible binary packed form. This is moslty intended for
 * consolidating the month, day and dayOfWeek fields in support of
 * CronDateTime
 */
public class CronDate {
	// Constants: MonthLength
	public const uint MonthLength = 2u;
	// Constants: DayLength
	public const uint DayLength = 4u;

	// CronDate: Month
	// A 12-bit bitmask representation of the month to trigger on
	private byte[] month;
	// CronDate: Day
	// A 31-bit bitmask representation of the day to trigger on
	private byte[] day;
	// CronDate: DayOfWeek
	// !0, day of week to trigger on
	// 0, trigger indefinitely on any day of week
	private byte dayOfWeek;
	// CronDate: CronDateOptions
	// Internal options for cronDate handling. Set to 0 unless explicitly needed
	private byte cronDateOptions;

	/*
	 * CronDate.Month
	 * A 12-bit bitmask representation of the month to trigger on
	 * length: 2
	 */
	public byte[] Month {
		get {
			return month;
		}
		set {
			month = value;
		}
	}

	/*
	 * CronDate.Day
	 * A 31-bit bitmask representation of the day to trigger on
	 * length: 4
	 */
	public byte[] Day {
		get {
			return day;
		}
		set {
			day = value;
		}
	}

	/*
	 * CronDate.DayOfWeek
	 * !0, day of week to trigger on
	 * 0, trigger indefinitely on any day of week
	 */
	public byte DayOfWeek {
		get {
			return dayOfWeek;
		}
		set {
			dayOfWeek = value;
		}
	}

	/*
	 * CronDate.CronDateOptions
	 * Internal options for cronDate handling. Set to 0 unless explicitly needed
	 */
	public byte CronDateOptions {
		get {
			return cronDateOptions;
		}
		set {
			cronDateOptions = value;
		}
	}

	/*
	 * Initializes a new instance of the CronDate class.
	 */
	public CronDate() {
		month = new byte[2];
		day = new byte[4];
	}

	/*
	 * Initializes a new instance of the CronDate class.
	 */
	public CronDate(byte[] month, byte[] day, byte dayOfWeek, byte cronDateOptions) {
		this.month = month;
		this.day = day;
		this.dayOfWeek = dayOfWeek;
		this.cronDateOptions = cronDateOptions;
	}

	/*
	 * Packs CronDate into a binary buffer
	 */
	public byte[] ToBytes() {
		// The buffer is sized exactly to GetSerializedSize, so any field added to WriteTo must
		// also be counted there or the write runs past the end.
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs CronDate into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		// Fixed wire layout: 2 month bytes, 4 day bytes, then dayOfWeek and options, 8 bytes in
		// all. Returns the index just past the last byte written so callers can chain records.
		for (int i = 0; i < 2; i++) {
			index = PrimitiveCodec.WriteByte(buf, index, Month[i]);
		}

		for (int i = 0; i < 4; i++) {
			index = PrimitiveCodec.WriteByte(buf, index, Day[i]);
		}

		index = PrimitiveCodec.WriteByte(buf, index, DayOfWeek);
		index = PrimitiveCodec.WriteByte(buf, index, CronDateOptions);

		return index;
	}

	/*
	 * Unpacks CronDate from a binary buffer starting at offset 0
	 */
	public static CronDate Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks CronDate from a binary buffer starting at
	 * the given offset
	 */
	public static CronDate Parse(byte[] buf, int index) {
		// A fresh instance supplies pre-sized arrays, which ReadFrom fills in place.
		CronDate obj = new CronDate();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks CronDate from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		// Reads into the existing month and day arrays rather than allocating, so they must
		// already hold at least 2 and 4 elements; arrays passed to the constructor with fewer
		// elements fail here.
		for (int i = 0; i < 2; i++) {
			index = PrimitiveCodec.ReadByte(buf, index, out month[i]);
		}

		for (int i = 0; i < 4; i++) {
			index = PrimitiveCodec.ReadByte(buf, index, out day[i]);
		}

		index = PrimitiveCodec.ReadByte(buf, index, out dayOfWeek);
		index = PrimitiveCodec.ReadByte(buf, index, out cronDateOptions);

		return index;
	}

	/*
	 * Gets the packed size of CronDate
	 */
	public int GetSerializedSize() {
		// Constant 8 bytes (2 + 4 + 1 + 1); it must match what WriteTo and ReadFrom actually
		// touch, because ToBytes sizes its buffer from this value alone.
		int mlen = 0;

		mlen += 2;

		mlen += 4;

		mlen += 1;
		mlen += 1;

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		// Bytes print as two-digit lowercase hex, for example a month mask of 0x01 0x80 shows as
		// [0x01, 0x80]. The trailing newline is also emitted when nested inside a parent's output.
		string str = "{";

		str += "month: ";
		string fmt1 = "[";
		int i;
		for (i = 0; i < 2; i++) {
			str += fmt1;
			str = str + "0x" + Month[i].ToString("x2");
			fmt1 = ", ";
		}
		str += "]";
		str += ", ";

		str += "day: ";
		string fmt2 = "[";
		for (i = 0; i < 4; i++) {
			str += fmt2;
			str = str + "0x" + Day[i].ToString("x2");
			fmt2 = ", ";
		}
		str += "]";
		str += ", ";

		str += "dayOfWeek: ";
		str = str + "0x" + DayOfWeek.ToString("x2");
		str += ", ";

		str += "cronDateOptions: ";
		str = str + "0x" + CronDateOptions.ToString("x2");

		str += "}\n";
		return str;
	}

}

public class CronDateTime {
	// Constants: HourLength
	public const uint HourLength = 3u;
	// Constants: MinuteLength
	public const uint MinuteLength = 8u;

	// CronDateTime: Date
	private CronDate date;
	// CronDateTime: Hour
	private byte[] hour;
	// CronDateTime: Minute
	private byte[] minute;

	/*
	 * CronDateTime.Date
	 * CronDate
	 */
	public CronDate Date {
		get {
			return date;
		}
		set {
			date = value;
		}
	}

	/*
	 * CronDateTime.Hour
	 * length: 3
	 */
	public byte[] Hour {
		get {
			return hour;
		}
		set {
			hour = value;
		}
	}

	/*
	 * CronDateTime.Minute
	 * length: 8
	 */
	public byte[] Minute {
		get {
			return minute;
		}
		set {
			minute = value;
		}
	}

	/*
	 * Initializes a new instance of the CronDateTime class.
	 */
	public CronDateTime() {
		date = new CronDate();
		hour = new byte[3];
		minute = new byte[8];
	}

	/*
	 * Initializes a new instance of the CronDateTime class.
	 */
	public CronDateTime(CronDate date, byte[] hour, byte[] minute) {
		// Stores the given references as they are; a null date or short hour/minute array only
		// fails later, when packing, parsing or printing.
		this.date = date;
		this.hour = hour;
		this.minute = minute;
	}

	/*
	 * Packs CronDateTime into a binary buffer
	 */
	public byte[] ToBytes() {
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs CronDateTime into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		// The nested CronDate comes first on the wire, so this record is 8 + 3 + 8 = 19 bytes:
		// date, then 3 hour bytes, then 8 minute bytes.
		index = Date.WriteTo(buf, index);

		for (int i = 0; i < 3; i++) {
			index = PrimitiveCodec.WriteByte(buf, index, Hour[i]);
		}

		for (int i = 0; i < 8; i++) {
			index = PrimitiveCodec.WriteByte(buf, index, Minute[i]);
		}

		return index;
	}

	/*
	 * Unpacks CronDateTime from a binary buffer starting at offset 0
	 */
	public static CronDateTime Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks CronDateTime from a binary buffer starting at
	 * the given offset
	 */
	public static CronDateTime Parse(byte[] buf, int index) {
		CronDateTime obj = new CronDateTime();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks CronDateTime from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		// Order must mirror WriteTo exactly; the date's returned index is where the hour bytes
		// begin.
		index = Date.ReadFrom(buf, index);

		for (int i = 0; i < 3; i++) {
			index = PrimitiveCodec.ReadByte(buf, index, out hour[i]);
		}

		for (int i = 0; i < 8; i++) {
			index = PrimitiveCodec.ReadByte(buf, index, out minute[i]);
		}

		return index;
	}

	/*
	 * Gets the packed size of CronDateTime
	 */
	public int GetSerializedSize() {
		int mlen = 0;

		mlen += Date.GetSerializedSize();

		mlen += 3;

		mlen += 8;

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		string str = "{";

		str += "cronDate: ";
		str += Date.ToString();
		str += ", ";

		str += "hour: ";
		string fmt1 = "[";
		int i;
		for (i = 0; i < 3; i++) {
			str += fmt1;
			str = str + "0x" + Hour[i].ToString("x2");
			fmt1 = ", ";
		}
		str += "]";
		str += ", ";

		str += "minute: ";
		string fmt2 = "[";
		for (i = 0; i < 8; i++) {
			str += fmt2;
			str = str + "0x" + Minute[i].ToString("x2");
			fmt2 = ", ";
		}
		str += "]";

		str += "}\n";
		return str;
	}

}

/*
 * CronGroupEntry
 * Represents a cronTask definition in a binary packed format.
 */
public class CronGroupEntry {
	// Constants: BlackoutLength
	public const uint BlackoutLength = 16u;

	// CronGroupEntry: Group
	// A group mask that says what groups this cronTask applies to
	private byte group;
	// CronGroupEntry: Timestamp
	// Cron datetime specification
	private CronDateTime timestamp;
	// CronGroupEntry: Offset
	// minutes from local midnight
	private ushort offset;
	// CronGroupEntry: Zenith
	// Specifications for sunset/sunrise
	private FixedPointValue zenith;
	// CronGroupEntry: Options
	// Options for astronomical handling (up to 8)
	private byte options;
	// CronGroupEntry: BlackoutCronDates
	// Observed cronDates to blackout due to down/repair events (up to 16)
	private byte[] blackoutCronDates;

	/*
	 * CronGroupEntry.Group
	 * A group mask that says what groups this cronTask applies to
	 */
	public byte Group {
		get {
			return group;
		}
		set {
			group = value;
		}
	}

	/*
	 * CronGroupEntry.Timestamp
	 * Cron datetime specification
	 * CronDateTime
	 */
	public CronDateTime Timestamp {
		get {
			return timestamp;
		}
		set {
			timestamp = value;
		}
	}

	/*
	 * CronGroupEntry.Offset
	 * minutes from local midnight
	 */
	public ushort Offset {
		get {
			return offset;
		}
		set {
			offset = value;
		}
	}

	/*
	 * CronGroupEntry.Zenith
	 * Specifications for sunset/sunrise
	 * FixedPointValue
	 */
	public FixedPointValue Zenith {
		get {
			return zenith;
		}
		set {
			zenith = value;
		}
	}

	/*
	 * CronGroupEntry.Options
	 * Options for astronomical handling (up to 8)
	 */
	public byte Options {
		get {
			return options;
		}
		set {
			options = value;
		}
	}

	/*
	 * CronGroupEntry.BlackoutCronDates
	 * Observed cronDates to blackout due to down/repair events (up to 16)
	 * length: 16
	 */
	public byte[] BlackoutCronDates {
		get {
			return blackoutCronDates;
		}
		set {
			blackoutCronDates = value;
		}
	}

	/*
	 * Initializes a new instance of the CronGroupEntry class.
	 */
	public CronGroupEntry() {
		timestamp = new CronDateTime();
		zenith = new FixedPointValue();
		blackoutCronDates = new byte[16];
	}

	/*
	 * Initializes a new instance of the CronGroupEntry class.
	 */
	public CronGroupEntry(byte group, CronDateTime timestamp, ushort offset, FixedPointValue zenith, byte options, byte[] blackoutCronDates) {
		this.group = group;
		this.timestamp = timestamp;
		this.offset = offset;
		this.zenith = zenith;
		this.options = options;
		this.blackoutCronDates = blackoutCronDates;
	}

	/*
	 * Packs CronGroupEntry into a binary buffer
	 */
	public byte[] ToBytes() {
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs CronGroupEntry into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		// Wire order is group, timestamp, offset, zenith, options, then 16 blackout bytes;
		// ReadFrom must follow the same order.
		index = PrimitiveCodec.WriteByte(buf, index, Group);

		index = Timestamp.WriteTo(buf, index);

		// Offset is written as a 16-bit value through PrimitiveCodec, so its byte order is
		// whatever that codec uses, and both sides must agree on it.
		index = PrimitiveCodec.WriteUInt16(buf, index, Offset);

		index = Zenith.WriteTo(buf, index);

		index = PrimitiveCodec.WriteByte(buf, index, Options);

		for (int i = 0; i < 16; i++) {
			index = PrimitiveCodec.WriteByte(buf, index, BlackoutCronDates[i]);
		}

		return index;
	}

	/*
	 * Unpacks CronGroupEntry from a binary buffer starting at offset 0
	 */
	public static CronGroupEntry Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks CronGroupEntry from a binary buffer starting at
	 * the given offset
	 */
	public static CronGroupEntry Parse(byte[] buf, int index) {
		CronGroupEntry obj = new CronGroupEntry();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks CronGroupEntry from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		index = PrimitiveCodec.ReadByte(buf, index, out group);

		// Timestamp and Zenith are read into the instances the default constructor created, so
		// Parse depends on that constructor allocating them.
		index = Timestamp.ReadFrom(buf, index);

		index = PrimitiveCodec.ReadUInt16(buf, index, out offset);

		index = Zenith.ReadFrom(buf, index);

		index = PrimitiveCodec.ReadByte(buf, index, out options);

		for (int i = 0; i < 16; i++) {
			index = PrimitiveCodec.ReadByte(buf, index, out blackoutCronDates[i]);
		}

		return index;
	}

	/*
	 * Gets the packed size of CronGroupEntry
	 */
	public int GetSerializedSize() {
		// Size is 1 + 19 + 2 + zenith size + 1 + 16, so it depends on FixedPointValue's size. For
		// example, a 4-byte zenith gives 43.
		int mlen = 0;

		mlen += 1;

		mlen += Timestamp.GetSerializedSize();

		mlen += 2;

		mlen += Zenith.GetSerializedSize();
		mlen += 1;

		mlen += 16;

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		string str = "{";

		str += "group: ";
		str = str + "0x" + Group.ToString("x2");
		str += ", ";

		str += "cronDateTime: ";
		str += Timestamp.ToString();
		str += ", ";

		// The labels here differ from the property names (offset prints as astronomicalOffset);
		// anything that matches on this text must use these labels.
		str += "astronomicalOffset: ";
		str = str + "0x" + Offset.ToString("x4");
		str += ", ";

		str += "astronomicalZenith: ";
		str += Zenith.ToString();
		str += ", ";

		str += "astronomicalOptions: ";
		str = str + "0x" + Options.ToString("x2");
		str += ", ";

		str += "observedBlackoutkCronDates: ";
		string fmt1 = "[";
		int i;
		for (i = 0; i < 16; i++) {
			str += fmt1;
			str = str + "0x" + BlackoutCronDates[i].ToString("x2");
			fmt1 = ", ";
		}
		str += "]";

		str += "}\n";
		return str;
	}

}

public class DeviceInfo3 {
	// DeviceInfo3: Version
	private FirmwareVersion2 version;
	// DeviceInfo3: DeviceType
	private EnumCodec.DeviceType deviceType;
	// DeviceInfo3: BuildConfig
	// A bit mask of build options
	private ushort buildConfig;

	/*
	 * DeviceInfo3.Version
	 * FirmwareVersion2
	 */
	public FirmwareVersion2 Version {
		get {
			return version;
		}
		set {
			version = value;
		}
	}

	/*
	 * DeviceInfo3.DeviceType
	 * enum: EnumCodec.DeviceType
	 */
	public EnumCodec.DeviceType DeviceType {
		get {
			return deviceType;
		}
		set {
			deviceType = value;
		}
	}

	/*
	 * DeviceInfo3.BuildConfig
	 * A bit mask of build options
	 */
	public ushort BuildConfig {
		get {
			return buildConfig;
		}
		set {
			buildConfig = value;
		}
	}

	/*
	 * Initializes a new instance of the DeviceInfo3 class.
	 */
	public DeviceInfo3() {
		version = new FirmwareVersion2();
	}

	/*
	 * Initializes a new instance of the DeviceInfo3 class.
	 */
	public DeviceInfo3(FirmwareVersion2 version, EnumCodec.DeviceType deviceType, ushort buildConfig) {
		this.version = version;
		this.deviceType = deviceType;
		this.buildConfig = buildConfig;
	}

	/*
	 * Packs DeviceInfo3 into a binary buffer
	 */
	public byte[] ToBytes() {
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs DeviceInfo3 into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		// Version and device type use their own codecs, so this record's length is not fixed;
		// GetSerializedSize asks each one for its size.
		index = Version.Write(buf, index);

		index = EnumCodec.WriteDeviceType(buf, index, DeviceType);
		index = PrimitiveCodec.WriteUInt16(buf, index, BuildConfig);

		return index;
	}

	/*
	 * Unpacks DeviceInfo3 from a binary buffer starting at offset 0
	 */
	public static DeviceInfo3 Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks DeviceInfo3 from a binary buffer starting at
	 * the given offset
	 */
	public static DeviceInfo3 Parse(byte[] buf, int index) {
		DeviceInfo3 obj = new DeviceInfo3();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks DeviceInfo3 from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		// Version must already exist before reading; the default constructor creates it, but the
		// three-argument constructor may be handed null.
		index = Version.Read(buf, index);

		index = EnumCodec.ReadDeviceType(buf, index, out deviceType);
		index = PrimitiveCodec.ReadUInt16(buf, index, out buildConfig);

		return index;
	}

	/*
	 * Gets the packed size of DeviceInfo3
	 */
	public int GetSerializedSize() {
		int mlen = 0;

		mlen += Version.GetSize();

		// The device type's encoded size can depend on its value, so it is measured from the
		// current DeviceType rather than assumed.
		mlen += EnumCodec.GetDeviceTypeSize(DeviceType);
		mlen += 2;

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		string str = "{";

		str += "firmware_version: ";
		str += Version.ToString();
		str += ", ";

		str += "device_type: ";
		str += DeviceType.ToString();
		str += ", ";

		str += "build_config: ";
		str = str + "0x" + BuildConfig.ToString("x4");

		str += "}\n";
		return str;
	}

}

public class LedString {
	// Constants: LevelCount
	public const uint LevelCount = 5u;

	// LedString: Levels
	private short[] levels;

	/*
	 * LedString.Levels
	 * length: 5
	 */
	public short[] Levels {
		get {
			return levels;
		}
		set {
			levels = value;
		}
	}

	/*
	 * Initializes a new instance of the LedString class.
	 */
	public LedString() {
		levels = new short[5];
	}

	/*
	 * Initializes a new instance of the LedString class.
	 */
	public LedString(short[] levels) {
		this.levels = levels;
	}

	/*
	 * Packs LedString into a binary buffer
	 */
	public byte[] ToBytes() {
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs LedString into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		// Five signed 16-bit levels, 10 bytes in all. Negative values survive the round trip
		// because both sides use the Int16 codec.
		for (int i = 0; i < 5; i++) {
			index = PrimitiveCodec.WriteInt16(buf, index, Levels[i]);
		}

		return index;
	}

	/*
	 * Unpacks LedString from a binary buffer starting at offset 0
	 */
	public static LedString Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks LedString from a binary buffer starting at
	 * the given offset
	 */
	public static LedString Parse(byte[] buf, int index) {
		LedString obj = new LedString();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks LedString from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		for (int i = 0; i < 5; i++) {
			index = PrimitiveCodec.ReadInt16(buf, index, out levels[i]);
		}

		return index;
	}

	/*
	 * Gets the packed size of LedString
	 */
	public int GetSerializedSize() {
		int mlen = 0;

		mlen += 2 * 5;

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		string str = "{";

		str += "led_string: ";
		string fmt1 = "[";
		for (int i = 0; i < 5; i++) {
			str += fmt1;
			// Levels print in decimal, unlike the other records, so signed values read naturally.
			str += Levels[i].ToString();
			fmt1 = ", ";
		}
		str += "]";

		str += "}\n";
		return str;
	}

}

public class LedSites {
	// Constants: SiteCount
	public const uint SiteCount = 6u;

	// LedSites: Sites
	private LedString[] sites;

	/*
	 * LedSites.Sites
	 * LedString
	 * length: 6
	 */
	public LedString[] Sites {
		get {
			return sites;
		}
		set {
			sites = value;
		}
	}

	/*
	 * Initializes a new instance of the LedSites class.
	 */
	public LedSites() {
		// Every slot is filled with a LedString because ReadFrom and GetSerializedSize call into
		// each element and would throw on a null entry.
		sites = new LedString[6];
		for (int i = 0; i < Sites.Length; i++) {
			Sites[i] = new LedString();
		}
	}

	/*
	 * Initializes a new instance of the LedSites class.
	 */
	public LedSites(LedString[] sites) {
		this.sites = sites;
	}

	/*
	 * Packs LedSites into a binary buffer
	 */
	public byte[] ToBytes() {
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs LedSites into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		for (int i = 0; i < 6; i++) {
			index = Sites[i].WriteTo(buf, index);
		}

		return index;
	}

	/*
	 * Unpacks LedSites from a binary buffer starting at offset 0
	 */
	public static LedSites Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks LedSites from a binary buffer starting at
	 * the given offset
	 */
	public static LedSites Parse(byte[] buf, int index) {
		LedSites obj = new LedSites();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks LedSites from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		for (int i = 0; i < 6; i++) {
			index = Sites[i].ReadFrom(buf, index);
		}

		return index;
	}

	/*
	 * Gets the packed size of LedSites
	 */
	public int GetSerializedSize() {
		// Sums the elements rather than using a constant, so it still matches WriteTo if an
		// element's size changes; today it is 6 × 10 = 60 bytes.
		int mlen = 0;

		for (int i = 0; i < 6; i++) {
			mlen += Sites[i].GetSerializedSize();
		}

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		string str = "{";

		str += "site: ";
		string fmt1 = "[";
		for (int i = 0; i < 6; i++) {
			str += fmt1;
			str += Sites[i].ToString();
			fmt1 = ", ";
		}
		str += "]";

		str += "}\n";
		return str;
	}

}

public class RatioSet {
	// Constants: RatioCount
	public const uint RatioCount = 5u;

	// RatioSet: Ratios
	private ushort[] ratios;

	/*
	 * RatioSet.Ratios
	 * length: 5
	 */
	public ushort[] Ratios {
		get {
			return ratios;
		}
		set {
			ratios = value;
		}
	}

	/*
	 * Initializes a new instance of the RatioSet class.
	 */
	public RatioSet() {
		ratios = new ushort[5];
	}

	/*
	 * Initializes a new instance of the RatioSet class.
	 */
	public RatioSet(ushort[] ratios) {
		this.ratios = ratios;
	}

	/*
	 * Packs RatioSet into a binary buffer
	 */
	public byte[] ToBytes() {
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs RatioSet into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		// Ratios are unsigned 16-bit values, 10 bytes per set, and print as four-digit hex.
		for (int i = 0; i < 5; i++) {
			index = PrimitiveCodec.WriteUInt16(buf, index, Ratios[i]);
		}

		return index;
	}

	/*
	 * Unpacks RatioSet from a binary buffer starting at offset 0
	 */
	public static RatioSet Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks RatioSet from a binary buffer starting at
	 * the given offset
	 */
	public static RatioSet Parse(byte[] buf, int index) {
		RatioSet obj = new RatioSet();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks RatioSet from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		for (int i = 0; i < 5; i++) {
			index = PrimitiveCodec.ReadUInt16(buf, index, out ratios[i]);
		}

		return index;
	}

	/*
	 * Gets the packed size of RatioSet
	 */
	public int GetSerializedSize() {
		int mlen = 0;

		mlen += 2 * 5;

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		string str = "{";

		str += "ratios: ";
		string fmt1 = "[";
		for (int i = 0; i < 5; i++) {
			str += fmt1;
			str = str + "0x" + Ratios[i].ToString("x4");
			fmt1 = ", ";
		}
		str += "]";

		str += "}\n";
		return str;
	}

}

public class RatioLifetimeTable {
	// Constants: RatioCount
	public const uint RatioCount = 6u;
	// Constants: LifetimeCount
	public const uint LifetimeCount = 6u;

	// RatioLifetimeTable: Ratios
	private RatioSet[] ratios;
	// RatioLifetimeTable: LifetimeSeconds
	private uint[] lifetimeSeconds;

	/*
	 * RatioLifetimeTable.Ratios
	 * RatioSet
	 * length: 6
	 */
	public RatioSet[] Ratios {
		get {
			return ratios;
		}
		set {
			ratios = value;
		}
	}

	/*
	 * RatioLifetimeTable.LifetimeSeconds
	 * length: 6
	 */
	public uint[] LifetimeSeconds {
		get {
			return lifetimeSeconds;
		}
		set {
			lifetimeSeconds = value;
		}
	}

	/*
	 * Initializes a new instance of the RatioLifetimeTable class.
	 */
	public RatioLifetimeTable() {
		ratios = new RatioSet[6];
		lifetimeSeconds = new uint[6];
		// Each RatioSet is created up front so ReadFrom can fill it in place; lifetimeSeconds
		// needs no such loop because uint elements default to zero.
		for (int i = 0; i < Ratios.Length; i++) {
			Ratios[i] = new RatioSet();
		}
	}

	/*
	 * Initializes a new instance of the RatioLifetimeTable class.
	 */
	public RatioLifetimeTable(RatioSet[] ratios, uint[] lifetimeSeconds) {
		this.ratios = ratios;
		this.lifetimeSeconds = lifetimeSeconds;
	}

	/*
	 * Packs RatioLifetimeTable into a binary buffer
	 */
	public byte[] ToBytes() {
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs RatioLifetimeTable into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		// All six ratio sets are written before any lifetime, not interleaved as pairs, so index i
		// in each array only lines up by position.
		for (int i = 0; i < 6; i++) {
			index = Ratios[i].WriteTo(buf, index);
		}

		for (int i = 0; i < 6; i++) {
			index = PrimitiveCodec.WriteUInt32(buf, index, LifetimeSeconds[i]);
		}

		return index;
	}

	/*
	 * Unpacks RatioLifetimeTable from a binary buffer starting at offset 0
	 */
	public static RatioLifetimeTable Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks RatioLifetimeTable from a binary buffer starting at
	 * the given offset
	 */
	public static RatioLifetimeTable Parse(byte[] buf, int index) {
		RatioLifetimeTable obj = new RatioLifetimeTable();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks RatioLifetimeTable from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		for (int i = 0; i < 6; i++) {
			index = Ratios[i].ReadFrom(buf, index);
		}

		for (int i = 0; i < 6; i++) {
			index = PrimitiveCodec.ReadUInt32(buf, index, out lifetimeSeconds[i]);
		}

		return index;
	}

	/*
	 * Gets the packed size of RatioLifetimeTable
	 */
	public int GetSerializedSize() {
		int mlen = 0;

		for (int i = 0; i < 6; i++) {
			mlen += Ratios[i].GetSerializedSize();
		}

		// Six 32-bit lifetimes add 24 bytes, giving 6 × 10 + 24 = 84 bytes in all.
		mlen += 4 * 6;

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		string str = "{";

		str += "ratios: ";
		string fmt1 = "[";
		int i;
		for (i = 0; i < 6; i++) {
			str += fmt1;
			str += Ratios[i].ToString();
			fmt1 = ", ";
		}
		str += "]";
		str += ", ";

		str += "lifetime_seconds: ";
		string fmt2 = "[";
		for (i = 0; i < 6; i++) {
			str += fmt2;
			// Lifetimes print as eight-digit hex, not decimal seconds; for example, 3600 shows as
			// 0x00000e10.
			str = str + "0x" + LifetimeSeconds[i].ToString("x8");
			fmt2 = ", ";
		}
		str += "]";

		str += "}\n";
		return str;
	}

}

public class ValueBlock {
	// Constants: ValueLength
	public const uint ValueLength = 16u;

	// ValueBlock: Value
	private byte[] data;

	/*
	 * ValueBlock.Value
	 * length: 16
	 */
	public byte[] Value {
		get {
			return data;
		}
		set {
			data = value;
		}
	}

	/*
	 * Initializes a new instance of the ValueBlock class.
	 */
	public ValueBlock() {
		data = new byte[16];
	}

	/*
	 * Initializes a new instance of the ValueBlock class.
	 */
	public ValueBlock(byte[] data) {
		this.data = data;
	}

	/*
	 * Packs ValueBlock into a binary buffer
	 */
	public byte[] ToBytes() {
		byte[] buf = new byte[GetSerializedSize()];
		WriteTo(buf, 0);
		return buf;
	}

	/*
	 * Packs ValueBlock into a binary buffer
	 */
	public int WriteTo(byte[] buf, int index) {
		// Exactly 16 bytes are copied whatever the array's length; a shorter array throws, and
		// bytes past 16 are ignored.
		for (int i = 0; i < 16; i++) {
			index = PrimitiveCodec.WriteByte(buf, index, Value[i]);
		}

		return index;
	}

	/*
	 * Unpacks ValueBlock from a binary buffer starting at offset 0
	 */
	public static ValueBlock Parse(byte[] buf) {
		return Parse(buf, 0);
	}

	/*
	 * Unpacks ValueBlock from a binary buffer starting at
	 * the given offset
	 */
	public static ValueBlock Parse(byte[] buf, int index) {
		ValueBlock obj = new ValueBlock();
		obj.ReadFrom(buf, index);
		return obj;
	}

	/*
	 * Unpacks ValueBlock from a binary buffer
	 */
	public int ReadFrom(byte[] buf, int index) {
		for (int i = 0; i < 16; i++) {
			// Fills the existing data array in place, so a Value set to a shorter array fails
			// here.
			index = PrimitiveCodec.ReadByte(buf, index, out data[i]);
		}

		return index;
	}

	/*
	 * Gets the packed size of ValueBlock
	 */
	public int GetSerializedSize() {
		int mlen = 0;

		mlen += 16;

		return mlen;
	}

	/*
	 * Returns a Pretty-printed version of this object,
	 * and it's children
	 */
	public override string ToString() {
		string str = "{";

		str += "value: ";
		string fmt1 = "[";
		for (int i = 0; i < 16; i++) {
			str += fmt1;
			str = str + "0x" + Value[i].ToString("x2");
			fmt1 = ", ";
		}
		str += "]";

		str += "}\n";
		return str;
	}

}
