/// <summary>
/// Encodes an instruction as a type tag followed directly by a content section, with no header. It
/// also serves IRegionCodec through three forwarding methods. ReadStream reads the tag first and
/// lets it choose among eight section classes, from UshortBlock for Loop to RemoteShow, falling
/// back to IntRecord2 for any other value. The typed properties return Content only when it has the
/// matching class, and null otherwise. WriteStream and StreamLength use whatever Content holds, so
/// whoever sets the tag and the content must keep their classes in agreement.
/// </summary>
public class ShowInstruction : IStreamSerializer, IRegionCodec
{
	private EnumCodec.ShowInstructionType instructionType;
	private ISectionSerializer content;
	public EnumCodec.ShowInstructionType InstructionType { get { return instructionType; } set { instructionType = value; }}
	public ISectionSerializer Content { get { return content; } set { content = value; }}
	public UshortBlock Loop { get { return content as UshortBlock; }}
	public TaggedBoundsRecord Scene { get { return content as TaggedBoundsRecord; }}
	public TaggedSelectRecord SceneWithMb { get { return content as TaggedSelectRecord; }}
	public FadeMessage Cct { get { return content as FadeMessage; }}
	public BoundsRecord DimmingProfileScene { get { return content as BoundsRecord; }}
	public SelectOptionRecord DimmingProfileSceneWithMb { get { return content as SelectOptionRecord; }}
	public IndexedRecord SceneWithDim { get { return content as IndexedRecord; }}
	public RemoteShow RemoteShow { get { return content as RemoteShow; }}
	public IntRecord2 Fallback { get { return content as IntRecord2; }}
	/// <summary>
	/// Leaves both fields at their defaults, so Content is null. It must be set, directly or by
	/// ReadStream, before WriteStream, StreamLength or ToString are called.
	/// </summary>
	public ShowInstruction ()
	{
	}

	public ShowInstruction (EnumCodec.ShowInstructionType initialType, ISectionSerializer initialContent)
	{
		instructionType = initialType;
		content = initialContent;
	}


	public byte[] ToBytes()
	{

		byte[] setTemp = new byte[StreamLength ()];


		WriteStream(setTemp, 0);


		return setTemp;
	}

	public int WriteStream (byte[] buffer, int offset)
	{
		offset = EnumCodec.WriteShowInstructionType (buffer, offset, InstructionType);
		offset = Content.WriteSection(buffer, offset);
		return offset;
	}


	public static ShowInstruction FromBytes (byte[] data)
	{
		return FromBytesAt (data, 0);
	}

	public static ShowInstruction FromBytesAt (byte[] data, int offset)
	{
		var setTemp = new ShowInstruction ();
		setTemp.ReadStream (data, offset);
		return setTemp;
	}

	public int ReadStream (byte[] buffer, int offset)
	{
		// The tag is read first because the switch below depends on it; a Scene tag, for example,
		// makes the following bytes decode as a TaggedBoundsRecord.
		offset = EnumCodec.ReadShowInstructionType (buffer, offset, out instructionType);
		switch (InstructionType)
		{
			case EnumCodec.ShowInstructionType.kShowInstructionType_Loop:
				content = new UshortBlock ();
				// Each branch stores a new instance before reading, so the section is parsed into
				// that fresh object, and the offset it returns ends the instruction.
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_Scene:
				content = new TaggedBoundsRecord ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_SceneWithMb:
				content = new TaggedSelectRecord ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_Cct:
				content = new FadeMessage ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_DimmingProfileScene:
				content = new BoundsRecord ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_DimmingProfileSceneWithMb:
				content = new SelectOptionRecord ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_SceneWithDim:
				content = new IndexedRecord ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_RemoteShow:
				content = new RemoteShow ();
				offset = Content.ReadSection(buffer, offset);
				break;
			// Tags handled only by other messages, such as SceneStep or PlayContent, land here and
			// are exposed through Fallback.
			default:
				content = new IntRecord2 ();
				offset = Content.ReadSection(buffer, offset);
				break;
		}
		return offset;
	}






	public int StreamLength()
	{
		int ret = 0;
		// Worked example: for a Cct instruction, the length is the tag size from EnumCodec plus
		// FadeMessage's own SectionLength.
		ret += EnumCodec.ShowInstructionTypeSize(InstructionType); // InstructionType
		ret += Content.SectionLength(); // Content
		return ret;
	}





	public override string ToString()
	{
		string sbSummary = "";

		sbSummary += "{";
		string cSep = "";

		sbSummary += cSep;
		sbSummary += "\"" + "InstructionType" + "\"" + ":" + "\"" + InstructionType;
		cSep = ",";

		sbSummary += cSep;
		sbSummary += "\"" + "Content" + "\"" + ":" + Content.ToString ();

		sbSummary += "}";


		return sbSummary;
	}


    // IRegionCodec's write, length and read: the same as WriteStream, StreamLength and ReadStream.
    public int Serialize(byte[] buffer, int offset) { return WriteStream(buffer, offset); }
    public int SerialLength() { return StreamLength(); }
    public int Deserialize(byte[] buffer, int offset) { return ReadStream(buffer, offset); }
};
