/*
 * Extends the hardware-type and device-number pair with a FirmwareVersion2 block. The two bytes go
 * out first through PrimitiveCodec, then the version object writes itself with Write, and
 * Deserialize reads back in the same order with Read. SerialLength is 2 plus the version's
 * GetSize. The FromBytes helpers depend on the default constructor creating a version object to
 * read into.
 */
using System.Linq;
using System.Text;

public class VersionedDeviceInfo : IGroupCodec
{
	byte target_hw_type; public byte TargetHwType { get { return target_hw_type; } set { target_hw_type = value; } }
	byte device_number; public byte DeviceNumber { get { return device_number; } set { device_number = value; } }
	FirmwareVersion2 version_info; public FirmwareVersion2 VersionInfo { get { return version_info; } set { version_info = value; } }
	/// <summary>
	/// Creates the nested version so Deserialize can fill it in place, since VersionInfo.Read would
	/// otherwise be called on null and throw.
	/// </summary>
	public VersionedDeviceInfo()
	{
		version_info = new FirmwareVersion2();
	}
	/// <summary>
	/// Keeps the given FirmwareVersion2 by reference, so reading into this object later changes
	/// that instance, and a null makes Serialize, SerialLength and ToString throw.
	/// </summary>
	public VersionedDeviceInfo(byte target_hw_type_iovar, byte device_number_iovar, FirmwareVersion2 version_info_iovar)
	{
		this.target_hw_type = target_hw_type_iovar;
		this.device_number = device_number_iovar;
		this.version_info = version_info_iovar;
	}
	public byte[] ToBytes()
	{
		byte[] buf = new byte[SerialLength()];
		Serialize(buf, 0);
		return buf;
	}
	/// <summary>
	/// The version block follows directly after the two id bytes, and its length is whatever
	/// VersionInfo writes.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteByte(buf, offset, TargetHwType);
		offset = PrimitiveCodec.WriteByte(buf, offset, DeviceNumber);
		offset = VersionInfo.Write(buf, offset);
		return offset;
	}
	public static VersionedDeviceInfo FromBytes(byte[] buf) { return FromBytesAt(buf, 0); }
	public static VersionedDeviceInfo FromBytesAt(byte[] buf, int offset)
	{
		VersionedDeviceInfo myVersionedDeviceInfo = new VersionedDeviceInfo();
		myVersionedDeviceInfo.Deserialize(buf, offset);
		return myVersionedDeviceInfo;
	}
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.target_hw_type);
		offset = PrimitiveCodec.ReadByte(buf, offset, out this.device_number);
		offset = VersionInfo.Read(buf, offset);
		return offset;
	}
	/// <summary>
	/// This length is not fixed: a version whose GetSize is 4 makes the whole record 6 bytes.
	/// </summary>
	public int SerialLength()
	{
		int total = 0;
		total += 1; // target_hw_type
		total += 1; // device_number
		total += VersionInfo.GetSize();
		return total;
	}
	/// <summary>
	/// Embeds VersionInfo.ToString() unchanged between "version_info: " and the closing brace.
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
		buf.Append(", ");
		buf.Append("version_info: ");
		buf.Append(""+VersionInfo.ToString());
		buf.Append("}\n");
		return buf.ToString();
	}
}
