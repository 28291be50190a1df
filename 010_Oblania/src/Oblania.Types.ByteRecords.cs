/*
 * Defines fixed-layout binary records that turn their fields into a byte array and back through
 * BigEndianCodec and EnumCodec, and render themselves as text through StringLookup. Every record
 * follows the same pattern: GetSerializedSize sums the field widths, Serialize allocates that many
 * bytes and calls SerializeInto from offset 0, and ReadFrom mirrors SerializeInto field by field
 * in the same order. Each step feeds its returned index into the next step, so fields and whole
 * records chain back to back. Composite records such as ExtendedByteRecord, BytePairSet and
 * ArrayRecord delegate to the nested records' own SerializeInto, ReadFrom and GetSerializedSize,
 * so the nested layout is inlined into the parent's bytes. Deserialize and DeserializeAt build an
 * instance with the parameterless constructor, which creates the nested objects and arrays that
 * ReadFrom then fills in place.
 */
using System;
using System.Linq;

/// <summary>
/// Holds a mode, channel, signed offset, peripheral state, timeout and checksum, serialized in that
/// order. The widths of the two enum fields are asked of EnumCodec for the current Mode and State
/// values, so this record's length is not a constant of this class.
/// </summary>
public class NodeTestReport {
    private EnumCodec.KNodetestMode _mode;
    private ushort _channel;
    /// <summary>
    /// The only signed field, written and read as a single byte.
    /// </summary>
    private sbyte _offset;
    private EnumCodec.OblaniaPeripheralState _state;
    private ushort _timeout;
    private ushort _checksum;
    public EnumCodec.KNodetestMode Mode {
        get { return this._mode; }
        set { this._mode = value; }
    }

    public ushort Channel {
        get { return this._channel; }
        set { this._channel = value; }
    }

    public sbyte Offset {
        get { return this._offset; }
        set { this._offset = value; }
    }

    public EnumCodec.OblaniaPeripheralState State {
        get { return this._state; }
        set { this._state = value; }
    }

    public ushort Timeout {
        get { return this._timeout; }
        set { this._timeout = value; }
    }

    public ushort Checksum {
        get { return this._checksum; }
        set { this._checksum = value; }
    }


    /// <summary>
    /// Leaves every field at its default; DeserializeAt relies on this before ReadFrom overwrites
    /// them.
    /// </summary>
    public NodeTestReport() {}
	public NodeTestReport(
			EnumCodec.KNodetestMode amode, 
			ushort achannel,
			sbyte aoffset,
			EnumCodec.OblaniaPeripheralState astate,
			ushort atimeout,
			ushort achecksum
	) {
		this._mode = amode;
		this._channel = achannel;
		this._offset = aoffset;
		this._state = astate;
		this._timeout = atimeout;
		this._checksum = achecksum;
	}

	public byte[] Serialize ()
	{
		// The buffer is exactly full only while GetSerializedSize stays in step with the writes in
		// SerializeInto, so adding a field means changing both.
		var bytes = new byte[GetSerializedSize ()];
		SerializeInto (bytes, 0);
		return bytes;
	}

	///<summary>Convert to a binary array</summary>
	public int SerializeInto (byte[] bytes, int index)
	{
		// Writes from index onward and returns the index just past the last byte, so a caller can
		// pack several records into one buffer. This order is the wire order and must match
		// ReadFrom exactly.
		index = EnumCodec.WriteKNodetestMode (bytes, index, Mode);
		index = BigEndianCodec.WriteUInt16 (bytes, index, Channel);
		index = BigEndianCodec.WriteSByte (bytes, index, Offset);
		index = EnumCodec.WriteOblaniaPeripheralState (bytes, index, State);
		index = BigEndianCodec.WriteUInt16 (bytes, index, Timeout);
		index = BigEndianCodec.WriteUInt16 (bytes, index, Checksum);
		return index;
	}

	///<summary>Convert from a binary array</summary>
	public static NodeTestReport Deserialize (byte[] bytes)
	{
		// Reads from offset 0 and discards the end index, so any bytes after the record are
		// ignored.
		return DeserializeAt (bytes, 0);
	}

	/// <summary>
	/// Builds a fresh record and fills it, dropping the end index that ReadFrom returns; callers
	/// who need to continue past the record should call ReadFrom themselves.
	/// </summary>
	public static NodeTestReport DeserializeAt (byte[] bytes, int index)
	{
		var target = new NodeTestReport ();
		target.ReadFrom (bytes, index);
		return target;
	}

