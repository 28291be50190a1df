/*
 * Serializes a scene step as three consecutive parts: a channel-settings header, a channel map and
 * a level map, each of which writes, reads and sizes itself. WriteSection, ReadSection and
 * SectionLength visit the parts in the same order, and the byte layout depends on that order.
 */
using System.Text;

public class DmxSceneStepPayload : ISectionSerializer
{
	private DmxChannelSettings header;
	private ChannelMap2 channels;
	private ChannelMap2 levels;

	#region Properties
	public DmxChannelSettings Header
	{
		get { return header; }
		set { this.header = value; }
	}

	public ChannelMap2 Channels
	{
		get { return channels; }
		set { this.channels = value; }
	}

	public ChannelMap2 Levels
	{
		get { return levels; }
		set { this.levels = value; }
	}
	#endregion

	#region Constructors and Factories
	/// <summary>
	/// Allocates all three parts so that Parse, which starts from this constructor, can read into
	/// them in place.
	/// </summary>
	public DmxSceneStepPayload() {
		header = new DmxChannelSettings();
		channels = new ChannelMap2();
		levels = new ChannelMap2();
	}

	/// <summary>
	/// Stores the given parts as they are. None may be null, because every serialization method
	/// calls into each of them.
	/// </summary>
	public DmxSceneStepPayload(DmxChannelSettings header, ChannelMap2 channels, ChannelMap2 levels) {
		this.header = header;
		this.channels = channels;
		this.levels = levels;
	}
	#endregion

	public byte[] ToBytes() {
		var bytes = new byte[this.SectionLength()];
		this.WriteSection(bytes, 0);
		return bytes;
	}

	public int WriteSection(byte[] dst, int offset) {
		offset = Header.WriteTo(dst, offset);
		offset = Channels.WriteTo(dst, offset);
		offset = Levels.WriteTo(dst, offset);

		return offset;
	}

	public static DmxSceneStepPayload Parse(byte[] src) {
		return Parse(src, 0);
	}

	public static DmxSceneStepPayload Parse(byte[] src, int offset) {
		var data = new DmxSceneStepPayload();
		data.ReadSection(src, offset);
		return data;
	}

	public int ReadSection(byte[] src, int offset) {
		offset = Header.ReadFrom(src, offset);
		offset = Channels.ReadFrom(src, offset);
		offset = Levels.ReadFrom(src, offset);

		return offset;
	}

	/// <summary>
	/// The total is the sum of the three parts' own sizes, so it varies with their contents.
	/// </summary>
	public int SectionLength() {
		int size = 0;
		size += Header.GetSize();
		size += Channels.GetSize();
		size += Levels.GetSize();

		return size;
	}

	public override string ToString() {
		string output = StringLookup.GetString(23614);
		output += StringLookup.GetString(21965);
		output += Header.ToString();
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95297);
		output += Channels.ToString();
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95285);
		output += Levels.ToString();
		output += StringLookup.GetString(24020);
		return output;
	}
}
