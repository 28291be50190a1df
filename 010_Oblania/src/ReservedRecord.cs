/*
 * Takes part in the IMatrixSerializer pattern with an empty encoding. Writing and reading return
 * the offset unchanged and MatrixLength is zero, so ToBytes gives an empty array and embedding
 * this record in a larger layout shifts no later field.
 */
using System.Text;

public class ReservedRecord : IMatrixSerializer
{
	private int reservedOffset;
	public int Offset
	{
		get { 
			return reservedOffset; 
		} 
		set { 
			reservedOffset = value; 
		} 
	}
	public ReservedRecord ()
	{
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
		return offset;
	}
	public static  ReservedRecord FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  ReservedRecord FromBytes (byte[] data, int offset)
	{
		 ReservedRecord result = new  ReservedRecord();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		return length;
	}
	public override string 
	 ToString ()
	{
		// The text holds only the opening and closing StringLookup entries that the other records
		// here also use.
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (24020);
		return text;
	}
}