	///<summary>Convert from a binary array</summary>
	public int ReadFrom (byte[] bytes, int index)
	{
		// Overwrites this object's fields in place through out arguments, in the same order
		// SerializeInto writes them, and returns the index after the last field read. The backing
		// fields are used because out cannot target a property.
		index = EnumCodec.ReadKNodetestMode (bytes, index, out this._mode);
		index = BigEndianCodec.ReadUInt16 (bytes, index, out this._channel);
		index = BigEndianCodec.ReadSByte (bytes, index, out this._offset);
		index = EnumCodec.ReadOblaniaPeripheralState (bytes, index, out this._state);
		index = BigEndianCodec.ReadUInt16 (bytes, index, out this._timeout);
		index = BigEndianCodec.ReadUInt16 (bytes, index, out this._checksum);
		return index;
	}

	///<summary>Get number of bytes this will use in binary form</summary>
	public int GetSerializedSize ()
	{
		// The fixed parts add 2 (Channel) + 1 (Offset) + 2 (Timeout) + 2 (Checksum) = 7 bytes; if
		// EnumCodec reported one byte for each enum, the total would be 9.
		var num = 0;
		num = num + EnumCodec.GetKNodetestModeSize (Mode);
		num += 2;
		num++;
		num = num + EnumCodec.GetOblaniaPeripheralStateSize (State);
		num += 2;
		num += 2;
		return num;
	}

	///<summary>Converts to human readable string</summary>
	public override string ToString ()
	{
		// Concatenates lookup strings around each field; Channel, Timeout and Checksum get one
		// lookup string as a prefix and another as their numeric format, while Offset and the two
		// enums use their default ToString.
		string s = StringLookup.GetString (23614);
		s += StringLookup.GetString (94410);
		s += Mode.ToString ();
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94397);
		s += StringLookup.GetString (23326) + Channel.ToString (StringLookup.GetString (23325));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94383);
		s += Offset.ToString ();
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94359);
		s += State.ToString ();
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94349);
		s += StringLookup.GetString (23326) + Timeout.ToString (StringLookup.GetString (23325));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94576);
		s += StringLookup.GetString (23326) + Checksum.ToString (StringLookup.GetString (23325));
		s += StringLookup.GetString (24020);
		return s;
	}

}

/// <summary>
/// Four independent bytes written in declared order, a fixed 4-byte block that also forms the start
/// of ExtendedByteRecord.
/// </summary>
public class ByteQuad {
    private byte _firstByte;
    private byte _secondByte;
    private byte _thirdByte;
    private byte _fourthByte;
    public byte FirstByte {
        get { return this._firstByte; }
        set { this._firstByte = value; }
    }

    public byte SecondByte {
        get { return this._secondByte; }
        set { this._secondByte = value; }
    }

    public byte ThirdByte {
        get { return this._thirdByte; }
        set { this._thirdByte = value; }
    }

    public byte FourthByte {
        get { return this._fourthByte; }
        set { this._fourthByte = value; }
    }


    public ByteQuad() {}
	public ByteQuad(
			byte afirst, 
			byte asecond, 
			byte athird, 
			byte afourth
	) {
		this._firstByte = afirst;
		this._secondByte = asecond;
		this._thirdByte = athird;
		this._fourthByte = afourth;
	}

	public byte[] Serialize ()
	{
		var bytes = new byte[GetSerializedSize ()];
		SerializeInto (bytes, 0);
		return bytes;
	}

	///<summary>Convert to a binary array</summary>
	public int SerializeInto (byte[] bytes, int index)
	{
		// GetSerializedSize counts one byte for each of these four writes, so the layout is always
		// 4 bytes.
		index = BigEndianCodec.WriteByte (bytes, index, FirstByte);
		index = BigEndianCodec.WriteByte (bytes, index, SecondByte);
		index = BigEndianCodec.WriteByte (bytes, index, ThirdByte);
		index = BigEndianCodec.WriteByte (bytes, index, FourthByte);
		return index;
	}

	///<summary>Convert from a binary array</summary>
	public static ByteQuad Deserialize (byte[] bytes)
	{
		return DeserializeAt (bytes, 0);
	}

