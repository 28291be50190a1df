/// <summary>
/// Encodes a timed step: a Message4 header, a 32-bit time, a one-byte step number, an instruction
/// type and a content section chosen by that type. Only the SceneStep and GenericStep types map to
/// their own section classes, PairPayload and LampOptionsMessage. Every other type value, including
/// the show-level ones, is read as an IntRecord2 and is reachable through Fallback. The write, read
/// and length methods follow the same field order, so any change to one must be made in the other
/// two.
/// </summary>
public class StepInstruction : IStreamSerializer
{
	private Message4 header;
	private uint time;
	private byte step;
	private EnumCodec.ShowInstructionType instructionType;
	private ISectionSerializer content;
	public Message4 Header { get { return header; } set { header = value; }}
	public uint Time { get { return time; } set { time = value; }}
	public byte Step { get { return step; } set { step = value; }}
	public EnumCodec.ShowInstructionType InstructionType { get { return instructionType; } set { instructionType = value; }}
	public ISectionSerializer Content { get { return content; } set { content = value; }}
	public PairPayload SceneStep { get { return content as PairPayload; }}
	public LampOptionsMessage GenericStep { get { return content as LampOptionsMessage; }}
	public IntRecord2 Fallback { get { return content as IntRecord2; }}
	public StepInstruction ()
	{
		// Content is left null here and must be set, or filled by ReadStream, before writing or
		// measuring.
		header = new Message4 ();
	}

	public StepInstruction (Message4 initialHeader, uint initialTime, byte initialStep, EnumCodec.ShowInstructionType initialType, ISectionSerializer initialContent)
	{
		header = initialHeader;
		time = initialTime;
		step = initialStep;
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
		offset = BigEndianCodec.WriteUInt32 (buffer, offset, Time);
		offset = BigEndianCodec.WriteByte (buffer, offset, Step);
		offset = EnumCodec.WriteShowInstructionType (buffer, offset, InstructionType);
		offset = Content.WriteSection(buffer, offset);
		return offset;
	}


	public static StepInstruction FromBytes (byte[] data)
	{
		return FromBytesAt (data, 0);
	}

	public static StepInstruction FromBytesAt (byte[] data, int offset)
	{
		var setTemp = new StepInstruction ();
		setTemp.ReadStream (data, offset);
		return setTemp;
	}

	public int ReadStream (byte[] buffer, int offset)
	{
		offset = Header.ReadFrom (buffer, offset);
		offset = BigEndianCodec.ReadUInt32 (buffer, offset, out time);
		offset = BigEndianCodec.ReadByte (buffer, offset, out step);
		offset = EnumCodec.ReadShowInstructionType (buffer, offset, out instructionType);
		// The switch runs only after the header, time, step and type are read, since the type
		// alone decides the class that parses the remaining bytes.
		switch (InstructionType)
		{
			case EnumCodec.ShowInstructionType.kShowInstructionType_SceneStep:
				content = new PairPayload ();
				offset = Content.ReadSection(buffer, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_GenericStep:
				content = new LampOptionsMessage ();
				offset = Content.ReadSection(buffer, offset);
				break;
			default:
				content = new IntRecord2 ();
				offset = Content.ReadSection(buffer, offset);
				break;
		}
		return offset;
	}






	/// <summary>
	/// Worked example: the fixed part is the header size plus 4 for Time and 1 for Step. For a
	/// header of H bytes, the total is H + 5 + the type size + the content length.
	/// </summary>
	public int StreamLength()
	{
		int ret = 0;
		ret += Header.GetSize(); // Header
		ret += 4; // BigEndianCodec.WriteUInt32 // Time
		ret += 1; // BigEndianCodec.WriteByte // Step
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
		sbSummary += "\"" + "Header" + "\"" + ":" + Header.ToString ();
		cSep = ",";

		sbSummary += cSep;
		sbSummary = sbSummary + "\"" + "Time" + "\"" + ":" + Time.ToString ("X#");
		cSep = ",";

		sbSummary += cSep;
		sbSummary = sbSummary + "\"" + "Step" + "\"" + ":" + Step.ToString ("x#");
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
