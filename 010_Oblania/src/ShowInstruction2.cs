/*
 * Serializes a show instruction as an encoded instruction type followed by a payload section. On
 * read, the type picks the payload class. On write, the existing payload writes itself after the
 * type, so InstructionType must match the payload's class for a written instruction to read back
 * into the same class.
 */
using System.Text;

public class ShowInstruction2 : IStreamSerializer
{
	private EnumCodec.ShowInstructionType instructionType;
	private ISectionSerializer payload;

	#region Properties
	public EnumCodec.ShowInstructionType InstructionType
	{
		get { return instructionType; }
		set { this.instructionType = value; }
	}

	public ISectionSerializer Payload
	{
		get { return payload; }
		set { this.payload = value; }
	}

	/// <summary>
	/// Each typed accessor returns null unless the payload is of that class.
	/// </summary>
	public UshortBlock LoopPayload
	{
		get { return payload as UshortBlock; }
	}

	public FixtureProfile DmxScenePayload
	{
		get { return payload as FixtureProfile; }
	}

	public IntRecord2 GenericPayload
	{
		get { return payload as IntRecord2; }
	}
	#endregion

	#region Constructors and Factories
	/// <summary>
	/// Payload stays null here until it is set or read, and both WriteStream and StreamLength call
	/// into it.
	/// </summary>
	public ShowInstruction2() { }

	public ShowInstruction2(EnumCodec.ShowInstructionType instructionType, ISectionSerializer payload) {
		this.instructionType = instructionType;
		this.payload = payload;
	}
	#endregion

	public byte[] ToBytes() {
		var bytes = new byte[this.StreamLength()];
		this.WriteStream(bytes, 0);
		return bytes;
	}

	public int WriteStream(byte[] dst, int offset) {
		offset = EnumCodec.WriteShowInstructionType(dst, offset, this.InstructionType);
		offset = this.Payload.WriteSection(dst, offset);

		return offset;
	}

	public static ShowInstruction2 Parse(byte[] src) {
		return Parse(src, 0);
	}

	public static ShowInstruction2 Parse(byte[] src, int offset) {
		var data = new ShowInstruction2();
		data.ReadStream(src, offset);
		return data;
	}

	public int ReadStream(byte[] src, int offset) {
		offset = EnumCodec.ReadShowInstructionType(src, offset, out this.instructionType);
		// Loop maps to UshortBlock, DmxScene maps to FixtureProfile, and any other type maps to
		// IntRecord2. The new payload reads from the offset just after the type.
		switch(this.InstructionType) {
			case EnumCodec.ShowInstructionType.kShowInstructionType_Loop:
				this.payload = new UshortBlock();
				offset = this.Payload.ReadSection(src, offset);
				break;
			case EnumCodec.ShowInstructionType.kShowInstructionType_DmxScene:
				this.payload = new FixtureProfile();
				offset = this.Payload.ReadSection(src, offset);
				break;
			default:
				this.payload = new IntRecord2();
				offset = this.Payload.ReadSection(src, offset);
				break;
		}

		return offset;
	}

	public int StreamLength() {
		int size = 0;
		size += EnumCodec.ShowInstructionTypeSize(this.InstructionType);
		size += this.Payload.SectionLength();

		return size;
	}

	public override string ToString() {
		string output = StringLookup.GetString(23614);
		output += StringLookup.GetString(23612);
		output += this.InstructionType.ToString();
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95418);
		output += this.Payload.ToString();
		output += StringLookup.GetString(24020);
		return output;
	}
}
