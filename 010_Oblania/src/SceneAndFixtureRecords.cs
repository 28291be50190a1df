/*
 * Defines binary records for scene cues and fixture profiles: each record writes itself into a
 * byte buffer, reads itself back and reports its encoded length. Each class follows one pattern. A
 * length method (StreamLength, GetSize or SectionLength) gives the byte count, ToBytes allocates
 * exactly that many bytes and writes from offset zero, and every Write or Read method takes a
 * starting offset and returns the offset just past what it handled, so nested records chain by
 * passing that value on. Integers go through BigEndianCodec and enum values through EnumCodec, and
 * each Read method visits fields in the same order as its matching Write method. FixtureProfile
 * nests DmxChannelSettings and ChannelMap2, while ItemList2 and SceneCue carry a count followed by
 * at most a fixed number of array entries.
 */
using System;
using System.Linq;
using System.Text;

/// <summary>
/// Wraps one ushort that is encoded as a fixed two-byte field.
/// </summary>
public class WordValue : IStreamSerializer
{
    private ushort word;
    public ushort Value
    {
        get
        {
            return word;
        }
        set
        {
            word = value;
        }
    }
    public WordValue()
        {
        }
    public WordValue(ushort value)
        {
            this.word = value;
        }
    /// <summary>
    /// The buffer is sized by StreamLength before WriteStream fills it, so both must agree on the
    /// byte count or the write runs past the array or leaves unused bytes.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.StreamLength()];
        this.WriteStream(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// Returns offset + 2, so a caller can write the next field straight after this one.
    /// </summary>
    public int WriteStream(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value);
        return offset;
    }
    public static WordValue FromBytes(byte[] buffer)
    {
        return WordValue.FromBytes(buffer, 0);
    }
    /// <summary>
    /// Builds a fresh instance and fills it with ReadStream; the offset that ReadStream returns is
    /// dropped, so a caller parsing a longer stream should call ReadStream itself to learn where
    /// the next field starts.
    /// </summary>
    public static WordValue FromBytes(byte[] buffer, int offset)
    {
        WordValue result = new WordValue();
        result.ReadStream(buffer, offset);
        return result;
    }
    /// <summary>
    /// The out argument targets the backing field directly, so the property setter is not involved
    /// in a read.
    /// </summary>
    public int ReadStream(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.word);
        return offset;
    }
    /// <summary>
    /// Always two bytes, whatever the value.
    /// </summary>
    public int StreamLength()
    {
        int size = 0;
        size += 2;
        return size;
    }
    /// <summary>
    /// Joins fixed text from StringLookup with the value, which is formatted using a format string
    /// that also comes from StringLookup.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(95400);
        text = text + StringLookup.GetString(23326) + this.Value.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// A counted list of ShowCommand entries: a two-byte count followed by that many encoded commands.