	public static ByteQuad DeserializeAt (
		byte[] bytes, 
		int index
	) {
		var target = new ByteQuad ();
		target.ReadFrom (bytes, index);
		return target;
	}

	///<summary>Convert from a binary array</summary>
	public int ReadFrom (byte[] bytes, int index)
	{
		// Fills the backing fields directly, in the same order SerializeInto writes them.
		index = BigEndianCodec.ReadByte (bytes, index, out this._firstByte);
		index = BigEndianCodec.ReadByte (bytes, index, out this._secondByte);
		index = BigEndianCodec.ReadByte (bytes, index, out this._thirdByte);
		index = BigEndianCodec.ReadByte (bytes, index, out this._fourthByte);
		return index;
	}

	///<summary>Get number of bytes this will use in binary form</summary>
	public int GetSerializedSize ()
	{
		// One increment per byte field gives a constant 4.
		var num = 0;
		num++;
		num++;
		num++;
		num++;
		return num;
	}

	///<summary>Converts to human readable string</summary>
	public override string ToString ()
	{
		// Each byte is prefixed by one lookup string and formatted with a byte format string from
		// the table; a shared separator string goes between fields.
		string s = StringLookup.GetString (23614);
		s += StringLookup.GetString (94562);
		s += StringLookup.GetString (23326) + FirstByte.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94573);
		s += StringLookup.GetString (23326) + SecondByte.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94549);
		s += StringLookup.GetString (23326) + ThirdByte.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94559);
		s += StringLookup.GetString (23326) + FourthByte.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (24020);
		return s;
	}

}

/// <summary>
/// Appends three bytes after an embedded ByteQuad, for a fixed 4 + 3 = 7 bytes.
/// </summary>
public class ExtendedByteRecord {
    private ByteQuad _quad;
    private byte _extraByteOne;
    private byte _extraByteTwo;
    private byte _extraByteThree;
	public ByteQuad Quad {
		get { return this._quad; }
		set { this._quad = value; }
	}

	public byte ExtraByteOne {
		get { return this._extraByteOne; }
		set { this._extraByteOne = value; }
	}

	public byte ExtraByteTwo {
		get { return this._extraByteTwo; }
		set { this._extraByteTwo = value; }
	}

	public byte ExtraByteThree {
		get { return this._extraByteThree; }
		set { this._extraByteThree = value; }
	}


    /// <summary>
    /// Creating Quad here lets ReadFrom fill an existing ByteQuad; a null Quad would make
    /// SerializeInto, ReadFrom, GetSerializedSize and ToString throw NullReferenceException.
    /// </summary>
    public ExtendedByteRecord() {
		this._quad = new ByteQuad();}
	public ExtendedByteRecord(
			ByteQuad aquad, 
			byte aextraByteOne,
			byte aextraByteTwo,
			byte aextraByteThree
	) {
		// The ByteQuad is stored by reference, so a later ReadFrom on this record also changes the
		// caller's ByteQuad.
		this._quad = aquad;
		this._extraByteOne = aextraByteOne;
		this._extraByteTwo = aextraByteTwo;
		this._extraByteThree = aextraByteThree;
	}

	public byte[] Serialize ()
	{
		var bytes = new byte[GetSerializedSize ()];
		SerializeInto (bytes, 0);
		return bytes;
	}

	///<summary>Convert to a binary array</summary>
	public int SerializeInto (byte[] bytes, int index)
	{
		// The quad's four bytes come first, and its SerializeInto returns the index at which the
		// extra bytes start.
		index = Quad.SerializeInto (bytes, index);
		index = BigEndianCodec.WriteByte (bytes, index, ExtraByteOne);
		index = BigEndianCodec.WriteByte (bytes, index, ExtraByteTwo);
		index = BigEndianCodec.WriteByte (bytes, index, ExtraByteThree);
		return index;
	}

	///<summary>Convert from a binary array</summary>
	public static ExtendedByteRecord Deserialize (byte[] bytes)
	{
		return DeserializeAt (bytes, 0);
	}

	public static ExtendedByteRecord DeserializeAt (byte[] bytes, int index)
	{
		var target = new ExtendedByteRecord ();
		target.ReadFrom (bytes, index);
		return target;
	}

