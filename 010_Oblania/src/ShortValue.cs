/*
 * Holds one unsigned 16-bit value that is written and read as exactly two bytes through
 * BigEndianCodec. MatrixLength is therefore always 2, and ToBytes always returns a two-byte array.
 */
using System.Text;

public class ShortValue : IMatrixSerializer
{
	private ushort value;
	public ushort Value
	{
		get { 
			return this.value; 
		} 
		set { 
			// The field has the same name as the setter's implicit value parameter, so this. is
			// needed to reach the field.
			this.value = value; 
		} 
	}
	public ShortValue ()
	{
	}
	public ShortValue (ushort initialValue)
	{
		value = initialValue;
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
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, Value);
		return offset;
	}
	public static  ShortValue FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  ShortValue FromBytes (byte[] data, int offset)
	{
		 ShortValue result = new  ShortValue();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		// Reads straight into the field through the out parameter, replacing whatever Value held
		// before.
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out value);
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		length += 2;
		return length;
	}
	public override string 
	 ToString ()
	{
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (21918);
		text = text + StringLookup.GetString (23326) + Value.ToString (StringLookup.GetString (23325));
		text += StringLookup.GetString (24020);
		return text;
	}
}
