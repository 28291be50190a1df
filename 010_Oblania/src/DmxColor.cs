/*
 * Holds one DMX address with a red, green and blue level and converts it to and from a fixed
 * 5-byte record: a 2-byte address followed by one byte each for red, green and blue. ToBytes sizes
 * a buffer with GetSize and fills it with Write, while Parse creates an empty instance and fills
 * it with Read. GetSize, Write and Read must therefore list the same fields in the same order.
 */
using System.Text;

public class DmxColor
{
	private ushort dmxAddress;
	private byte red;
	private byte green;
	private byte blue;

	#region Properties
	public ushort DmxAddress
	{
		get { return dmxAddress; }
		set { this.dmxAddress = value; }
	}

	public byte Red
	{
		get { return red; }
		set { this.red = value; }
	}

	public byte Green
	{
		get { return green; }
		set { this.green = value; }
	}

	public byte Blue
	{
		get { return blue; }
		set { this.blue = value; }
	}
	#endregion

	#region Constructors and Factories
	public DmxColor() { }

	public DmxColor(ushort dmxAddress, byte red, byte green, byte blue) {
		this.dmxAddress = dmxAddress;
		this.red = red;
		this.green = green;
		this.blue = blue;
	}
	#endregion

	/// <summary>
	/// Allocates exactly GetSize() bytes, which is always 5, so Write fills the whole buffer.
	/// </summary>
	public byte[] ToBytes() {
		var bytes = new byte[this.GetSize()];
		this.Write(bytes, 0);
		return bytes;
	}

	/// <summary>
	/// Writes the fields starting at offset and returns the offset just past them, so callers can
	/// chain records; for example, offset 10 returns 15. dst must have at least 5 bytes free from
	/// offset.
	/// </summary>
	public int Write(byte[] dst, int offset) {
		offset = BigEndianCodec.WriteUInt16(dst, offset, this.DmxAddress); //uint16
		offset = BigEndianCodec.WriteByte(dst, offset, this.Red); //uint8
		offset = BigEndianCodec.WriteByte(dst, offset, this.Green); //uint8
		offset = BigEndianCodec.WriteByte(dst, offset, this.Blue); //uint8

		return offset;
	}

	public static DmxColor Parse(byte[] src) {
		return Parse(src, 0);
	}

	public static DmxColor Parse(byte[] src, int offset) {
		var data = new DmxColor();
		data.Read(src, offset);
		return data;
	}

	/// <summary>
	/// Overwrites this instance's fields in place through out parameters and returns the offset
	/// after the 5 bytes it consumed.
	/// </summary>
	public int Read(byte[] src, int offset) {
		offset = BigEndianCodec.ReadUInt16(src, offset, out this.dmxAddress); //uint16
		offset = BigEndianCodec.ReadByte(src, offset, out this.red); //uint8
		offset = BigEndianCodec.ReadByte(src, offset, out this.green); //uint8
		offset = BigEndianCodec.ReadByte(src, offset, out this.blue); //uint8

		return offset;
	}

	public int GetSize() {
		int size = 0;
		size += 2; //uint16
		size += 1; //uint8
		size += 1; //uint8
		size += 1; //uint8

		return size;
	}

	/// <summary>
	/// Concatenates looked-up text fragments with each field, which is formatted by a looked-up
	/// format string.
	/// </summary>
	public override string ToString() {
		string output = StringLookup.GetString(23614);
		output += StringLookup.GetString(95500);
		output = output + StringLookup.GetString(23326) + DmxAddress.ToString(StringLookup.GetString(23325));
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95497);
		output = output + StringLookup.GetString(23326) + Red.ToString(StringLookup.GetString(23495));
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95738);
		output = output + StringLookup.GetString(23326) + Green.ToString(StringLookup.GetString(23495));
		output += StringLookup.GetString(23589);
		output += StringLookup.GetString(95724);
		output = output + StringLookup.GetString(23326) + Blue.ToString(StringLookup.GetString(23495));
		output += StringLookup.GetString(24020);
		return output;
	}
}
