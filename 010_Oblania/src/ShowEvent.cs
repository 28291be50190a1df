/*
 * Serializes a timed show event as an identifier, a flags byte, a 4-byte time, an instruction type
 * and a payload whose class depends on that type. Writing emits the fields in that order and hands
 * the tail to the payload. Reading decodes the type first, then creates the matching payload class
 * before reading into it. StreamLength mirrors the write order so ToBytes can allocate an exact
 * buffer.
 */
using System;
using System.Text;

public class ShowEvent : IStreamSerializer
{
	private Message4 id;
	private byte flags;
	private uint time;
	private EnumCodec.ShowInstructionType instructionType;
	private ISectionSerializer payload;

	#region Properties
	public Message4 Id
	{
		get { return id; }
		set { this.id = value; }
	}

	public byte Flags
	{
		get { return flags; }
		set { this.flags = value; }
	}

	public uint Time
	{
		get { return time; }
		set { this.time = value; }
	}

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
	/// These are typed views of Payload: the as cast yields null when the payload is of another
	/// class, so check for null before use.
	/// </summary>
	public DmxSceneStepPayload DmxSceneStepPayload
	{
		get { return payload as DmxSceneStepPayload; }
	}

	public IntRecord2 GenericPayload
	{
		get { return payload as IntRecord2; }
	}
	#endregion

	#region Constructors and Factories
	/// <summary>
	/// Leaves payload null. WriteStream, StreamLength and ToString need Payload to be set first,
	/// either through the property or by ReadStream.
	/// </summary>
	public ShowEvent() {
		id = new Message4();
	}

	public ShowEvent(Message4 id, byte flags, uint time, EnumCodec.ShowInstructionType instructionType, ISectionSerializer payload) {
		this.id = id;
		this.flags = flags;
		this.time = time;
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
		offset = Id.WriteTo(dst, offset);
		offset = BigEndianCodec.WriteByte(dst, offset, this.Flags); //uint8
		offset = BigEndianCodec.WriteUInt32(dst, offset, this.Time); //uint32
		offset = EnumCodec.WriteShowInstructionType(dst, offset, this.InstructionType);
		offset = Payload.WriteSection(dst, offset);

		return offset;
	}

	public static ShowEvent Parse(byte[] src) {
		return Parse(src, 0);
	}

	public static ShowEvent Parse(byte[] src, int offset) {
		var data = new ShowEvent();
		data.ReadStream(src, offset);
		return data;
	}

	/// <summary>
	/// The instruction type read here drives the switch below, so it must come before the payload
	/// in the stream.
	/// </summary>
	public int ReadStream(byte[] src, int offset) {
		offset = Id.ReadFrom(src, offset);
		offset = BigEndianCodec.ReadByte(src, offset, out this.flags); //uint8
		offset = BigEndianCodec.ReadUInt32(src, offset, out this.time); //uint32
		offset = EnumCodec.ReadShowInstructionType(src, offset, out this.instructionType);
		// Only the DmxSceneStep type gets a DmxSceneStepPayload. Every other type value is read as
		// an IntRecord2, and either choice replaces any payload set earlier.
		switch(this.InstructionType) {
			case EnumCodec.ShowInstructionType.kShowInstructionType_DmxSceneStep:
				this.payload = new DmxSceneStepPayload();
				offset = this.Payload.ReadSection(src, offset);
				break;
			default:
				this.payload = new IntRecord2();
				offset = this.Payload.ReadSection(src, offset);
				break;
		}

		return offset;
	}

	/// <summary>
	/// The fixed part is Id.GetSize() plus 5 (1 flag byte and 4 time bytes); the encoded type size
	/// and the payload's SectionLength are added after it.
	/// </summary>
	public int StreamLength() {
		int size = 0;
		size += Id.GetSize();
		size += 1; //uint8
		size += 4; //uint32
		size += EnumCodec.ShowInstructionTypeSize(this.InstructionType);
		size += this.Payload.SectionLength();

		return size;
	}

	public override string ToString() {
		string output = StringLookup.GetString(23614);
		output += StringLookup.GetString(23481);
		output += Id.ToString();
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(22241);
		output = output + StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95315);
		output = output + StringLookup.GetString(23326) + Time.ToString(StringLookup.GetString(23549));
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(23612);
		output += this.InstructionType.ToString();
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95418);
		output += this.Payload.ToString();
		output += StringLookup.GetString(24020);
		return output;
	}
}
