/// <summary>
/// Frames a show payload behind a content-type tag, with the same write path as ContentEnvelope3
/// but its own shorter tag-to-class mapping on read. WriteTo emits the tag through EnumCodec and
/// then the held IRegionCodec. ReadFrom reads the tag and constructs ShowInstruction for Show and
/// FastShow, ShowInstructionEntry2 for DmxShow and ShowInstructionEntry for ControllerShow. The
/// view properties are `as` casts over Content and yield null for a payload of another class.
/// </summary>
public class ShowContentEnvelope
{
    private EnumCodec.ContentType shortType;
    private IRegionCodec OblaniaShortContent;

    public EnumCodec.ContentType ContentType
    {
	get { return shortType; }
	set	{ this.shortType = value; }
    }
    public IRegionCodec Content
    {
	get { return OblaniaShortContent; }
	set	{ this.OblaniaShortContent = value; }
    }
    public ShowInstruction ShowContentView
    {
	get { return this.Content as ShowInstruction; }
    }
    public ShowInstructionEntry2 DmxShowContentView
    {
	get { return this.Content as ShowInstructionEntry2; }
    }
    public ShowInstructionEntry ControllerShowContentView
    {
	get { return this.Content as ShowInstructionEntry; }
    }
    public ShowInstruction FastShowContentView
    {
	// This is the same class as ShowContentView, so both views return the same object for Show and
	// FastShow content.
	get { return this.Content as ShowInstruction; }
    }
    public ShowContentEnvelope(){}
    public ShowContentEnvelope(EnumCodec.ContentType X, IRegionCodec Y)
    {
        // X is not checked against Y's class.
        this.shortType = X;
        this.OblaniaShortContent = Y;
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
        // Content must be set before writing, sizing or printing. GetSize must match this output,
        // because ToBytes allocates exactly that many bytes.
        offset = Content.Serialize(bytes, offset);
        return offset;
    }
    public static ShowContentEnvelope FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static ShowContentEnvelope FromBytesAt(byte[] bytes, int offset)
    {
        ShowContentEnvelope ret = new ShowContentEnvelope();
        ret.ReadFrom(bytes, offset);
        return ret;
    }
    public int ReadFrom(byte[] bytes, int offset)
    {
        // Any tag outside the four cases, including ones that ContentEnvelope3 decodes, consumes
        // only the tag and leaves Content unchanged, which is null on an instance made by
        // FromBytesAt.
        offset = EnumCodec.ReadContentType(bytes, offset, out shortType);
        switch(ContentType)
        {
            case EnumCodec.ContentType.kContentType_Show:
            {
                Content = new ShowInstruction();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_DmxShow:
            {
                Content = new ShowInstructionEntry2();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_ControllerShow:
            {
                Content = new ShowInstructionEntry();
                offset = Content.Deserialize(bytes, offset);
                break;
            }
            case EnumCodec.ContentType.kContentType_FastShow:
            {
                Content = new ShowInstruction();
                offset = Content.Deserialize(bytes, offset);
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
