/// <summary>
/// Decodes and encodes a command made of a Message4 header, an instruction type and a content
/// section whose class depends on that type. On reading, the type chooses one of six section
/// classes, and any other type value is read as an IntRecord2. On writing, whatever Content holds
/// is written after the type, with no check that the two agree. The typed properties such as Loop
/// or DmxMode cast Content with as, so each returns null unless Content is of that class.
/// </summary>
public class ShowCommand : IStreamSerializer
{
	private Message4 header;
	private EnumCodec.ShowInstructionType instructionType;
	private ISectionSerializer content;
	public Message4 Header { get { return header; } set { header = value; }}
	public EnumCodec.ShowInstructionType InstructionType { get { return instructionType; } set { instructionType = value; }}
	public ISectionSerializer Content { get { return content; } set { content = value; }}
	public UshortBlock Loop { get { return content as UshortBlock; }}
	public IdentifiedDataMessage Sals { get { return content as IdentifiedDataMessage; }}
	public TimedStatusMessage PlayContent { get { return content as TimedStatusMessage; }}
	public CodedDetailMessage KeypadCommand { get { return content as CodedDetailMessage; }}
	public ModeMessage DmxMode { get { return content as ModeMessage; }}
	public CountedValueMessage SetTT { get { return content as CountedValueMessage; }}
	public IntRecord2 Fallback { get { return content as IntRecord2; }}
	/// <summary>
	/// Only the header is created here; Content stays null until it is set or ReadStream runs.
	/// WriteStream, StreamLength and ToString all call into Content.
	/// </summary>
	public ShowCommand ()
	{
		header = new Message4 ();
	}

	public ShowCommand (Message4 initialHeader, EnumCodec.ShowInstructionType initialType, ISectionSerializer initialContent)
	{
		header = initialHeader;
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
		offset = Header.WriteTo (buffer, offset);
		offset = EnumCodec.WriteShowInstructionType (buffer, offset, InstructionType);
		offset = Content.WriteSection(buffer, offset);
		return offset;
	}


	public static ShowCommand FromBytes (byte[] data)
	{
		return FromBytesAt (data, 0);
	}

	public static ShowCommand FromBytesAt (byte[] data, int offset)
	{
		var setTemp = new ShowCommand ();
		setTemp.ReadStream (data, offset);
		return setTemp;
	}

	public int ReadStream (byte[] buffer, int offset)
	{
		offset = Header.ReadFrom (buffer, offset);
		// The type must be read before the switch, since it picks the content class that decides
		// how the following bytes are consumed.
		offset = EnumCodec.ReadShowInstructionType (buffer, offset, out instructionType);
		switch (InstructionType)
		{
			case EnumCodec.ShowInstructionType.kShowInstructionType_Loop:
				// Every read builds a fresh content object, so content from an earlier read is
				// replaced, not reused.
				content = new UshortBlock ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_Sals:
				content = new IdentifiedDataMessage ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_PlayContent:
				content = new TimedStatusMessage ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_KeypadCommand:
				content = new CodedDetailMessage ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_DmxMode:
				content = new ModeMessage ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_SetTT:
				content = new CountedValueMessage ();
				offset = Content.ReadSection(buffer, offset);
				break;
			// Types with no case here, such as Scene, are read as an IntRecord2, so Fallback is
			// the accessor to inspect them.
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
		ret += Header.GetSize(); // Header
		ret += EnumCodec.ShowInstructionTypeSize(InstructionType); // InstructionType
		// Content's length counts only its own section; the header and type sizes are added around
		// it, matching the write order.
		ret += Content.SectionLength(); // Content
		return ret;
	}





	public override string ToString()
	{
		string sbSummary = "";

		sbSummary += "{";
		string cSep = "";

		sbSummary += cSep;
		sbSummary += "\"" + "Header" + "\"" + ":" + Header.ToString ();
		cSep = ",";

		sbSummary += cSep;
		sbSummary += "\"" + "InstructionType" + "\"" + ":" + "\"" + InstructionType;
		cSep = ",";

		sbSummary += cSep;
		sbSummary += "\"" + "Content" + "\"" + ":" + Content.ToString ();

		sbSummary += "}";


		return sbSummary;
	}

};
