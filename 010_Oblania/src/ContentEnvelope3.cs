/// <summary>
/// Frames one payload behind a content-type tag. WriteTo emits the tag through EnumCodec and then
/// lets the held IRegionCodec write itself. ReadFrom reads the tag first and uses it to choose
/// which concrete payload class to construct and deserialize. The typed view properties are plain
/// `as` casts over the same Content object, so each returns null when the payload is of another
/// class. GetSize must equal what WriteTo writes, because ToBytes allocates exactly that many
/// bytes.
/// </summary>
public class ContentEnvelope3
{
    private EnumCodec.ContentType type;
    private IRegionCodec OblaniaContent;

    public EnumCodec.ContentType ContentType
    {
	get { return type; }
	set	{ this.type = value; }
    }
    public IRegionCodec Content
    {
	get { return OblaniaContent; }
	set	{ this.OblaniaContent = value; }
    }
    public UnitHeader ShowContentView
    {
	// Show and FastShow both decode into UnitHeader, so this view and FastShowContentView return
	// the same object for either tag; only the tag tells them apart.
	get { return this.Content as UnitHeader; }
    }
    public UnitRange DmxShowContentView
    {
	get { return this.Content as UnitRange; }
    }
    public TimedShowInstruction ShowStepContentView
    {
	get { return this.Content as TimedShowInstruction; }
    }
    public ShowStep DmxShowStepContentView
    {
	get { return this.Content as ShowStep; }
    }
    public UnitCountHeader ControllerShowContentView
    {
	get { return this.Content as UnitCountHeader; }
    }
    public TraceFade TraceShowContentView
    {
	get { return this.Content as TraceFade; }
    }
    public CountRecord GroupingTreeContentView
    {
	get { return this.Content as CountRecord; }
    }
    public GroupingBitVector GroupingBvContentView
    {
	get { return this.Content as GroupingBitVector; }
    }
    public UnitHeader FastShowContentView
    {
	get { return this.Content as UnitHeader; }
    }
    public ContentEnvelope3(){}
    /// <summary>
    /// The tag X is not checked against Y's class, so on a mismatch the bytes written will be
    /// decoded by ReadFrom into whatever class X maps to.
    /// </summary>
    public ContentEnvelope3(EnumCodec.ContentType X, IRegionCodec Y)
    {
        this.type = X;
        this.OblaniaContent = Y;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[GetSize()];
        WriteTo(buf, 0);
        return buf;
    }
    public int WriteTo(byte[] bytes, int offset)
    {
        offset = EnumCodec.WriteContentType(bytes, offset, ContentType);
        // Content must be set before writing, and also before GetSize and ToString, because all
        // three call into it.
        offset = Content.Serialize(bytes, offset);
        return offset;
    }
    public static ContentEnvelope3 FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static ContentEnvelope3 FromBytesAt(byte[] bytes, int offset)
    {
        ContentEnvelope3 ret = new ContentEnvelope3();
        // The end offset returned by ReadFrom is discarded here; call ReadFrom directly to learn
        // how many bytes were consumed.
        ret.ReadFrom(bytes, offset);
        return ret;
    }
    public int ReadFrom(byte[] bytes, int offset)
    {
        // The out argument writes the backing field directly, so the switch below sees the tag
        // that was just read.
        offset = EnumCodec.ReadContentType(bytes, offset, out type);
        switch(ContentType)
        {
            case EnumCodec.ContentType.kContentType_Show:
            {
                Content = new UnitHeader();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_DmxShow:
            {
                Content = new UnitRange();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_ShowStep:
            {
                Content = new TimedShowInstruction();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_DmxShowStep:
            {
                Content = new ShowStep();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_ControllerShow:
            {
                Content = new UnitCountHeader();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_TraceShow:
            {
                Content = new TraceFade();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_GroupingTree:
            {
                Content = new CountRecord();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_GroupingBv:
            {
                Content = new GroupingBitVector();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_FastShow:
            {
                Content = new UnitHeader();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            // These two tags carry no payload here. Only the tag is consumed, the returned offset
            // sits just past it, and Content keeps its prior value, which is null on an instance
            // from FromBytesAt. A tag that matches no case behaves the same way.
            case EnumCodec.ContentType.kContentType_DtwCurve:
            case EnumCodec.ContentType.kContentType_DimCurve:
            {
                break;
            }
        }
        return offset;
    }
    public int GetSize()
    {
        int size = 0;
        size += EnumCodec.ContentTypeSize(ContentType);
        size += Content.SerialLength();
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "type: ";
        str += ContentType.ToString();
        str += ", ";
        str += "OblaniaContent: ";
        str += Content.ToString();
        str += "}\n";
        return str;
    }
}
