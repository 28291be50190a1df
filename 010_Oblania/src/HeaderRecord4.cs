/*
 * Wraps a single Record3 and hands writing, reading and sizing to its WriteTo, ReadFrom and
 * GetSize methods, adding no bytes of its own.
 */
using System.Text;

public class HeaderRecord4 : IMatrixSerializer
{
	private Record3 header;
	public Record3 Header
	{
		get { 
			return header; 
		} 
		set { 
			header = value; 
		} 
	}
	/// <summary>
	/// Header is created here so that ReadMatrix and FromBytes can fill a fresh Record3 in place
	/// rather than needing one supplied.
	/// </summary>
	public HeaderRecord4 ()
	{
		header = new  Record3();
	}
	public HeaderRecord4 (Record3 recordHeader)
	{
		header = recordHeader;
	}
	public  byte[]
	 ToBytes ()
	{
		 byte[] bytes = new  byte[MatrixLength ()];
		WriteMatrix (bytes, 0);
		return bytes;
	}
	public  int
	 WriteMatrix (byte[] buffer, int offset)
	{
		offset = Header.WriteTo (buffer, offset);
		return offset;
	}
	public static  HeaderRecord4 FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  HeaderRecord4 FromBytes (byte[] data, int offset)
	{
		 HeaderRecord4 result = new  HeaderRecord4();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		offset = Header.ReadFrom (buffer, offset);
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		length += Header.GetSize ();
		return length;
	}
	public override string 
	 ToString ()
	{
		// The text is built from StringLookup entries around the header's own text.
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (92774);
		text += Header.ToString ();
		text += StringLookup.GetString (24020);
		return text;
	}
}