	///<summary>Convert from a binary array</summary>
	public int ReadFrom (byte[] bytes, int index)
	{
		// Quad.ReadFrom mutates the existing ByteQuad instance rather than creating one, so Quad
		// must be non-null here.
		index = Quad.ReadFrom (bytes, index);
		index = BigEndianCodec.ReadByte (bytes, index, out this._extraByteOne);
		index = BigEndianCodec.ReadByte (bytes, index, out this._extraByteTwo);
		index = BigEndianCodec.ReadByte (bytes, index, out this._extraByteThree);
		return index;
	}

	///<summary>Get number of bytes this will use in binary form</summary>
	public int GetSerializedSize ()
	{
		var num = 0;
		// 4 from the quad plus one per extra byte gives 7.
		num = num + Quad.GetSerializedSize ();
		num++;
		num++;
		num++;
		return num;
	}

	///<summary>Converts to human readable string</summary>
	public override string ToString ()
	{
		string s = StringLookup.GetString (23614);
		s += StringLookup.GetString (94531);
		// The nested quad contributes its full text, including its own opening and closing lookup
		// strings, inside this record's text.
		s += Quad.ToString ();
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94538);
		s += StringLookup.GetString (23326) + ExtraByteOne.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94517);
		s += StringLookup.GetString (23326) + ExtraByteTwo.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94522);
		s += StringLookup.GetString (23326) + ExtraByteThree.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (24020);
		return s;
	}


    // The same write as SerializeInto.
    public int WriteTo(byte[] buffer, int offset) { return SerializeInto(buffer, offset); }
}

/// <summary>
/// Two bytes written in declared order, 2 bytes in serialized form; BytePairSet embeds four of
/// them.
/// </summary>
public class BytePair5 {
    private byte _first;
    private byte _second;
    public byte First {
        get { return this._first; }
        set { this._first = value; }
    }

    public byte Second {
        get { return this._second; }
        set { this._second = value; }
    }


    public BytePair5() {}
	public BytePair5(
			byte afirst, 
			byte asecond
	) {
		this._first = afirst;
		this._second = asecond;
	}

	public byte[] Serialize ()
	{
		var bytes = new byte[GetSerializedSize ()];
		SerializeInto (bytes, 0);
		return bytes;
	}

	///<summary>Convert to a binary array</summary>
	public int SerializeInto (byte[] bytes, int index)
	{
		// First goes out before Second, and ReadFrom reads them back in that same order.
		index = BigEndianCodec.WriteByte (bytes, index, First);
		index = BigEndianCodec.WriteByte (bytes, index, Second);
		return index;
	}

	///<summary>Convert from a binary array</summary>
	public static BytePair5 Deserialize (byte[] bytes)
	{
		return DeserializeAt (bytes, 0);
	}

	public static BytePair5 DeserializeAt (byte[] bytes, int index)
	{
		var target = new BytePair5 ();
		target.ReadFrom (bytes, index);
		return target;
	}

	///<summary>Convert from a binary array</summary>
	public int ReadFrom (byte[] bytes, int index)
	{
		index = BigEndianCodec.ReadByte (bytes, index, out this._first);
		index = BigEndianCodec.ReadByte (bytes, index, out this._second);
		return index;
	}

	///<summary>Get number of bytes this will use in binary form</summary>
	public int GetSerializedSize ()
	{
		// A constant 2, one per byte field.
		var num = 0;
		num++;
		num++;
		return num;
	}

	///<summary>Converts to human readable string</summary>
	public override string ToString ()
	{
		// Same text pattern as the other records: an opening string, each field with its label and
		// byte format, and a closing string.
		string s = StringLookup.GetString (23614);
		s += StringLookup.GetString (94538);
		s += StringLookup.GetString (23326) + First.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94517);
		s += StringLookup.GetString (23326) + Second.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (24020);
		return s;
	}

}

/// <summary>
/// Concatenates four BytePair5 records in order One to Four, 4 × 2 = 8 bytes.
/// </summary>
public class BytePairSet {
    private BytePair5 _pairOne;
    private BytePair5 _pairTwo;
    private BytePair5 _pairThree;
    private BytePair5 _pairFour;
	public BytePair5 PairOne {
		get { return this._pairOne; }
		set { this._pairOne = value; }
	}

	public BytePair5 PairTwo {
		get { return this._pairTwo; }
		set { this._pairTwo = value; }
	}

