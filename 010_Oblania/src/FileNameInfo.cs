/*
 * Wraps a BoundedByteString and hands its encoding, decoding and size to that object's Write, Read
 * and GetSize. This class adds no bytes of its own, so its wire form is exactly the string's.
 */
using System.Linq;
using System.Text;

public class FileNameInfo : IGroupCodec
{
	BoundedByteString filename; public BoundedByteString FileName { get { return filename; } set { filename = value; } }
	/// <summary>
	/// Allocates an empty string so that Deserialize, and with it FromBytesAt, has an object to
	/// read into in place.
	/// </summary>
	public FileNameInfo()
	{
		filename = new BoundedByteString();
	}
	/// <summary>
	/// Keeps the caller's reference rather than a copy, so a later Deserialize changes that same
	/// object, and a null here makes Serialize, SerialLength and ToString throw.
	/// </summary>
	public FileNameInfo(BoundedByteString filename_iovar)
	{
		this.filename = filename_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	public int Serialize(byte[] buf, int offset)
	{
		offset = FileName.Write(buf, offset);
		return offset;
	}
	public static FileNameInfo FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static FileNameInfo FromBytesAt(byte[] buf, int offset)
	{
		FileNameInfo myFileNameInfo = new FileNameInfo();
		myFileNameInfo.Deserialize(buf, offset);
		return myFileNameInfo;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = FileName.Read(buf, offset);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += FileName.GetSize();
		return total;
	}
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("filename: ");
		buf.Append(""+FileName.ToString());
		buf.Append("}\n");
		return buf.ToString();
	}
}