/// </summary>
public class ItemList2 : IStreamSerializer
{
    /// <summary>
    /// Equals the full ushort range; the loops below use the literal 65535 rather than this
    /// constant.
    /// </summary>
    public const uint MaxCount = 65535u;
    /// <summary>
    /// The number of entries that are written, read and measured; it is separate from items.Length,
    /// and entries past it are ignored.
    /// </summary>
    private ushort count;
    private ShowCommand[] items;
    public ushort Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
        }
    }
    public ShowCommand[] Items
    {
        get
        {
            return items;
        }
        set
        {
            items = value;
        }
    }
    /// <summary>
    /// Pre-allocates 65535 ShowCommand objects so that ReadStream can decode into existing slots;
    /// every FromBytes call pays for this allocation, whatever count the stream holds.
    /// </summary>
    public ItemList2()
        {
            this.items = new ShowCommand[65535];
            for (int index = 0; index < this.Items.Length; index++)
            {
                this.Items[index] = new ShowCommand();
            }
        }
    /// <summary>
    /// Keeps the caller's array reference as it is; WriteStream, StreamLength and ToString index up
    /// to count, so the array must hold at least that many non-null entries.
    /// </summary>
    public ItemList2(ushort count, ShowCommand[] items)
        {
            this.count = count;
            this.items = items;
        }
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.StreamLength()];
        this.WriteStream(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// The count is written first, then entries 0 to Count-1 in order; for example Count 3 gives
    /// the two count bytes followed by commands 0, 1 and 2.
    /// </summary>
    public int WriteStream(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Count);
        for (int index = 0; index < this.Count && index < 65535; index++)
        {
            offset = this.Items[index].WriteStream(buffer, offset);
        }
        return offset;
    }
    public static ItemList2 FromBytes(byte[] buffer)
    {
        return ItemList2.FromBytes(buffer, 0);
    }
    public static ItemList2 FromBytes(byte[] buffer, int offset)
    {
        ItemList2 result = new ItemList2();
        result.ReadStream(buffer, offset);
        return result;
    }
    /// <summary>
    /// The count must be read before the loop because it sets how many commands follow; each
    /// command decodes into the ShowCommand already stored at that index.
    /// </summary>
    public int ReadStream(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.count);
        for (int index = 0; index < this.Count && index < 65535; index++)
        {
            offset = this.Items[index].ReadStream(buffer, offset);
        }
        return offset;
    }
    /// <summary>
    /// Two bytes for the count plus each written entry's own length; entry lengths are asked for on
    /// every call, not cached, so they may differ between commands.
    /// </summary>
    public int StreamLength()
    {
        int size = 0;
        size += 2;
        for (int index = 0; index < this.Count && index < 65535; index++)
        {
            size += this.Items[index].StreamLength();
        }
        return size;
    }
    /// <summary>
    /// Entries are listed up to Count only; the first entry takes one separator string and later
    /// entries take another.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(95400);
        text = text + StringLookup.GetString(23326) + this.Count.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95391);
        string separator = StringLookup.GetString(23497);
        int index;
        for (index = 0; index < this.Count; index++)
        {
            text += separator;
            text += this.Items[index].ToString();
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// A cue record with a header block, a count, up to six item blocks, two 32-bit times and a fade
/// value, encoded in that order.
/// </summary>
public class SceneCue : IStreamSerializer
{
    /// <summary>
    /// The loops below use the literal 6 rather than this constant.
    /// </summary>
    public const uint MaxItems = 6u;
    private CodecBlock header;
    /// <summary>
    /// Stored and written exactly as given, but at most six item blocks are written, read, measured
    /// or printed, whatever this holds.
    /// </summary>
    private ushort itemCount;
    private CodecBlock[] items;
    private uint startTime;
    private uint endTime;
    private EnumCodec.FadeType fade;
    public CodecBlock Header
    {
        get
        {
            return header;
        }
        set
        {
            header = value;
        }
    }
    public ushort ItemCount
    {
        get
        {
            return itemCount;
        }
        set
        {
            itemCount = value;
        }
    }
    public CodecBlock[] Items
    {
        get
        {
            return items;
        }
        set
        {
            items = value;
        }
    }
    public uint StartTime
    {
        get
        {
            return startTime;
        }
        set
        {
            startTime = value;
        }
    }
    public uint EndTime
    {
        get
        {
            return endTime;
        }
        set
        {
            endTime = value;
        }
    }
    public EnumCodec.FadeType Fade
    {
        get
        {
            return fade;
        }
        set
        {
            fade = value;
        }
    }
    /// <summary>
    /// Creates a header and all six item blocks so that ReadStream has objects to decode into.
    /// </summary>
    public SceneCue()
        {
            this.header = new CodecBlock();
            this.items = new CodecBlock[6];
            for (int index = 0; index < this.Items.Length; index++)
            {
                this.Items[index] = new CodecBlock();
            }
        }
    /// <summary>
    /// Keeps the given references; Items must hold at least min(itemCount, 6) entries for the
    /// serializing methods.
    /// </summary>
    public SceneCue(CodecBlock header, ushort itemCount, CodecBlock[] items, uint startTime, uint endTime, EnumCodec.FadeType fade)
        {
            this.header = header;
            this.itemCount = itemCount;
            this.items = items;
            this.startTime = startTime;
            this.endTime = endTime;
            this.fade = fade;
        }
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.StreamLength()];
        this.WriteStream(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// For example, ItemCount 2 writes the header vector, two count bytes, items 0 and 1, four
    /// bytes of StartTime, four of EndTime, then the fade encoding.
    /// </summary>
    public int WriteStream(byte[] buffer, int offset)
    {
        offset = this.Header.WriteVector(buffer, offset);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.ItemCount);
        // With ItemCount 9 the count field still says 9 but only six item vectors follow, because
        // the loop also stops at index 6.
        for (int index = 0; index < this.ItemCount && index < 6; index++)
        {
            offset = this.Items[index].WriteVector(buffer, offset);
        }
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.StartTime);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.EndTime);
        offset = EnumCodec.WriteFadeType(buffer, offset, this.Fade);
        return offset;
    }
    public static SceneCue FromBytes(byte[] buffer)
    {
        return SceneCue.FromBytes(buffer, 0);
    }
    public static SceneCue FromBytes(byte[] buffer, int offset)
    {
        SceneCue result = new SceneCue();
        result.ReadStream(buffer, offset);
        return result;
    }
    /// <summary>
    /// Reads fields in the same order as WriteStream and decodes into the blocks already held; item
    /// slots past the decoded count keep whatever they held before.
    /// </summary>
    public int ReadStream(byte[] buffer, int offset)
    {
        offset = this.Header.ReadVector(buffer, offset);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.itemCount);
        for (int index = 0; index < this.ItemCount && index < 6; index++)
        {
            offset = this.Items[index].ReadVector(buffer, offset);
        }
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.startTime);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.endTime);
        offset = EnumCodec.ReadFadeType(buffer, offset, out this.fade);
        return offset;
    }
    /// <summary>
    /// Ten fixed bytes (two for the count, four for each time) plus the variable lengths of the
    /// header, the written items and the fade encoding.
    /// </summary>
    public int StreamLength()
    {
        int size = 0;
        size += this.Header.VectorLength();
        size += 2;
        // Uses the same bound as WriteStream, so the computed size matches what is actually
        // written.
        for (int index = 0; index < this.ItemCount && index < 6; index++)
        {
            size += this.Items[index].VectorLength();
        }
        size += 4;
        size += 4;
        size += EnumCodec.SizeOfFadeType(this.Fade);
        return size;
    }
    /// <summary>
    /// Prints each field with a label from StringLookup; items are joined with a separator that
    /// changes after the first one, and the times use a different format string from the count.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(95367);
        text += this.Header.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95371);
        text = text + StringLookup.GetString(23326) + this.ItemCount.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95615);
        string separator = StringLookup.GetString(23497);
        int index;
        // Capped at six like the serializing loops, so printing never reads past the six
        // pre-allocated blocks.
        for (index = 0; index < this.ItemCount && index < 6; index++)
        {
            text += separator;
            text += this.Items[index].ToString();
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95342);
        text = text + StringLookup.GetString(23326) + this.StartTime.ToString(
        StringLookup.GetString(23549));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95315);
        text = text + StringLookup.GetString(23326) + this.EndTime.ToString(
        StringLookup.GetString(23549));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95447);
        text += this.Fade.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// Three enum settings encoded one after another by EnumCodec.