	public BytePair5 PairThree {
		get { return this._pairThree; }
		set { this._pairThree = value; }
	}

	public BytePair5 PairFour {
		get { return this._pairFour; }
		set { this._pairFour = value; }
	}


    /// <summary>
    /// Creates every pair so ReadFrom can fill them in place; the four-argument constructor stores
    /// the given pairs as they are, and a null pair there makes every serialization method throw.
    /// </summary>
    public BytePairSet() {
		this._pairOne = new BytePair5();
		this._pairTwo = new BytePair5();
		this._pairThree = new BytePair5();
		this._pairFour = new BytePair5();}
	public BytePairSet(
			BytePair5 apairOne, 
			BytePair5 apairTwo,
			BytePair5 apairThree,
			BytePair5 apairFour
	) {
		this._pairOne = apairOne;
		this._pairTwo = apairTwo;
		this._pairThree = apairThree;
		this._pairFour = apairFour;
	}

	public byte[] Serialize ()
	{
		var bytes = new byte[GetSerializedSize ()];
		SerializeInto (bytes, 0);
		return bytes;
	}

	///<summary>Convert to a binary array</summary>
	public int SerializeInto (byte[] bytes, int index)
	{
		// Each pair starts at the index where the previous pair's SerializeInto stopped.
		index = PairOne.SerializeInto (bytes, index);
		index = PairTwo.SerializeInto (bytes, index);
		index = PairThree.SerializeInto (bytes, index);
		index = PairFour.SerializeInto (bytes, index);
		return index;
	}

	///<summary>Convert from a binary array</summary>
	public static BytePairSet Deserialize (byte[] bytes)
	{
		return DeserializeAt (bytes, 0);
	}

	public static BytePairSet DeserializeAt (byte[] bytes, int index)
	{
		var target = new BytePairSet ();
		target.ReadFrom (bytes, index);
		return target;
	}

	///<summary>Convert from a binary array</summary>
	public int ReadFrom (byte[] bytes, int index)
	{
		// Each pair's ReadFrom mutates that pair object, so pairs shared with other code change
		// too.
		index = PairOne.ReadFrom (bytes, index);
		index = PairTwo.ReadFrom (bytes, index);
		index = PairThree.ReadFrom (bytes, index);
		index = PairFour.ReadFrom (bytes, index);
		return index;
	}

	///<summary>Get number of bytes this will use in binary form</summary>
	public int GetSerializedSize ()
	{
		var num = 0;
		// Sums the pairs' own sizes rather than a constant, so a change to BytePair5 carries
		// through; with 2 bytes each the total is 8.
		num = num + PairOne.GetSerializedSize ();
		num = num + PairTwo.GetSerializedSize ();
		num = num + PairThree.GetSerializedSize ();
		num = num + PairFour.GetSerializedSize ();
		return num;
	}

	///<summary>Converts to human readable string</summary>
	public override string ToString ()
	{
		string s = StringLookup.GetString (23614);
		s += StringLookup.GetString (94499);
		s += PairOne.ToString ();
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94495);
		s += PairTwo.ToString ();
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94474);
		s += PairThree.ToString ();
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94713);
		s += PairFour.ToString ();
		s += StringLookup.GetString (24020);
		return s;
	}

}

/// <summary>
/// A BytePairSet header, a two-byte Count, then two bytes for each of the first Count entries,
/// capped at MaxEntries. The Entries array may hold more slots than Count, and only the used ones
/// are written or printed.
/// </summary>
public class ArrayRecord {
    /// <summary>
    /// Caps how many entries are written, read, sized and printed; every loop and the size formula
    /// use this same limit, so they agree on the layout.
    /// </summary>
    public const uint MaxEntries = 1000U;
    private BytePairSet _header;
    private ushort _count;
    private ushort[] _entries;
    public BytePairSet Header {
        get { return this._header; }
        set { this._header = value; }
    }

    public ushort Count {
        get { return this._count; }
        set { this._count = value; }
    }

    public ushort[] Entries {
        get { return this._entries; }
        set { this._entries = value; }
    }


