/*
 * Serializes a track reference as a name followed by a 2-byte duration. StreamLength, WriteStream
 * and ReadStream follow that same order, so ToBytes allocates an exact buffer.
 */
using System.Text;

public class TrackReference : IStreamSerializer
{
	private Message4 name;
	private ushort duration;

	#region Properties
	public Message4 Name
	{
		get { return name; }
		set { this.name = value; }
	}

	public ushort Duration
	{
		get { return duration; }
		set { this.duration = value; }
	}
	#endregion

	#region Constructors and Factories
	/// <summary>
	/// Creates the name so that ReadStream, called through Parse, can fill it in place.
	/// </summary>
	public TrackReference() {
		name = new Message4();
	}

	public TrackReference(Message4 name, ushort duration) {
		this.name = name;
		this.duration = duration;
	}
	#endregion

	public byte[] ToBytes() {
		var bytes = new byte[this.StreamLength()];
		this.WriteStream(bytes, 0);
		return bytes;
	}

	public int WriteStream(byte[] dst, int offset) {
		offset = Name.WriteTo(dst, offset);
		offset = BigEndianCodec.WriteUInt16(dst, offset, this.Duration); //uint16

		return offset;
	}

	public static TrackReference Parse(byte[] src) {
		return Parse(src, 0);
	}

	public static TrackReference Parse(byte[] src, int offset) {
		var data = new TrackReference();
		data.ReadStream(src, offset);
		return data;
	}

	/// <summary>
	/// Fills the existing name object and then the duration, and returns the offset just past the
	/// duration.
	/// </summary>
	public int ReadStream(byte[] src, int offset) {
		offset = Name.ReadFrom(src, offset);
		offset = BigEndianCodec.ReadUInt16(src, offset, out this.duration); //uint16

		return offset;
	}

	/// <summary>
	/// For example, a name that takes 6 bytes gives a length of 6 + 2 = 8 bytes.
	/// </summary>
	public int StreamLength() {
		int size = 0;
		size += Name.GetSize();
		size += 2; //uint16

		return size;
	}

	/// <summary>
	/// Joins looked-up text fragments with the name's own text and with the duration, which is
	/// formatted by a looked-up format string.
	/// </summary>
	public override string ToString() {
		string output = StringLookup.GetString(23614);
		output += StringLookup.GetString(23481);
		output += Name.ToString();
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95400);
		output = output + StringLookup.GetString(23326) + Duration.ToString(StringLookup.GetString(23325));
		output += StringLookup.GetString(24020);
		return output;
	}
}
