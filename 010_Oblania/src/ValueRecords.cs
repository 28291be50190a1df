/*
 * Defines small records that turn their fields into bytes and back at a caller-given offset. Each
 * record has the same paths: ToBytes sizes a new array with GetSize and fills it with WriteTo,
 * while Parse and ParseAt build a default instance and fill it in place with ReadFrom. WriteTo and
 * ReadFrom return the offset just past the bytes they handled, so nested records such as the Batch
 * header and slots chain their calls by passing that offset on. The field order in WriteTo,
 * ReadFrom and GetSize is the byte order of the encoding, and the three must stay in step.
 * ToString builds text from StringLookup entries and each field's own text.
 */
using System;
using Oblania.Generated;
using System.Text;

/// <summary>
/// Holds a version byte, a header record, a count and up to MaxSlots slot records, encoded in that
/// order.
/// </summary>
public class Batch
{
    /// <summary>
    /// Caps how many slots are written, read, sized and printed, whatever Count holds, and sets the
    /// slot array length in the default constructor.
    /// </summary>
    public const uint MaxSlots = 12;

    private byte version;

    public byte Version
    {
        get { return version; }
        set { version = value; }
    }

    private FixtureProfile2 header;

    public FixtureProfile2 Header
    {
        get { return header; }
        set { header = value; }
    }

    /// <summary>
    /// Count decides how many slots are encoded or decoded, up to MaxSlots; it is kept apart from
    /// the length of the slots array.
    /// </summary>
    private ushort count;

    public ushort Count
    {
        get { return count; }
        set { count = value; }
    }

    private TwoByteRecord[] slots;

    public TwoByteRecord[] Slots
    {
        get { return slots; }
        set { slots = value; }
    }

    /// <summary>
    /// Creates the header and all twelve slot objects up front because ReadFrom fills existing
    /// objects in place and does not create new ones.
    /// </summary>
    public Batch()
    {
        header = new FixtureProfile2();
        slots = new TwoByteRecord[MaxSlots];

        for (int i = 0; i < Slots.Length; ++i)
        {
            Slots[i] = new TwoByteRecord();
        }
    }

    /// <summary>
    /// Stores the given references as they are; slots needs at least min(count, MaxSlots) entries
    /// for WriteTo, GetSize and ToString to index.
    /// </summary>
    public Batch(byte version, FixtureProfile2 header, ushort count, TwoByteRecord[] slots)
    {
        this.version = version;
        this.header = header;
        this.count = count;
        this.slots = slots;
    }

    /// <summary>
    /// The array length comes from GetSize, so GetSize must match what WriteTo emits; if GetSize is
    /// larger, the tail of the zero-filled array stays zero.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    /// <summary>
    /// Writes one version byte, then the header, then the two-byte count, then the slots. The count
    /// field carries Count unchanged, while the loop emits min(Count, MaxSlots) slots; Count 3
    /// emits slots 0, 1 and 2.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteByte(buffer, offset, (byte)Version);
        offset = Header.WriteTo(buffer, offset);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Count);
        for (int i = 0; i < Count && i < MaxSlots; ++i)
        {
            offset = Slots[i].WriteTo(buffer, offset);
        }
        return offset;
    }

    public static Batch Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    /// <summary>
    /// Starts from a default instance so Header and the twelve slots already exist for ReadFrom to
    /// fill.
    /// </summary>
    public static Batch ParseAt(byte[] buffer, int offset)
    {
        var ain = new Batch(); ain.ReadFrom(buffer, offset); return ain;
    }

    /// <summary>
    /// Reads into the backing fields through out parameters in the same order WriteTo wrote them.
    /// Count is read before the loop, so the number of slots decoded comes from the buffer, capped
    /// at MaxSlots. Header must be non-null and the slot array filled with objects, which the
    /// default constructor guarantees.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadByte(buffer, offset, out version);
        offset = Header.ReadFrom(buffer, offset);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out count);
        for (int i = 0; i < Count && i < MaxSlots; ++i)
        {
            offset = Slots[i].ReadFrom(buffer, offset);
        }
        return offset;
    }

    /// <summary>
    /// Adds one byte for the version, the header's own size, two bytes for the count and each
    /// counted slot's size; with Count 2 the result is 3 plus the header size plus the sizes of
    /// slots 0 and 1.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size++;
        size += Header.GetSize();
        size += 2;
        for (int i = 0; i < Count && i < MaxSlots; ++i)
        {
            size += Slots[i].GetSize();
        }
        return size;
    }


    /// <summary>
    /// Joins lookup strings around the version, the header text, the count and the slot list; the
    /// version and count are formatted with format strings that also come from StringLookup.
    /// </summary>
    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(93875);
        rw += StringLookup.GetString(23326) + Version.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589);
        rw += StringLookup.GetString(21172);
        rw += Header.ToString() + StringLookup.GetString(23589);
        rw += StringLookup.GetString(22231);
        rw += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589);
        rw += StringLookup.GetString(94024);
        string postfix = StringLookup.GetString(23497);
        // The first slot gets one lookup string in front and later slots another, so the separator
        // appears only between items.
        for (int i = 0; i < Count && i < MaxSlots; ++i) { rw += postfix + Slots[i].ToString(); postfix = StringLookup.GetString(23589); }
        rw += StringLookup.GetString(23479);
        rw += StringLookup.GetString(24020);
        return rw;
    }

}