/// </summary>
public class DmxChannelSettings
{
    private EnumCodec.DmxFixtureType fixtureType;
    private EnumCodec.DmxBitSize bitSize;
    private EnumCodec.DmxOptions options;
    public EnumCodec.DmxFixtureType FixtureType
    {
        get
        {
            return fixtureType;
        }
        set
        {
            fixtureType = value;
        }
    }
    public EnumCodec.DmxBitSize BitSize
    {
        get
        {
            return bitSize;
        }
        set
        {
            bitSize = value;
        }
    }
    public EnumCodec.DmxOptions Options
    {
        get
        {
            return options;
        }
        set
        {
            options = value;
        }
    }
    public DmxChannelSettings()
        {
        }
    public DmxChannelSettings(EnumCodec.DmxFixtureType fixtureType, EnumCodec.DmxBitSize bitSize, EnumCodec.DmxOptions
    options)
        {
            this.fixtureType = fixtureType;
            this.bitSize = bitSize;
            this.options = options;
        }
    /// <summary>
    /// Sizes the buffer with GetSize before WriteTo fills it, so the two must stay in step.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.GetSize()];
        this.WriteTo(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// The order fixture type, bit size, options is the wire order, and ReadFrom relies on it.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = EnumCodec.WriteDmxFixtureType(buffer, offset, this.FixtureType);
        offset = EnumCodec.WriteDmxBitSize(buffer, offset, this.BitSize);
        offset = EnumCodec.WriteDmxOptions(buffer, offset, this.Options);
        return offset;
    }
    public static DmxChannelSettings FromBytes(byte[] buffer)
    {
        return DmxChannelSettings.FromBytes(buffer, 0);
    }
    public static DmxChannelSettings FromBytes(byte[] buffer, int offset)
    {
        DmxChannelSettings result = new DmxChannelSettings();
        result.ReadFrom(buffer, offset);
        return result;
    }
    /// <summary>
    /// Mirrors WriteTo field for field; each EnumCodec call returns the offset of the next field.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = EnumCodec.ReadDmxFixtureType(buffer, offset, out this.fixtureType);
        offset = EnumCodec.ReadDmxBitSize(buffer, offset, out this.bitSize);
        offset = EnumCodec.ReadDmxOptions(buffer, offset, out this.options);
        return offset;
    }
    /// <summary>
    /// Sums what EnumCodec reports for the current value of each field, so call it after the fields
    /// are set, just before writing.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += EnumCodec.SizeOfDmxFixtureType(this.FixtureType);
        size += EnumCodec.SizeOfDmxBitSize(this.BitSize);
        size += EnumCodec.SizeOfDmxOptions(this.Options);
        return size;
    }
    /// <summary>
    /// Labels from StringLookup with the enum names from ToString.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22132);
        text += this.FixtureType.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95585);
        text += this.BitSize.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22241);
        text += this.Options.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// Twelve ushort slots encoded in order Slot1 to Slot12, a fixed 24 bytes.
