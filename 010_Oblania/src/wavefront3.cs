/// <summary>
/// Binary codecs for a set of fixed-layout records, plus two tagged wrappers that pick a payload
/// class from a content-type tag. Each record class follows the same pattern. GetSize or
/// StreamLength gives the exact byte length, and the writer emits fields in order through
/// BigEndianCodec, returning the offset just past the last byte. The reader fills the instance in
/// place and also returns the end offset, while ToBytes, FromBytes and ReadAt wrap these for whole
/// buffers. ContentEnvelope and ContentRecord write an EnumCodec tag and then the payload; on read
/// they build the class matching the tag and delegate to its ReadStream, with MapContent and
/// StatusMessage2 taking part through IStreamSerializer.
/// </summary>
public class ChannelBlock2
{
    public const uint ChannelCapacity = 32;
    public const uint LevelCapacity = 32;
    public const uint ValueCapacity = 32;
    private ushort id;
    /// <summary>
    /// The three counts say how many leading entries of each value array are serialized. A count
    /// from 33 to 255 is stored and written as given, but only 32 values are written, read or
    /// counted in the size.
    /// </summary>
    private byte firstCount;
    private byte secondCount;
    private byte thirdCount;
    /// <summary>
    /// The default constructor makes 32-entry arrays. The seven-argument constructor keeps whatever
    /// arrays it is given. Because ReadFrom, WriteTo and ToString index these arrays directly, each
    /// one needs at least min(count, 32) entries.
    /// </summary>
    private ushort[] firstValues;
    private ushort[] secondValues;
    private ushort[] thirdValues;
    public ushort Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public byte FirstCount
    {
        get
        {
            return firstCount;
        }
        set
        {
            firstCount = value;
        }
    }
    public byte SecondCount
    {
        get
        {
            return secondCount;
        }
        set
        {
            secondCount = value;
        }
    }
    public byte ThirdCount
    {
        get
        {
            return thirdCount;
        }
        set
        {
            thirdCount = value;
        }
    }
    public ushort[] FirstValues
    {
        get
        {
            return firstValues;
        }
        set
        {
            firstValues = value;
        }
    }
    public ushort[] SecondValues
    {
        get
        {
            return secondValues;
        }
        set
        {
            secondValues = value;
        }
    }
    public ushort[] ThirdValues
    {
        get
        {
            return thirdValues;
        }
        set
        {
            thirdValues = value;
        }
    }
    public ChannelBlock2()
    {
        firstValues = new ushort[32];
        secondValues = new ushort[32];
        thirdValues = new ushort[32];
    }
    /// <summary>
    /// Stores the caller's arrays by reference rather than copying them, so later changes made
    /// through those arrays show up in this block, and ReadFrom writes into them.
    /// </summary>
    public ChannelBlock2(ushort id, byte firstCount, byte secondCount, byte thirdCount, ushort[] firstValues, ushort[] secondValues, ushort[] thirdValues)
    {
        this.id = id;
        this.firstCount = firstCount;
        this.secondCount = secondCount;
        this.thirdCount = thirdCount;
        this.firstValues = firstValues;
        this.secondValues = secondValues;
        this.thirdValues = thirdValues;
    }
    /// <summary>
    /// Allocates exactly GetSize bytes, so GetSize must keep matching the byte layout that WriteTo
    /// produces.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Layout is a 2-byte id, then the three 1-byte counts, then the first, second and third value
    /// lists at 2 bytes per value. The returned end offset lets a caller chain several writes into
    /// one buffer; GetSize bytes must be free from offset.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Id);
        offset = BigEndianCodec.WriteByte(buffer, offset, FirstCount);
        offset = BigEndianCodec.WriteByte(buffer, offset, SecondCount);
        offset = BigEndianCodec.WriteByte(buffer, offset, ThirdCount);
        // The i < 32 bound stops a count above 32 from running past a 32-entry array, while the
        // count byte written above still carries the full value.
        for (int i = 0; i < FirstCount && i < 32; i++)
        {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, FirstValues[i]);
        }
        for (int i = 0; i < SecondCount && i < 32; i++)
        {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, SecondValues[i]);
        }
        for (int i = 0; i < ThirdCount && i < 32; i++)
        {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, ThirdValues[i]);
        }
        return offset;
    }
    public static ChannelBlock2 FromBytes(byte[] buffer)
    {
        return ReadAt(buffer, 0);
    }
    /// <summary>
    /// Reads into a fresh default instance, so every array has 32 entries and any slot past its
    /// count stays zero.
    /// </summary>
    public static ChannelBlock2 ReadAt(byte[] buffer, int offset)
    {
        ChannelBlock2 block = new ChannelBlock2();
        block.ReadFrom(buffer, offset);
        return block;
    }
    /// <summary>
    /// Reads in the same order WriteTo writes and returns the end offset. The counts come first
    /// because they decide how many 2-byte values follow in each list.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        // The id and counts are read straight into the backing fields through out parameters,
        // without going through the property setters.
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out id);
        offset = BigEndianCodec.ReadByte(buffer, offset, out firstCount);
        offset = BigEndianCodec.ReadByte(buffer, offset, out secondCount);
        offset = BigEndianCodec.ReadByte(buffer, offset, out thirdCount);
        // Slots past the new count are not touched, so an instance read twice keeps values from
        // the earlier read behind a smaller count.
        for (int i = 0; i < FirstCount && i < 32; i++)
        {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out firstValues[i]);
        }
        for (int i = 0; i < SecondCount && i < 32; i++)
        {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out secondValues[i]);
        }
        for (int i = 0; i < ThirdCount && i < 32; i++)
        {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out thirdValues[i]);
        }
        return offset;
    }
    /// <summary>
    /// The header is 5 bytes: 2 for the id plus one byte for each of the three counts. Each list
    /// then adds 2 bytes per value, capped at 32 values. For example, counts 3, 0 and 40 give 5 + 6
    /// + 0 + 64 = 75 bytes.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += 2;
        size += 1;
        size += 1;
        size += 1;
        size += (int)System.Math.Min((int)FirstCount, 32) * 2;
        size += (int)System.Math.Min((int)SecondCount, 32) * 2;
        size += (int)System.Math.Min((int)ThirdCount, 32) * 2;
        return size;
    }
    /// <summary>
    /// Builds the text from StringLookup fragments. The id and values use one format string and the
    /// counts use another. Each list starts with one separator string and switches to a second
    /// after the first element, so the first entry gets a different prefix from the rest.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(95500);
        text += StringLookup.GetString(23326) + Id.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589);
        text += StringLookup.GetString(95497);
        text += StringLookup.GetString(23326) + FirstCount.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589);
        text += StringLookup.GetString(95738);
        text += StringLookup.GetString(23326) + SecondCount.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589);
        text += StringLookup.GetString(95724);
        text += StringLookup.GetString(23326) + ThirdCount.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589);
        text += StringLookup.GetString(95697);
        string separator = StringLookup.GetString(23497);
        // Uses the same 32 cap as the codec, so it needs arrays of at least min(count, 32) entries.
        for (int i = 0; i < FirstCount && i < 32; i++)
        {
            text += separator;
            text += StringLookup.GetString(23326) + FirstValues[i].ToString(StringLookup.GetString(23325));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95687);
        string secondSeparator = StringLookup.GetString(23497);
        for (int j = 0; j < SecondCount && j < 32; j++)
        {
            text += secondSeparator;
            text += StringLookup.GetString(23326) + SecondValues[j].ToString(StringLookup.GetString(23325));
            secondSeparator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95690);
        string thirdSeparator = StringLookup.GetString(23497);
        for (int k = 0; k < ThirdCount && k < 32; k++)
        {
            text += thirdSeparator;
            text += StringLookup.GetString(23326) + ThirdValues[k].ToString(StringLookup.GetString(23325));
            thirdSeparator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// Fixed-size record: an id followed by exactly 128 level bytes and 128 flag bytes, with no counts,
/// so the encoding has the same length whatever the contents.
/// </summary>
public class DimmerMap
{
    public const uint LevelCount = 128;
    public const uint FlagCount = 128;
    private ushort id;
    /// <summary>
    /// Both arrays need at least 128 entries, because the codec and ToString index 0 through 127
    /// without checking the array length.
    /// </summary>
    private byte[] levels;
    private byte[] flags;
    public ushort Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public byte[] Levels
    {
        get
        {
            return levels;
        }
        set
        {
            levels = value;
        }
    }
    public byte[] Flags
    {
        get
        {
            return flags;
        }
        set
        {
            flags = value;
        }
    }
    public DimmerMap()
    {
        levels = new byte[128];
        flags = new byte[128];
    }
    /// <summary>
    /// Keeps the given arrays by reference, so the caller's arrays are the ones later filled by
    /// ReadFrom and read by WriteTo.
    /// </summary>
    public DimmerMap(ushort id, byte[] levels, byte[] flags)
    {
        this.id = id;
        this.levels = levels;
        this.flags = flags;
    }
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes all 128 levels before all 128 flags. Nothing in the stream marks their length, so a
    /// reader has to know the fixed sizes.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Id);
        for (int i = 0; i < 128; i++)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, Levels[i]);
        }
        for (int i = 0; i < 128; i++)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, Flags[i]);
        }
        return offset;
    }
    public static DimmerMap FromBytes(byte[] buffer)
    {
        return ReadAt(buffer, 0);
    }
    public static DimmerMap ReadAt(byte[] buffer, int offset)
    {
        // The default constructor supplies the 128-entry arrays that ReadFrom fills.
        DimmerMap map = new DimmerMap();
        map.ReadFrom(buffer, offset);
        return map;
    }
    /// <summary>
    /// Overwrites the current level and flag arrays element by element rather than replacing them,
    /// so arrays handed to the constructor are changed by this call.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out id);
        for (int i = 0; i < 128; i++)
        {
            offset = BigEndianCodec.ReadByte(buffer, offset, out levels[i]);
        }
        for (int i = 0; i < 128; i++)
        {
            offset = BigEndianCodec.ReadByte(buffer, offset, out flags[i]);
        }
        return offset;
    }
    /// <summary>
    /// Always 2 + 128 + 128 = 258 bytes, independent of the array contents.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += 2;
        size += 128;
        size += 128;
        return size;
    }
    /// <summary>
    /// Same text scheme as ChannelBlock2: fragments from StringLookup, with a different separator
    /// before the first element of each list than before the rest.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(95500);
        text += StringLookup.GetString(23326) + Id.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589);
        text += StringLookup.GetString(95664);
        string separator = StringLookup.GetString(23497);
        for (int i = 0; i < 128; i++)
        {
            text += separator;
            text += StringLookup.GetString(23326) + Levels[i].ToString(StringLookup.GetString(23495));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95653);
        string flagSeparator = StringLookup.GetString(23497);
        for (int j = 0; j < 128; j++)
        {
            text += flagSeparator;
            text += StringLookup.GetString(23326) + Flags[j].ToString(StringLookup.GetString(23495));
            flagSeparator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// One-byte payload that implements IStreamSerializer, so ContentRecord can carry it for the
/// grouping-tree tag.
/// </summary>
public class StatusMessage2 : IStreamSerializer
{
    private byte value;
    public byte Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
        }
    }
    public StatusMessage2()
    {
    }
    public StatusMessage2(byte value)
    {
        this.value = value;
    }
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[StreamLength()];
        WriteStream(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Returns offset + 1, since the payload is a single byte.
    /// </summary>
    public int WriteStream(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteByte(buffer, offset, Value);
        return offset;
    }
    public static StatusMessage2 FromBytes(byte[] buffer)
    {
        return ReadAt(buffer, 0);
    }
    public static StatusMessage2 ReadAt(byte[] buffer, int offset)
    {
        StatusMessage2 message = new StatusMessage2();
        message.ReadStream(buffer, offset);
        return message;
    }
    public int ReadStream(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadByte(buffer, offset, out value);
        return offset;
    }
    /// <summary>
    /// Always 1.
    /// </summary>
    public int StreamLength()
    {
        int size = 0;
        size += 1;
        return size;
    }
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22282);
        text += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589);
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// Adapts DimmerMap to IStreamSerializer by forwarding each call to the wrapped map and adding no
/// bytes of its own, so its stream is exactly the map's 258-byte encoding.
/// </summary>
public class MapContent : IStreamSerializer
{
    private DimmerMap map;
    public DimmerMap Map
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
    /// <summary>
    /// Creates a map up front so that ReadAt and ReadStream have arrays to fill.
    /// </summary>
    public MapContent()
    {
        map = new DimmerMap();
    }
    public MapContent(DimmerMap map)
    {
        this.map = map;
    }
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[StreamLength()];
        WriteStream(buffer, 0);
        return buffer;
    }
    public int WriteStream(byte[] buffer, int offset)
    {
        // Passes on the map's end offset unchanged, which lets this payload sit after an envelope
        // tag in a larger buffer.
        offset = Map.WriteTo(buffer, offset);
        return offset;
    }
    public static MapContent FromBytes(byte[] buffer)
    {
        return ReadAt(buffer, 0);
    }
    public static MapContent ReadAt(byte[] buffer, int offset)
    {
        MapContent content = new MapContent();
        content.ReadStream(buffer, offset);
        return content;
    }
    /// <summary>
    /// Fills the existing map in place, so a map supplied through the constructor or the setter is
    /// overwritten rather than replaced. Map must not be null here.
    /// </summary>
    public int ReadStream(byte[] buffer, int offset)
    {
        offset = Map.ReadFrom(buffer, offset);
        return offset;
    }
    /// <summary>
    /// Equals Map.GetSize, which is 258 bytes.
    /// </summary>
    public int StreamLength()
    {
        int size = 0;
        size += Map.GetSize();
        return size;
    }
    /// <summary>
    /// The map's own ToString output is spliced in through string concatenation.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22051);
        text += Map;
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// Tagged union: a content-type tag followed by a payload whose class the tag chooses when reading.
/// Each As property is a plain cast that returns null when Content is a different class.
/// </summary>
public class ContentEnvelope
{
    private EnumCodec.ContentType contentType;
    private IStreamSerializer content;
    public EnumCodec.ContentType ContentType
    {
        get
        {
            return contentType;
        }
        set
        {
            contentType = value;
        }
    }
    public IStreamSerializer Content
    {
        get
        {
            return content;
        }
        set
        {
            content = value;
        }
    }
    /// <summary>
    /// AsShow and AsFastShow both cast to ShowInstructionList, so either one returns the payload
    /// for both tags; only ContentType tells them apart.
    /// </summary>
    public ShowInstructionList AsShow
    {
        get
        {
            return content as ShowInstructionList;
        }
    }
    public ShowTrack AsDmxShow
    {
        get
        {
            return content as ShowTrack;
        }
    }
    public StepInstruction AsShowStep
    {
        get
        {
            return content as StepInstruction;
        }
    }
    public ShowEvent AsDmxShowStep
    {
        get
        {
            return content as ShowEvent;
        }
    }
    public SceneMessage AsDtwCurve
    {
        get
        {
            return content as SceneMessage;
        }
    }
    public LampMessage AsDimCurve
    {
        get
        {
            return content as LampMessage;
        }
    }
    public PayloadContainer2 AsExtendedDimCurve
    {
        get
        {
            return content as PayloadContainer2;
        }
    }
    public ItemList2 AsControllerShow
    {
        get
        {
            return content as ItemList2;
        }
    }
    public SceneCue AsTraceShow
    {
        get
        {
            return content as SceneCue;
        }
    }
    public GroupingTree AsGroupingTree
    {
        get
        {
            return content as GroupingTree;
        }
    }
    public MapContent AsGroupingBv
    {
        get
        {
            return content as MapContent;
        }
    }
    public ShowInstructionList AsFastShow
    {
        get
        {
            return content as ShowInstructionList;
        }
    }
    public ContentEnvelope()
    {
    }
    /// <summary>
    /// The tag and payload are not checked against each other. WriteTo emits whatever pair is
    /// stored, and reading it back builds the class the tag selects.
    /// </summary>
    public ContentEnvelope(EnumCodec.ContentType contentType, IStreamSerializer content)
    {
        this.contentType = contentType;
        this.content = content;
    }
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Tag first, then payload. Content must be set, since WriteStream is called on it directly.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = EnumCodec.WriteContentType(buffer, offset, ContentType);
        offset = Content.WriteStream(buffer, offset);
        return offset;
    }
    public static ContentEnvelope FromBytes(byte[] buffer)
    {
        return ReadAt(buffer, 0);
    }
    /// <summary>
    /// Starts from an empty envelope, so Content is null until a case in ReadFrom assigns it.
    /// </summary>
    public static ContentEnvelope ReadAt(byte[] buffer, int offset)
    {
        ContentEnvelope envelope = new ContentEnvelope();
        envelope.ReadFrom(buffer, offset);
        return envelope;
    }
    /// <summary>
    /// Reads the tag, builds the payload class for it and lets that class read the rest of the
    /// buffer. A tag with no case reads nothing further: the offset returned sits just past the
    /// tag, and content keeps its previous value.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = EnumCodec.ReadContentType(buffer, offset, out contentType);
        switch (ContentType)
        {
            case EnumCodec.ContentType.kContentType_Show:
                content = new ShowInstructionList();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_DmxShow:
                content = new ShowTrack();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_ShowStep:
                content = new StepInstruction();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_DmxShowStep:
                content = new ShowEvent();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_DtwCurve:
                content = new SceneMessage();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_DimCurve:
                content = new LampMessage();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_ExtendedDimCurve:
                content = new PayloadContainer2();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_ControllerShow:
                content = new ItemList2();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_TraceShow:
                content = new SceneCue();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_GroupingTree:
                content = new GroupingTree();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_GroupingBv:
                content = new MapContent();
                offset = Content.ReadStream(buffer, offset);
                break;
            // FastShow decodes into the same class as Show; only the stored tag differs.
            case EnumCodec.ContentType.kContentType_FastShow:
                content = new ShowInstructionList();
                offset = Content.ReadStream(buffer, offset);
                break;
        }
        return offset;
    }
    /// <summary>
    /// The tag's width comes from EnumCodec for the current ContentType, so no fixed header size is
    /// assumed here. Content must be non-null for StreamLength.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += EnumCodec.ContentTypeSize(ContentType);
        size += Content.StreamLength();
        return size;
    }
    /// <summary>
    /// Appends the enum name of ContentType and then the payload's own ToString between lookup
    /// fragments.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22132);
        text += ContentType;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95636);
        text += Content;
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// Same tag-plus-payload layout as ContentEnvelope, but with a different mapping from tags to
/// classes. Show and FastShow map to IndexedReference, DmxShow to TrackReference, ControllerShow to
/// WordValue and GroupingTree to StatusMessage2. Only the step, trace and grouping-bv tags map to
/// the same classes as in ContentEnvelope. As a result, the same bytes decode into different
/// classes depending on which of the two wrappers reads them.
/// </summary>
public class ContentRecord
{
    private EnumCodec.ContentType contentType;
    private IStreamSerializer content;
    public EnumCodec.ContentType ContentType
    {
        get
        {
            return contentType;
        }
        set
        {
            contentType = value;
        }
    }
    public IStreamSerializer Content
    {
        get
        {
            return content;
        }
        set
        {
            content = value;
        }
    }
    public IndexedReference AsShow
    {
        get
        {
            return content as IndexedReference;
        }
    }
    public TrackReference AsDmxShow
    {
        get
        {
            return content as TrackReference;
        }
    }
    public StepInstruction AsShowStep
    {
        get
        {
            return content as StepInstruction;
        }
    }
    public ShowEvent AsDmxShowStep
    {
        get
        {
            return content as ShowEvent;
        }
    }
    /// <summary>
    /// Returns WordValue here, where ContentEnvelope's property of the same name returns ItemList2.
    /// </summary>
    public WordValue AsControllerShow
    {
        get
        {
            return content as WordValue;
        }
    }
    public SceneCue AsTraceShow
    {
        get
        {
            return content as SceneCue;
        }
    }
    /// <summary>
    /// Despite the name, this yields the one-byte StatusMessage2, which is the class ReadFrom
    /// builds for the GroupingTree tag.
    /// </summary>
    public StatusMessage2 AsGroupingTree
    {
        get
        {
            return content as StatusMessage2;
        }
    }
    public MapContent AsGroupingBv
    {
        get
        {
            return content as MapContent;
        }
    }
    public IndexedReference AsFastShow
    {
        get
        {
            return content as IndexedReference;
        }
    }
    public ContentRecord()
    {
    }
    public ContentRecord(EnumCodec.ContentType contentType, IStreamSerializer content)
    {
        this.contentType = contentType;
        this.content = content;
    }
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Tag first, then the payload's own stream; Content must be set.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset)
    {
        offset = EnumCodec.WriteContentType(buffer, offset, ContentType);
        offset = Content.WriteStream(buffer, offset);
        return offset;
    }
    /// <summary>
    /// The record read from the start of the buffer (as FromBytes).
    /// </summary>
    public static ContentRecord fromBytes(byte[] buffer)
    {
        return FromBytes(buffer);
    }
    public static ContentRecord FromBytes(byte[] buffer)
    {
        return ReadAt(buffer, 0);
    }
    public static ContentRecord ReadAt(byte[] buffer, int offset)
    {
        ContentRecord record = new ContentRecord();
        record.ReadFrom(buffer, offset);
        return record;
    }
    /// <summary>
    /// Reads the tag, builds this wrapper's class for it, and returns the offset after the payload.
    /// Tags with no case leave content unchanged and stop just past the tag.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = EnumCodec.ReadContentType(buffer, offset, out contentType);
        switch (ContentType)
        {
            case EnumCodec.ContentType.kContentType_Show:
                content = new IndexedReference();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_DmxShow:
                content = new TrackReference();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_ShowStep:
                content = new StepInstruction();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_DmxShowStep:
                content = new ShowEvent();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_ControllerShow:
                content = new WordValue();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_TraceShow:
                content = new SceneCue();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_GroupingTree:
                content = new StatusMessage2();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_GroupingBv:
                content = new MapContent();
                offset = Content.ReadStream(buffer, offset);
                break;
            case EnumCodec.ContentType.kContentType_FastShow:
                content = new IndexedReference();
                offset = Content.ReadStream(buffer, offset);
                break;
            // DtwCurve and DimCurve are matched but read nothing beyond the tag, so the returned
            // offset ends right after it and content stays as it was, null on an instance from
            // ReadAt.
            case EnumCodec.ContentType.kContentType_DtwCurve:
                break;
            case EnumCodec.ContentType.kContentType_DimCurve:
                break;
        }
        return offset;
    }
    /// <summary>
    /// Calls StreamLength on Content directly, so a payload must be present before sizing.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += EnumCodec.ContentTypeSize(ContentType);
        size += Content.StreamLength();
        return size;
    }
    /// <summary>
    /// Same text layout as ContentEnvelope: the tag's enum name, then the payload's ToString.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22132);
        text += ContentType;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(95636);
        text += Content;
        text += StringLookup.GetString(24020);
        return text;
    }
}