/// <summary>
/// Holds a fixed six-byte address encoded as six raw bytes with no length prefix.
/// </summary>
public class MacAddress2
{
    public const uint MacLength = 6;

    private byte[] macBytes;

    public byte[] MacBytes
    {
        get { return macBytes; }
        set { macBytes = value; }
    }

    /// <summary>
    /// Allocates six zero bytes so ReadFrom has elements to store into.
    /// </summary>
    public MacAddress2()
    {
        macBytes = new byte[MacLength];

    }

    /// <summary>
    /// Keeps the given array reference; WriteTo, ReadFrom and ToString index positions 0 to 5, so
    /// it needs at least six entries.
    /// </summary>
    public MacAddress2(byte[] macBytes)
    {
        this.macBytes = macBytes;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    /// <summary>
    /// Emits exactly MacLength bytes one at a time; entries past index 5 of a longer array are not
    /// written.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        for (int i = 0; i < MacLength; ++i)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, (byte)MacBytes[i]);
        }
        return offset;
    }

    public static MacAddress2 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static MacAddress2 ParseAt(byte[] buffer, int offset)
    {
        var ain = new MacAddress2(); ain.ReadFrom(buffer, offset); return ain;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        for (int i = 0; i < MacLength; ++i)
        {
            // Each out argument writes straight into an element of the existing macBytes array, so
            // ReadFrom replaces its contents without creating a new one.
            offset = BigEndianCodec.ReadByte(buffer, offset, out macBytes[i]);
        }
        return offset;
    }

    /// <summary>
    /// Fixed at six, matching MacLength and the byte count WriteTo produces.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += 6;
        return size;
    }






    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(94736);
        string postfix = StringLookup.GetString(23497);
        // Each byte is printed with a lookup-supplied format, and the first byte gets a different
        // leading string from the rest.
        for (int i = 0; i < MacLength; ++i) { rw += postfix + StringLookup.GetString(23326) + MacBytes[i].ToString(StringLookup.GetString(23495)); postfix = StringLookup.GetString(23589); }
        rw += StringLookup.GetString(23479);
        rw += StringLookup.GetString(24020);
        return rw;
    }
}
/// <summary>
/// Wraps one ushort encoded as two bytes through BigEndianCodec.
/// </summary>
public class WordValue2
{
    private ushort value;

    public ushort Value
    {
        get { return this.value; }
        set { this.value = value; }
    }

    public WordValue2()
    {
    }

    public WordValue2(ushort value)
    {
        this.value = value;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Value);
        return offset;
    }

    public static WordValue2 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static WordValue2 ParseAt(byte[] buffer, int offset)
    {
        var ain = new WordValue2(); ain.ReadFrom(buffer, offset); return ain;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out value);
        return offset;
    }

    public int GetSize()
    {
        int size = 0;
        size += 2;
        return size;
    }





    /// <summary>
    /// Prints a label and the value formatted with a lookup-supplied format string.
    /// </summary>
    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(17254);
        rw += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23325));
        rw += StringLookup.GetString(24020);
        return rw;
    }
}
/// <summary>
/// Wraps one OblaniaEUI64 and hands all encoding work to that type's serialize, deserialize and
/// serialLength methods.
/// </summary>
public class EuiAddress
{
    private OblaniaEUI64 address;

    public OblaniaEUI64 Address
    {
        get { return address; }
        set { address = value; }
    }

    /// <summary>
    /// Creates the address object up front because ReadFrom calls deserialize on the existing
    /// instance.
    /// </summary>
    public EuiAddress()
    {
        address = new OblaniaEUI64();
    }