    /// <summary>
    /// Allocates all MaxEntries slots so ReadFrom can store any Count up to the cap without
    /// resizing.
    /// </summary>
    public ArrayRecord() {
		this._header = new BytePairSet();
		this._entries = new ushort[ArrayRecord.MaxEntries];}
	public ArrayRecord(
			BytePairSet aheader, 
			ushort acount,
			ushort[] aentries
	) {
		// Entries is stored as given; SerializeInto and ToString index it up to min(Count,
		// MaxEntries) - 1, so a shorter array raises IndexOutOfRangeException.
		this._header = aheader;
		this._count = acount;
		this._entries = aentries;
	}

	public byte[] Serialize ()
	{
		var bytes = new byte[GetSerializedSize ()];
		SerializeInto (bytes, 0);
		return bytes;
	}

	///<summary>Convert to a binary array</summary>
	public int SerializeInto (byte[] bytes, int index)
	{
		index = Header.SerializeInto (bytes, index);
		// Count is written unchanged even above MaxEntries, while the loop below stops at the cap;
		// for Count = 1200 the field reads 1200 but 1000 entries follow.
		index = BigEndianCodec.WriteUInt16 (bytes, index, Count);
		for (var i = 0; (i < Count) && (i < ArrayRecord.MaxEntries); i++) {
			index = BigEndianCodec.WriteUInt16 (bytes, index, Entries [i]);
		}

		return index;
	}

	///<summary>Convert from a binary array</summary>
	public static ArrayRecord Deserialize (byte[] bytes)
	{
		return DeserializeAt (bytes, 0);
	}

	public static ArrayRecord DeserializeAt (
		byte[] bytes, 
		int index
	) {
		var target = new ArrayRecord ();
		target.ReadFrom (bytes, index);
		return target;
	}

	///<summary>Convert from a binary array</summary>
	public int ReadFrom (byte[] bytes, int index)
	{
		index = Header.ReadFrom (bytes, index);
		// Count is read first and decides how many entries follow; slots at or past Count keep
		// whatever the array held before, and for Count above the cap the returned index stops
		// after entry 1000.
		index = BigEndianCodec.ReadUInt16 (bytes, index, out this._count);
		for (var i = 0; (i < Count) && (i < ArrayRecord.MaxEntries); i++) {
			index = BigEndianCodec.ReadUInt16 (bytes, index, out this._entries [i]);
		}

		return index;
	}

	///<summary>Get number of bytes this will use in binary form</summary>
	public int GetSerializedSize ()
	{
		var num = 0;
		num = num + Header.GetSerializedSize ();
		num += 2;
		// Count = 3 gives 8 (header) + 2 + 3 × 2 = 16 bytes; Count = 1200 is capped to 1000,
		// giving 8 + 2 + 2000 = 2010.
		num += (int)(System.Math.Min (Count, ArrayRecord.MaxEntries) * 2);
		return num;
	}

	///<summary>Converts to human readable string</summary>
	public override string ToString ()
	{
		string s = StringLookup.GetString (23614);
		s += StringLookup.GetString (22051);
		s += Header.ToString ();
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94679);
		s += StringLookup.GetString (23326) + Count.ToString (StringLookup.GetString (23325));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94662);
		// The first entry is preceded by the opening list string; after it sep switches to the
		// field separator, so later entries are joined by it, and a closing string ends the list.
		string sep = StringLookup.GetString (23497);
		for (var i = 0; (i < Count) && (i < ArrayRecord.MaxEntries); i++) {
			s += sep;
			s += StringLookup.GetString (23326) + Entries [i].ToString (StringLookup.GetString (23325));
			sep = StringLookup.GetString (23589);
		}

		s += StringLookup.GetString (23479);
		s += StringLookup.GetString (24020);
		return s;
	}

}

/// <summary>
/// Two fixed-length byte arrays followed by two single bytes, always 2 + 4 + 1 + 1 = 8 bytes. The
/// loops and parameterless constructor use the literals 2 and 4 rather than FirstLength and
/// SecondLength, so changing a length means changing each of those places too.
/// </summary>
public class FixedByteArrayRecord {
    public const uint FirstLength = 2U;
    public const uint SecondLength = 4U;
    private byte[] _firstBytes;
    private byte[] _secondBytes;
    private byte _thirdByte;
    private byte _fourthByte;
    public byte[] FirstBytes {
        get { return this._firstBytes; }
        set { this._firstBytes = value; }
    }

    public byte[] SecondBytes {
        get { return this._secondBytes; }
        set { this._secondBytes = value; }
    }

    public byte ThirdByte {
        get { return this._thirdByte; }
        set { this._thirdByte = value; }
    }

