/*
 * Wraps a single DeviceEntry2 and forwards writing, reading and sizing to its WriteTo, ReadFrom
 * and GetSize methods, so this record's bytes are exactly those of the body.
 */
using System.Text;

public class WrapperRecord : IMatrixSerializer
{
	private DeviceEntry2 body;
	public DeviceEntry2 Body
	{
		get { 
			return body; 
		} 
		set { 
			body = value; 
		} 
	}
	/// <summary>
	/// The body is created here so that FromBytes, which calls ReadMatrix on a new instance, has an
	/// object for ReadFrom to fill.
	/// </summary>
	public WrapperRecord ()
	{
		body = new  DeviceEntry2();
	}
	public WrapperRecord (DeviceEntry2 recordBody)
	{
		body = recordBody;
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
		offset = Body.WriteTo (buffer, offset);
		return offset;
	}
	public static  WrapperRecord FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  WrapperRecord FromBytes (byte[] data, int offset)
	{
		 WrapperRecord result = new  WrapperRecord();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		offset = Body.ReadFrom (buffer, offset);
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		length += Body.GetSize ();
		return length;
	}
	public override string 
	 ToString ()
	{
		// The text is the body's own text placed between StringLookup entries.
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (23471);
		text += Body.ToString ();
		text += StringLookup.GetString (24020);
		return text;
	}
}
