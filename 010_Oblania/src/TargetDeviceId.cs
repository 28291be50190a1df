/*
 * Pairs two bytes, a hardware type and a device number, and writes them as a two-byte record in
 * that fixed order. Serialize and Deserialize step the offset through both fields with
 * PrimitiveCodec's byte helpers, so the order of the two calls in each must stay the same for the
 * bytes to round-trip.
 */
using System.Linq;
using System.Text;

public class TargetDeviceId : IGroupCodec
{
	byte target_hw_type; public byte TargetHwType { get { return target_hw_type; } set { target_hw_type = value; } }
	byte device_number; public byte DeviceNumber { get { return device_number; } set { device_number = value; } }
	public TargetDeviceId() { }
	public TargetDeviceId(byte target_hw_type_iovar, byte device_number_iovar)
	{
		this.target_hw_type = target_hw_type_iovar;
		this.device_number = device_number_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	/// <summary>
	/// The hardware type goes first, then the device number: values 0x12 and 0x03 give the bytes
	/// 0x12, 0x03.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteByte(buf, offset, TargetHwType);
		offset = PrimitiveCodec.WriteByte(buf, offset, DeviceNumber);
		return offset;
	}
	public static TargetDeviceId FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static TargetDeviceId FromBytesAt(byte[] buf, int offset)
	{
		TargetDeviceId myTargetDeviceId = new TargetDeviceId();
		myTargetDeviceId.Deserialize(buf, offset);
		return myTargetDeviceId;
	}
	/// <summary>
	/// Reads in the same order that Serialize writes, and swapping these two lines would exchange
	/// the fields on every round trip.
	/// </summary>
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.target_hw_type);
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.device_number);
		return offset;
	}
	public int SerialLength()
	{
		int total = 0;
		total += 1; // target_hw_type
		total += 1; // device_number
		return total;
	}
	/// <summary>
	/// For the same values, prints "{target_hw_type: 0x12, device_number: 0x03}" and a newline.
	/// </summary>
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder();
		buf.Append("{");
		buf.Append("target_hw_type: ");
		buf.Append("0x"+TargetHwType.ToString("x2"));
		buf.Append(", ");
		buf.Append("device_number: ");
		buf.Append("0x"+DeviceNumber.ToString("x2"));
		buf.Append("}\n");
		return buf.ToString();
	}
}
