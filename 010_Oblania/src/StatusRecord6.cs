/*
 * Wraps an OblaniaStatus object and forwards writing, reading and sizing to its serialize,
 * deserialize and serialLength methods, adding no bytes of its own.
 */
using System.Text;

public class StatusRecord6 : IMatrixSerializer
{
	private Oblania.Generated.OblaniaStatus status;
	public Oblania.Generated.OblaniaStatus Status
	{
		get { 
			return status; 
		} 
		set { 
			status = value; 
		} 
	}
	/// <summary>
	/// The status object is created here so that FromBytes can call ReadMatrix, which has
	/// deserialize fill this existing object rather than produce a new one.
	/// </summary>
	public StatusRecord6 ()
	{
		status = new  Oblania.Generated.OblaniaStatus();
	}
	public StatusRecord6 (Oblania.Generated.OblaniaStatus recordStatus)
	{
		status = recordStatus;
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
		offset = Status.serialize (buffer, offset);
		return offset;
	}
	public static  StatusRecord6 FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  StatusRecord6 FromBytes (byte[] data, int offset)
	{
		 StatusRecord6 result = new  StatusRecord6();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		offset = Status.deserialize (buffer, offset);
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		// The length is whatever serialLength reports, so ToBytes depends on that number matching
		// what serialize writes.
		length += Status.serialLength ();
		return length;
	}
	public override string 
	 ToString ()
	{
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (22354);
		text += Status.ToString ();
		text += StringLookup.GetString (24020);
		return text;
	}
}