    public EuiAddress(OblaniaEUI64 address)
    {
        this.address = address;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    /// <summary>
    /// Returns whatever offset serialize reports, so the bytes written are defined by OblaniaEUI64.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = Address.serialize(buffer, offset);
        return offset;
    }

    public static EuiAddress Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static EuiAddress ParseAt(byte[] buffer, int offset)
    {
        var ain = new EuiAddress(); ain.ReadFrom(buffer, offset); return ain;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = Address.deserialize(buffer, offset);
        return offset;
    }

    /// <summary>
    /// The size is what serialLength reports, and it must match what serialize writes for ToBytes
    /// to fill its array exactly.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += Address.serialLength();
        return size;
    }





    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(94014) + Address.ToString();
        rw += StringLookup.GetString(24020);
        return rw;
    }
}

/// <summary>
/// Encodes First and then Second as two ushort values, four bytes in all; swapping the calls in
/// WriteTo or ReadFrom would exchange the two values on a round trip.
/// </summary>
public class UShortPair2
{
    private ushort first;

    public ushort First
    {
        get { return first; }
        set { first = value; }
    }

    private ushort second;

    public ushort Second
    {
        get { return second; }
        set { second = value; }
    }

    public UShortPair2()
    {
    }

    public UShortPair2(ushort first, ushort second)
    {
        this.first = first;
        this.second = second;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)First);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Second);
        return offset;
    }

    public static UShortPair2 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static UShortPair2 ParseAt(byte[] buffer, int offset)
    {
        var ain = new UShortPair2(); ain.ReadFrom(buffer, offset); return ain;
    }

    /// <summary>
    /// Reads in the same order WriteTo wrote, filling the backing fields through out parameters.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out first);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out second);
        return offset;
    }

    public int GetSize()
    {
        int size = 0;
        size += 2;
        size += 2;
        return size;
    }







    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(93987);
        rw += StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589);
        rw += StringLookup.GetString(17254);
        rw += StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23325));
        rw += StringLookup.GetString(24020);
        return rw;
    }
}
/// <summary>
/// Encodes a two-byte word followed by an OblaniaEUI64 address.
/// </summary>
public class WordAndAddress
{
    private ushort word;

    public ushort Word
    {
        get { return word; }
        set { word = value; }
    }

    private OblaniaEUI64 address;

    public OblaniaEUI64 Address
    {
        get { return address; }
        set { address = value; }
    }

    /// <summary>
    /// Creates the address object so ReadFrom has an instance to deserialize into; the word stays
    /// zero until set or read.
    /// </summary>
    public WordAndAddress()
    {
        address = new OblaniaEUI64();
    }

    public WordAndAddress(ushort word, OblaniaEUI64 address)
    {
        this.word = word;
        this.address = address;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Word);
        offset = Address.serialize(buffer, offset);
        return offset;
    }

    public static WordAndAddress Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static WordAndAddress ParseAt(byte[] buffer, int offset)
    {
        var ain = new WordAndAddress(); ain.ReadFrom(buffer, offset); return ain;
    }

    /// <summary>
    /// The word is read first because it sits at the front of the encoding; the address starts at
    /// the offset ReadUInt16 returns.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out word);
        offset = Address.deserialize(buffer, offset);
        return offset;
    }

    /// <summary>
    /// Two bytes for the word plus whatever the address reports through serialLength.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += 2;
        size += Address.serialLength();
        return size;
    }







    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(93987);
        rw += StringLookup.GetString(23326) + Word.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589);
        rw += StringLookup.GetString(94014) + Address.ToString();
        rw += StringLookup.GetString(24020);
        return rw;
    }
}

/// <summary>
/// Wraps one byte, encoded as a single byte.
/// </summary>
public class ByteValue7
{
    private byte value;

    public byte Value
    {
        get { return this.value; }
        set { this.value = value; }
    }

    public ByteValue7()
    {
    }

    public ByteValue7(byte value)
    {
        this.value = value;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteByte(buffer, offset, (byte)Value);
        return offset;
    }

    public static ByteValue7 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static ByteValue7 ParseAt(byte[] buffer, int offset)
    {
        var ain = new ByteValue7(); ain.ReadFrom(buffer, offset); return ain;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadByte(buffer, offset, out value);
        return offset;
    }

    public int GetSize()
    {
        int size = 0;
        size++;
        return size;
    }





    /// <summary>
    /// Prints a label and the byte formatted with a lookup-supplied format string.
    /// </summary>
    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(18429);
        rw += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
        rw += StringLookup.GetString(24020);
        return rw;
    }
}
/// <summary>
/// Encodes an id, two fixed blocks, a device address and a flags byte, in that order.
/// </summary>
public class Record3
{
    private ushort id;

