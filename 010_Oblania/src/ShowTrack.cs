/*
 * Serializes a track as an identifier, a 2-byte instruction count and that many instructions
 * written back to back. Count and the Instructions array are set separately, so Count decides how
 * many array entries are serialized, sized and printed. Parse relies on the default constructor's
 * preallocated array, and ReadStream decodes each instruction into it in place.
 */
using System;
using System.Linq;
using System.Text;

public class ShowTrack : IStreamSerializer
{
	public const uint MaxCount = 0xffff;
	private Message4 id;
	private ushort count;
	private ShowInstruction2[] instructions;

	#region Properties
	public Message4 Id
	{
		get { return id; }
		set { this.id = value; }
	}

	public ushort Count
	{
		get { return count; }
		set { this.count = value; }
	}

	public ShowInstruction2[] Instructions
	{
		get { return instructions; }
		set { this.instructions = value; }
	}
	#endregion

	#region Constructors and Factories
	/// <summary>
	/// Preallocates 65535 instruction objects, the largest count a ushort can hold, so ReadStream
	/// can read any count without growing the array.
	/// </summary>
	public ShowTrack() {
		id = new Message4();
		instructions = new ShowInstruction2[0xffff];
		for (int i = 0; i < Instructions.Length; ++i) {
			Instructions[i] = new ShowInstruction2();
		}
	}

	/// <summary>
	/// The array must hold at least count entries, each with a payload set, or the loops index past
	/// its end or call into a null payload.
	/// </summary>
	public ShowTrack(Message4 id, ushort count, ShowInstruction2[] instructions) {
		this.id = id;
		this.count = count;
		this.instructions = instructions;
	}
	#endregion

	public byte[] ToBytes() {
		var bytes = new byte[this.StreamLength()];
		this.WriteStream(bytes, 0);
		return bytes;
	}

	public int WriteStream(byte[] dst, int offset) {
		offset = Id.WriteTo(dst, offset);
		offset = BigEndianCodec.WriteUInt16(dst, offset, this.Count); //uint16
		// The 0xffff bound equals the ushort maximum, so Count alone limits the loop. With Count
		// 3, entries 0 to 2 are written and the rest are ignored.
		for (int i = 0; i < this.Count && i < 0xffff; ++i) {
			offset = this.Instructions[i].WriteStream(dst, offset);
		}

		return offset;
	}

	public static ShowTrack Parse(byte[] src) {
		return Parse(src, 0);
	}

	public static ShowTrack Parse(byte[] src, int offset) {
		var data = new ShowTrack();
		data.ReadStream(src, offset);
		return data;
	}

	public int ReadStream(byte[] src, int offset) {
		offset = Id.ReadFrom(src, offset);
		offset = BigEndianCodec.ReadUInt16(src, offset, out this.count); //uint16
		// Entries beyond the count just read keep whatever they held before.
		for (int i = 0; i < this.Count && i < 0xffff; ++i) {
			offset = this.Instructions[i].ReadStream(src, offset);
		}

		return offset;
	}

	public int StreamLength() {
		int size = 0;
		size += Id.GetSize();
		size += 2; //uint16
		for (int i = 0; i < this.Count && i < 0xffff; ++i) {
			size += this.Instructions[i].StreamLength();
		}

		return size;
	}

	public override string ToString() {
		string output = StringLookup.GetString(23614);
		output += StringLookup.GetString(23481);
		output += Id.ToString();
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95400);
		output = output + StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325));
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95391);
		string separator = StringLookup.GetString(23497);
		for (int i = 0; i < this.Count; ++i) {
			output += separator;
			output += Instructions[i].ToString();
			separator = StringLookup.GetString(23589);
		}
		output += StringLookup.GetString(23479);
		output += StringLookup.GetString(24020);
		return output;
	}
}
