/*
 * Wraps one payload object with a content-type tag so the pair can be written to and read back
 * from a byte buffer. Writing puts the tag first through EnumCodec and then the payload's own
 * IRegionCodec bytes. Reading decodes the tag and uses it to choose which payload class to
 * construct and deserialize. The typed As* getters cast the held payload with the as operator, so
 * each returns null unless the payload is of that exact class or derives from it.
 */
using Oblania.Types;
public class ContentEnvelope2 {
    /// <summary>
    /// Kind must name the class held in content: WriteTo writes both without checking them against
    /// each other, and ReadFrom picks the class to decode from the tag alone, so a mismatch
    /// produces bytes that read back as the wrong payload.
    /// </summary>
    private EnumCodec.ContentType kind;
    private IRegionCodec content;
    public EnumCodec.ContentType Kind {
        get { return this.kind; }
        set {
            kind = value;
        }
    }
    public IRegionCodec Content {
        get { return this.content; }
        set {
            content = value;
        }
    }
    /// <summary>
    /// AsShow and AsFastShow both cast to UnitCollection, so either one returns the payload for
    /// Show content as well as FastShow content; check Kind to tell the two apart.
    /// </summary>
    public UnitCollection AsShow {
        get { return this.content as UnitCollection; }
    }
    public ShowBlock AsDmxShow {
        get { return this.content as ShowBlock; }
    }
    public TimedShowInstruction AsShowStep {
        get { return this.content as TimedShowInstruction; }
    }
    public ShowStep AsDmxShowStep {
        get { return this.content as ShowStep; }
    }
    public LinearCurveReport AsDtwCurve {
        get { return this.content as LinearCurveReport; }
    }
    public StepCurveReport AsDimCurve {
        get { return this.content as StepCurveReport; }
    }
    public ExponentialCurveReport AsExtendedDimCurve {
        get { return this.content as ExponentialCurveReport; }
    }
    public ShowInstructionTable AsControllerShow {
        get { return this.content as ShowInstructionTable; }
    }
    public TraceFade AsTraceShow {
        get { return this.content as TraceFade; }
    }
    public GroupingTree AsGroupingTree {
        get { return this.content as GroupingTree; }
    }
    public GroupingBitVector AsGroupingBitVector {
        get { return this.content as GroupingBitVector; }
    }
    public UnitCollection AsFastShow {
        get { return this.content as UnitCollection; }
    }
    public ContentEnvelope2() {
    }
    public ContentEnvelope2(EnumCodec.ContentType kind, IRegionCodec content) {
        this.kind = kind;
        this.content = content;
    }
    /// <summary>
    /// The array is sized with GetSize before writing, so GetSize must count exactly the bytes
    /// WriteTo emits: a smaller count makes the write run off the array, and a larger one leaves
    /// trailing zero bytes.
    /// </summary>
    public byte[] ToBytes() {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    /// <summary>
    /// Content must be set before this is called. The tag goes first so that ReadFrom can choose
    /// the payload class before reading any payload bytes; the returned offset points just past the
    /// payload, so callers can chain further writes.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = EnumCodec.
               WriteContentType(buffer,
                          offset,
                          this.Kind);
        offset = Content.Serialize(buffer, offset);
        return offset;
    }
    public static ContentEnvelope2 FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }
    public static ContentEnvelope2 FromBytesAt(byte[] buffer, int offset) {
        // Reading into a fresh instance means content starts out null, so if the tag matches no
        // case the returned envelope has a null Content.
        ContentEnvelope2 result = new ContentEnvelope2();
        result.ReadFrom(buffer, offset);
        return result;
    }
    public int ReadFrom(byte[] buffer, int offset) {
        // The out argument writes the kind field directly, so Kind already holds the new tag when
        // the switch runs. When the tag matches none of the cases, content keeps its previous
        // value and the returned offset points just after the tag, with no payload bytes consumed.
        offset = EnumCodec.
               ReadContentType(buffer,
                          offset,
                          out kind);
        switch (Kind) {
            case
            EnumCodec.ContentType.kContentType_Show:
                content = new UnitCollection();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_DmxShow:
                content = new ShowBlock();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_ShowStep:
                content = new TimedShowInstruction();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_DmxShowStep:
                content = new ShowStep();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_DtwCurve:
                content = new LinearCurveReport();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_DimCurve:
                content = new StepCurveReport();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_ExtendedDimCurve:
                content = new ExponentialCurveReport();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_ControllerShow:
                content = new ShowInstructionTable();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_TraceShow:
                content = new TraceFade();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_GroupingTree:
                content = new GroupingTree();
                offset = Content.Deserialize(buffer, offset);
                break;
            case
            EnumCodec.ContentType.kContentType_GroupingBv:
                content = new GroupingBitVector();
                offset = Content.Deserialize(buffer, offset);
                break;
            // FastShow content decodes into the same class as Show content; only the stored Kind
            // keeps the two apart when the envelope is written again.
            case EnumCodec.ContentType.kContentType_FastShow:
                content = new UnitCollection();
                offset = Content.Deserialize(buffer, offset);
                break;
        }
        return offset;
    }
    public int GetSize() {
        int length = 0;
        // The tag size comes from EnumCodec for the current Kind and the payload size from
        // Content, mirroring the two writes in WriteTo; Content must be non-null here as well.
        length += EnumCodec.
                   ContentTypeSize(Kind);
        length += Content.
                   SerialLength();
        return length;
    }
    /// <summary>
    /// The payload's own text is embedded as it stands, including any trailing newline it adds,
    /// before the closing brace.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "type: ";
        str += this.Kind.ToString();
        str += ", ";
        str += "OblaniaContent: ";
        str += this.Content.ToString();
        str += "}\n";
        return str;
    }
}