    public ushort Id
    {
        get { return id; }
        set { id = value; }
    }

    private FixedBlock8 origin;

    public FixedBlock8 Origin
    {
        get { return origin; }
        set { origin = value; }
    }

    private FixedBlock16 destination;

    public FixedBlock16 Destination
    {
        get { return destination; }
        set { destination = value; }
    }

    private OblaniaEUI64 deviceAddress;

    public OblaniaEUI64 DeviceAddress
    {
        get { return deviceAddress; }
        set { deviceAddress = value; }
    }

    private byte flags;

    public byte Flags
    {
        get { return flags; }
        set { flags = value; }
    }

    /// <summary>
    /// Creates all three nested objects because ReadFrom fills them in place; id and flags start at
    /// zero.
    /// </summary>
    public Record3()
    {
        origin = new FixedBlock8();
        destination = new FixedBlock16();
        deviceAddress = new OblaniaEUI64();
    }

    /// <summary>
    /// Stores the given nested objects by reference, so later changes to them show up in this
    /// record's bytes.
    /// </summary>
    public Record3(ushort id, FixedBlock8 origin, FixedBlock16 destination, OblaniaEUI64 deviceAddress, byte flags)
    {
        this.id = id;
        this.origin = origin;
        this.destination = destination;
        this.deviceAddress = deviceAddress;
        this.flags = flags;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    /// <summary>
    /// Each nested WriteTo or serialize call starts at the offset the previous one returned, so
    /// reordering these lines changes the encoding.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Id);
        offset = Origin.WriteTo(buffer, offset);
        offset = Destination.WriteTo(buffer, offset);
        offset = DeviceAddress.serialize(buffer, offset);
        offset = BigEndianCodec.WriteByte(buffer, offset, (byte)Flags);
        return offset;
    }

    public static Record3 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static Record3 ParseAt(byte[] buffer, int offset)
    {
        var ain = new Record3(); ain.ReadFrom(buffer, offset); return ain;
    }

    /// <summary>
    /// Mirrors WriteTo step for step; a nested reader that consumes a different byte count from
    /// what its writer emitted would shift every field after it.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out id);
        offset = Origin.ReadFrom(buffer, offset);
        offset = Destination.ReadFrom(buffer, offset);
        offset = DeviceAddress.deserialize(buffer, offset);
        offset = BigEndianCodec.ReadByte(buffer, offset, out flags);
        return offset;
    }

    /// <summary>
    /// Two bytes for the id, the two blocks' GetSerializedSize values, the address's serialLength
    /// and one flags byte, so the total is three plus the three nested sizes.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += 2;
        size += Origin.GetSerializedSize();
        size += Destination.GetSerializedSize();
        size += DeviceAddress.serialLength();
        size++;
        return size;
    }










    /// <summary>
    /// Labels each field with a lookup string and ends every field but the last with a separator
    /// string.
    /// </summary>
    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(93987);
        rw += StringLookup.GetString(23326) + Id.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589);
        rw += StringLookup.GetString(93995) + Origin.ToString() + StringLookup.GetString(23589);
        rw += StringLookup.GetString(93979) + Destination.ToString() + StringLookup.GetString(23589);
        rw += StringLookup.GetString(93964) + DeviceAddress.ToString() + StringLookup.GetString(23589);
        rw += StringLookup.GetString(22349);
        rw += StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
        rw += StringLookup.GetString(24020);
        return rw;
    }
}

/// <summary>
/// Holds a single integer constant and no instance state.
/// </summary>
public class Timers
{
    public const int PollSeconds = 60;

}

/// <summary>
/// Encodes Minimum and then Maximum as two ushort values, four bytes in all.
/// </summary>
public class Range
{
    private ushort minimum;

    public ushort Minimum
    {
        get { return minimum; }
        set { minimum = value; }
    }

    private ushort maximum;

    public ushort Maximum
    {
        get { return maximum; }
        set { maximum = value; }
    }

    public Range()
    {
    }

    /// <summary>
    /// Stores both values as given; neither this constructor nor ReadFrom compares them.
    /// </summary>
    public Range(ushort minimum, ushort maximum)
    {
        this.minimum = minimum;
        this.maximum = maximum;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Minimum);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Maximum);
        return offset;
    }

    public static Range Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static Range ParseAt(byte[] buffer, int offset)
    {
        var ain = new Range(); ain.ReadFrom(buffer, offset); return ain;
    }

    /// <summary>
    /// Reads the two values back in the order WriteTo wrote them.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out minimum);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out maximum);
        return offset;
    }

    public int GetSize()
    {
        int size = 0;
        size += 2;
        size += 2;
        return size;
    }







    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(95531);
        rw += StringLookup.GetString(23326) + Minimum.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589);
        rw += StringLookup.GetString(95511);
        rw += StringLookup.GetString(23326) + Maximum.ToString(StringLookup.GetString(23325));
        rw += StringLookup.GetString(24020);
        return rw;
    }
}