/// </summary>
public class ChannelMap2
{
    private ushort slot1;
    private ushort slot2;
    private ushort slot3;
    private ushort slot4;
    private ushort slot5;
    private ushort slot6;
    private ushort slot7;
    private ushort slot8;
    private ushort slot9;
    private ushort slot10;
    private ushort slot11;
    private ushort slot12;
    public ushort Slot1
    {
        get
        {
            return slot1;
        }
        set
        {
            slot1 = value;
        }
    }
    public ushort Slot2
    {
        get
        {
            return slot2;
        }
        set
        {
            slot2 = value;
        }
    }
    public ushort Slot3
    {
        get
        {
            return slot3;
        }
        set
        {
            slot3 = value;
        }
    }
    public ushort Slot4
    {
        get
        {
            return slot4;
        }
        set
        {
            slot4 = value;
        }
    }
    public ushort Slot5
    {
        get
        {
            return slot5;
        }
        set
        {
            slot5 = value;
        }
    }
    public ushort Slot6
    {
        get
        {
            return slot6;
        }
        set
        {
            slot6 = value;
        }
    }
    public ushort Slot7
    {
        get
        {
            return slot7;
        }
        set
        {
            slot7 = value;
        }
    }
    public ushort Slot8
    {
        get
        {
            return slot8;
        }
        set
        {
            slot8 = value;
        }
    }
    public ushort Slot9
    {
        get
        {
            return slot9;
        }
        set
        {
            slot9 = value;
        }
    }
    public ushort Slot10
    {
        get
        {
            return slot10;
        }
        set
        {
            slot10 = value;
        }
    }
    public ushort Slot11
    {
        get
        {
            return slot11;
        }
        set
        {
            slot11 = value;
        }
    }
    public ushort Slot12
    {
        get
        {
            return slot12;
        }
        set
        {
            slot12 = value;
        }
    }
    /// <summary>
    /// All slots start at zero.
    /// </summary>
    public ChannelMap2()
        {
        }
    public ChannelMap2(ushort slot1, ushort slot2, ushort slot3, ushort slot4, ushort slot5, ushort slot6, ushort
    slot7, ushort slot8, ushort slot9, ushort slot10, ushort slot11, ushort slot12)
        {
            this.slot1 = slot1;
            this.slot2 = slot2;
            this.slot3 = slot3;
            this.slot4 = slot4;
            this.slot5 = slot5;
            this.slot6 = slot6;
            this.slot7 = slot7;
            this.slot8 = slot8;
            this.slot9 = slot9;
            this.slot10 = slot10;
            this.slot11 = slot11;
            this.slot12 = slot12;
        }
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.GetSize()];
        this.WriteTo(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// Writes 12 × 2 = 24 bytes and returns offset + 24; slot order is the wire order.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot1);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot2);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot3);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot4);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot5);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot6);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot7);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot8);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot9);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot10);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot11);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Slot12);
        return offset;
    }
    public static ChannelMap2 FromBytes(byte[] buffer)
    {
        return ChannelMap2.FromBytes(buffer, 0);
    }
    public static ChannelMap2 FromBytes(byte[] buffer, int offset)
    {
        ChannelMap2 result = new ChannelMap2();
        result.ReadFrom(buffer, offset);
        return result;
    }
    /// <summary>
    /// Reads the slots in the same order as WriteTo, straight into the backing fields.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot1);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot2);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot3);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot4);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot5);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot6);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot7);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot8);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot9);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot10);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot11);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.slot12);
        return offset;
    }
    /// <summary>
    /// Always 24, independent of slot values.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        return size;
    }
    /// <summary>
    /// Each slot is printed with its own label from StringLookup and the same number format string.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(95575);
        text = text + StringLookup.GetString(23326) + this.Slot1.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95569);
        text = text + StringLookup.GetString(23326) + this.Slot2.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95577);
        text = text + StringLookup.GetString(23326) + this.Slot3.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95552);
        text = text + StringLookup.GetString(23326) + this.Slot4.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95560);
        text = text + StringLookup.GetString(23326) + this.Slot5.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(20204);
        text = text + StringLookup.GetString(23326) + this.Slot6.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95536);
        text = text + StringLookup.GetString(23326) + this.Slot7.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95546);
        text = text + StringLookup.GetString(23326) + this.Slot8.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95524);
        text = text + StringLookup.GetString(23326) + this.Slot9.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95531);
        text = text + StringLookup.GetString(23326) + this.Slot10.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95511);
        text = text + StringLookup.GetString(23326) + this.Slot11.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95507);
        text = text + StringLookup.GetString(23326) + this.Slot12.ToString(
        StringLookup.GetString(23325));
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// A profile record: DMX settings, a twelve-slot channel map, a 32-bit code and a single flag byte,
/// in that order.
/// </summary>
public class FixtureProfile : ISectionSerializer
{
    private DmxChannelSettings settings;
    private ChannelMap2 map;
    private uint code;
    private byte flag;
    public DmxChannelSettings Settings
    {
        get
        {
            return settings;
        }
        set
        {
            settings = value;
        }
    }
    public ChannelMap2 Map
    {
        get
        {
            return map;
        }
        set
        {
            map = value;
        }
    }
    public uint Code
    {
        get
        {
            return code;
        }
        set
        {
            code = value;
        }
    }
    public byte Flag
    {
        get
        {
            return flag;
        }
        set
        {
            flag = value;
        }
    }
    /// <summary>
    /// Creates default nested objects so that ReadSection has instances to decode into.
    /// </summary>
    public FixtureProfile()
        {
            this.settings = new DmxChannelSettings();
            this.map = new ChannelMap2();
        }
    /// <summary>
    /// Keeps the given references; the nested objects are shared with the caller, not copied.
    /// </summary>
    public FixtureProfile(DmxChannelSettings settings, ChannelMap2 map, uint code, byte flag)
        {
            this.settings = settings;
            this.map = map;
            this.code = code;
            this.flag = flag;
        }
    public byte[] ToBytes()
    {
        byte[] bytes = new byte[this.SectionLength()];
        this.WriteSection(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// Nested records write themselves at the running offset, and each returns where the next field
    /// begins.
    /// </summary>
    public int WriteSection(byte[] buffer, int offset)
    {
        offset = this.Settings.WriteTo(buffer, offset);
        offset = this.Map.WriteTo(buffer, offset);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Code);
        offset = BigEndianCodec.WriteByte(buffer, offset, this.Flag);
        return offset;
    }
    public static FixtureProfile FromBytes(byte[] buffer)
    {
        return FixtureProfile.FromBytes(buffer, 0);
    }
    public static FixtureProfile FromBytes(byte[] buffer, int offset)
    {
        FixtureProfile result = new FixtureProfile();
        result.ReadSection(buffer, offset);
        return result;
    }
    /// <summary>
    /// Settings and Map are filled in place, so any other holder of those same objects sees the
    /// decoded values.
    /// </summary>
    public int ReadSection(byte[] buffer, int offset)
    {
        offset = this.Settings.ReadFrom(buffer, offset);
        offset = this.Map.ReadFrom(buffer, offset);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.code);
        offset = BigEndianCodec.ReadByte(buffer, offset, out this.flag);
        return offset;
    }
    /// <summary>
    /// For example, if Settings reports S bytes, the total is S + 24 for the map + 4 for Code + 1
    /// for Flag, giving S + 29.
    /// </summary>
    public int SectionLength()
    {
        int size = 0;
        size += this.Settings.GetSize();
        size += this.Map.GetSize();
        size += 4;
        size++;
        return size;
    }
    /// <summary>
    /// Nests the settings and map text inside this record's text; Code and Flag each use their own
    /// format string from StringLookup.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21965);
        text += this.Settings.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22051);
        text += this.Map.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95342);
        text = text + StringLookup.GetString(23326) + this.Code.ToString(
        StringLookup.GetString(23549));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22241);
        text = text + StringLookup.GetString(23326) + this.Flag.ToString(
        StringLookup.GetString(23495));
        text += StringLookup.GetString(24020);
        return text;
    }
}
