/*
 * Serializes a device family value followed by a nested DeviceRecord2, and reads them back in the
 * same order. ToBytes sizes its array from MatrixLength and then calls WriteMatrix, so those two
 * methods must stay in step. Each read and write method returns the offset just past what it
 * handled, so fields can be chained.
 */
using System.Text;

public class DeviceDescriptor2 : IMatrixSerializer
{
	private EnumCodec.DeviceFamilyType deviceFamily;
	private DeviceRecord2 details;
	public EnumCodec.DeviceFamilyType DeviceFamily
	{
		get { 
			return deviceFamily; 
		} 
		set { 
			deviceFamily = value; 
		} 
	}
	public DeviceRecord2 Details
	{
		get { 
			return details; 
		} 
		set { 
			details = value; 
		} 
	}
	/// <summary>
	/// Details is created here because ReadMatrix fills the existing record in place, and FromBytes
	/// depends on that when it builds a fresh instance.
	/// </summary>
	public DeviceDescriptor2 ()
	{
		details = new  DeviceRecord2();
	}
	public DeviceDescriptor2 (EnumCodec.DeviceFamilyType family, DeviceRecord2 record)
	{
		deviceFamily = family;
		details = record;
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
		offset = EnumCodec.WriteDeviceFamilyType (buffer, offset, DeviceFamily);
		offset = Details.WriteMatrix (buffer, offset);
		return offset;
	}
	public static  DeviceDescriptor2 FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  DeviceDescriptor2 FromBytes (byte[] data, int offset)
	{
		 DeviceDescriptor2 result = new  DeviceDescriptor2();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		offset = EnumCodec.ReadDeviceFamilyType (buffer, offset, out deviceFamily);
		offset = Details.ReadMatrix (buffer, offset);
		return offset;
	}
	/// <summary>
	/// The family's encoded size comes from EnumCodec for the current DeviceFamily value, so the
	/// total follows whatever family is set at the time of the call.
	/// </summary>
	public  int
	 MatrixLength ()
	{
		int length = 0;
		length += EnumCodec.GetDeviceFamilyTypeSize (DeviceFamily);
		length += Details.MatrixLength ();
		return length;
	}
	public override string 
	 ToString ()
	{
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (92981);
		text += DeviceFamily.ToString ();
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (92960);
		text += Details.ToString ();
		text += StringLookup.GetString (24020);
		return text;
	}
}