/// <summary>
/// Wraps one ushort count encoded as two bytes.
/// </summary>
public class Counter
{
    private ushort count;

    public ushort Count
    {
        get { return count; }
        set { count = value; }
    }

    public Counter()
    {
    }

    public Counter(ushort count)
    {
        this.count = count;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Count);
        return offset;
    }

    public static Counter Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static Counter ParseAt(byte[] buffer, int offset)
    {
        var ain = new Counter(); ain.ReadFrom(buffer, offset); return ain;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out count);
        return offset;
    }

    public int GetSize()
    {
        int size = 0;
        size += 2;
        return size;
    }





    /// <summary>
    /// Uses the same label lookup key as ShortId and Sequence, so the three print alike apart from
    /// the value.
    /// </summary>
    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(20845);
        rw += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325));
        rw += StringLookup.GetString(24020);
        return rw;
    }
}
/// <summary>
/// Wraps one ushort id encoded as two bytes.
/// </summary>
public class ShortId
{
    private ushort id;

    public ushort Id
    {
        get { return id; }
        set { id = value; }
    }

    public ShortId()
    {
    }

    public ShortId(ushort id)
    {
        this.id = id;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Id);
        return offset;
    }

    public static ShortId Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static ShortId ParseAt(byte[] buffer, int offset)
    {
        var ain = new ShortId(); ain.ReadFrom(buffer, offset); return ain;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out id);
        return offset;
    }

    public int GetSize()
    {
        int size = 0;
        size += 2;
        return size;
    }





    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(20845);
        rw += StringLookup.GetString(23326) + Id.ToString(StringLookup.GetString(23325));
        rw += StringLookup.GetString(24020);
        return rw;
    }
}
/// <summary>
/// Wraps one ushort number encoded as two bytes.
/// </summary>
public class Sequence
{
    private ushort number;

    public ushort Number
    {
        get { return number; }
        set { number = value; }
    }

    public Sequence()
    {
    }

    public Sequence(ushort number)
    {
        this.number = number;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)Number);
        return offset;
    }

    public static Sequence Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static Sequence ParseAt(byte[] buffer, int offset)
    {
        var ain = new Sequence(); ain.ReadFrom(buffer, offset); return ain;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out number);
        return offset;
    }

    public int GetSize()
    {
        int size = 0;
        size += 2;
        return size;
    }





    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(20845);
        rw += StringLookup.GetString(23326) + Number.ToString(StringLookup.GetString(23325));
        rw += StringLookup.GetString(24020);
        return rw;
    }
}
/// <summary>
/// Wraps one EnumCodec.PowerState and hands encoding, decoding and sizing to EnumCodec.
/// </summary>
public class PowerStatus
{
    private EnumCodec.PowerState state;

    public EnumCodec.PowerState State
    {
        get { return state; }
        set { state = value; }
    }

    public PowerStatus()
    {
    }

    public PowerStatus(EnumCodec.PowerState state)
    {
        this.state = state;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0); return data;
    }

    /// <summary>
    /// The bytes written and the offset returned come from EnumCodec.WritePowerState.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = EnumCodec.WritePowerState(buffer, offset, State);
        return offset;
    }

    public static PowerStatus Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static PowerStatus ParseAt(byte[] buffer, int offset)
    {
        var ain = new PowerStatus(); ain.ReadFrom(buffer, offset); return ain;
    }

    /// <summary>
    /// Decodes into the backing field through an out parameter; the byte count consumed is decided
    /// by EnumCodec.ReadPowerState.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = EnumCodec.ReadPowerState(buffer, offset, out state);
        return offset;
    }

    /// <summary>
    /// The size is asked of EnumCodec for the current State, so ToBytes sizes its array for the
    /// value held at that moment.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += EnumCodec.SizeOfPowerState(State);
        return size;
    }





    /// <summary>
    /// Prints a label and the enum's name as returned by ToString.
    /// </summary>
    public override string ToString()
    {
        var rw = StringLookup.GetString(23614);
        rw += StringLookup.GetString(20185) + State.ToString();
        rw += StringLookup.GetString(24020);
        return rw;
    }
}