    public byte FourthByte {
        get { return this._fourthByte; }
        set { this._fourthByte = value; }
    }


    /// <summary>
    /// Sizes both arrays so ReadFrom can fill them element by element in place.
    /// </summary>
    public FixedByteArrayRecord() {
		this._firstBytes = new byte[2];
		this._secondBytes = new byte[4];}
	public FixedByteArrayRecord(
			byte[] afirstBytes, 
			byte[] asecondBytes,
			byte athirdByte,
			byte afourthByte
	) {
		// The arrays are stored by reference and need at least 2 and 4 elements; elements beyond
		// those are never written, read or printed.
		this._firstBytes = afirstBytes;
		this._secondBytes = asecondBytes;
		this._thirdByte = athirdByte;
		this._fourthByte = afourthByte;
	}

	public byte[] Serialize ()
	{
		var bytes = new byte[GetSerializedSize ()];
		SerializeInto (bytes, 0);
		return bytes;
	}

	///<summary>Convert to a binary array</summary>
	public int SerializeInto (byte[] bytes, int index)
	{
		// Writes exactly 2 and then 4 bytes, whatever the arrays' actual lengths.
		for (var i = 0; i < 2; i++) {
			index = BigEndianCodec.WriteByte (bytes, index, FirstBytes [i]);
		}

		for (var i2 = 0; i2 < 4; i2++) {
			index = BigEndianCodec.WriteByte (bytes, index, SecondBytes [i2]);
		}

		index = BigEndianCodec.WriteByte (bytes, index, ThirdByte);
		index = BigEndianCodec.WriteByte (bytes, index, FourthByte);
		return index;
	}

	///<summary>Convert from a binary array</summary>
	public static FixedByteArrayRecord Deserialize (byte[] bytes)
	{
		return DeserializeAt (bytes, 0);
	}

	public static FixedByteArrayRecord DeserializeAt (
		byte[] bytes, 
		int index
	) {
		var target = new FixedByteArrayRecord ();
		target.ReadFrom (bytes, index);
		return target;
	}

	///<summary>Convert from a binary array</summary>
	public int ReadFrom (byte[] bytes, int index)
	{
		// Reads into the existing arrays' elements, so a record built with caller-supplied arrays
		// changes those arrays.
		for (var i = 0; i < 2; i++) {
			index = BigEndianCodec.ReadByte (bytes, index, out this._firstBytes [i]);
		}

		for (var i2 = 0; i2 < 4; i2++) {
			index = BigEndianCodec.ReadByte (bytes, index, out this._secondBytes [i2]);
		}

		index = BigEndianCodec.ReadByte (bytes, index, out this._thirdByte);
		index = BigEndianCodec.ReadByte (bytes, index, out this._fourthByte);
		return index;
	}

	///<summary>Get number of bytes this will use in binary form</summary>
	public int GetSerializedSize ()
	{
		// Independent of field values: 2 + 4 + 1 + 1 = 8.
		var num = 0;
		num += 2;
		num += 4;
		num++;
		num++;
		return num;
	}

	///<summary>Converts to human readable string</summary>
	public override string ToString ()
	{
		string s = StringLookup.GetString (23614);
		s += StringLookup.GetString (94573);
		string sep = StringLookup.GetString (23497);
		// Each array prints as a list: the first element follows the opening string, later ones
		// follow the separator, and a closing string ends the list.
		for (var i = 0; i < 2; i++) {
			s += sep;
			s += StringLookup.GetString (23326) + FirstBytes [i].ToString (StringLookup.GetString (23495));
			sep = StringLookup.GetString (23589);
		}

		s += StringLookup.GetString (23479);
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94549);
		sep = StringLookup.GetString (23497);
		for (var i2 = 0; i2 < 4; i2++) {
			s += sep;
			s += StringLookup.GetString (23326) + SecondBytes [i2].ToString (StringLookup.GetString (23495));
			sep = StringLookup.GetString (23589);
		}

		s += StringLookup.GetString (23479);
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94559);
		s += StringLookup.GetString (23326) + ThirdByte.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (23589);
		s += StringLookup.GetString (94666);
		s += StringLookup.GetString (23326) + FourthByte.ToString (StringLookup.GetString (23495));
		s += StringLookup.GetString (24020);
		return s;
	}

}
