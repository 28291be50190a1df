/*
 * Holds a serial number as a fixed run of ten raw bytes and copies them to or from a byte array
 * one at a time through PrimitiveCodec. Serialize, Deserialize, SerialLength and ToString each
 * assume exactly ten bytes, whatever the array's actual length.
 */
using System.Linq;
using System.Text;

public class SerialNumberRecord : IGroupCodec
{
	/// <summary>
	/// The ten-byte length, as a uint constant.
	/// </summary>
	public const uint SerialLength3 = 10;
	byte[] serial_number; public byte[] SerialNumber { get { return serial_number; } set { serial_number = value; } }
	public SerialNumberRecord()
	{
		serial_number = new byte[10];
	}
	/// <summary>
	/// Keeps the caller's array itself. It must hold at least ten bytes or Serialize and ToString
	/// throw, and any bytes past the tenth are ignored.
	/// </summary>
	public SerialNumberRecord(byte[] serial_number_iovar)
	{
		this.serial_number = serial_number_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		for (int a0 = 0; a0 < 10; a0++)
			offset = PrimitiveCodec.WriteByte(buf, offset, SerialNumber[a0]);
		return offset;
	}
	public static SerialNumberRecord FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static SerialNumberRecord FromBytesAt(byte[] buf, int offset)
	{
		SerialNumberRecord mySerialNumberRecord = new SerialNumberRecord();
		mySerialNumberRecord.Deserialize(buf, offset);
		return mySerialNumberRecord;
	}
	/// <summary>
	/// Reads into the existing array in place, so an array passed to the constructor is
	/// overwritten, and it must already have ten slots.
	/// </summary>
	public int Deserialize(byte[] buf, int offset)
	{
		for (int a1 = 0; a1 < 10; a1++)
			offset = PrimitiveCodec.ReadByte(buf, offset, out this.serial_number[a1]);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += 10; // serial_number
		return total;
	}
	/// <summary>
	/// Lists all ten bytes in hex inside brackets. The delimiter is empty before the first item and
	/// ", " after it, so no separator leads or trails.
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("serial_number: ");
		buf.Append("[");
		string delim = "";
		for(int a2 = 0; a2 < 10; a2++)
		{
			buf.Append(delim);
			buf.Append("0x"+SerialNumber[a2].ToString("x2"));
			delim = ", ";
		}
		buf.Append("]");
		buf.Append("}\n");
		return buf.ToString();
	}
}
