/*
 * Pairs an InterfacePayload address with a device type and serializes them in that order, address
 * first. Unlike the other records here, it does not implement IMatrixSerializer. Its methods are
 * named Serialize, ReadFrom and SerializedLength, and InterfaceBlock calls them for each endpoint.
 */
using System.Text;

public class DeviceDescriptor3 {
	private InterfacePayload address;
	private EnumCodec.DeviceType category;

	public InterfacePayload Address {
		get {
			return address;
		}
		set {
			address = value;
		}
	}
	public EnumCodec.DeviceType Category {
		get {
			return category;
		}
		set {
			category = value;
		}
	}
	
	/// <summary>
	/// The address is created up front because ReadFrom and SerializedLength call methods on it.
	/// </summary>
	public DeviceDescriptor3() {
		address = new InterfacePayload();
	}
	public DeviceDescriptor3(InterfacePayload address, EnumCodec.DeviceType category) {
		this.address = address;
		this.category = category;
	}
	public byte[] ToBytes() {
		byte[] a = new byte[SerializedLength()];
		Serialize(a, 0);
		return a;
	}
	public int Serialize(byte[] buffer, int offset) {
		offset = Address.WriteTo(buffer, offset);
		offset = EnumCodec.WriteDeviceType(buffer, offset, Category);
		return offset;
	}
	public static DeviceDescriptor3 Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static DeviceDescriptor3 Deserialize(byte[] buffer, int offset) {
		DeviceDescriptor3 a = new DeviceDescriptor3();
		a.ReadFrom(buffer, offset);
		return a;
	}
	public int ReadFrom(byte[] buffer, int offset) {
		offset = Address.ReadFrom(buffer, offset);
		offset = EnumCodec.ReadDeviceType(buffer, offset, out category);
		return offset;
	}
	/// <summary>
	/// EnumCodec gives the category's size for the current value, so the total depends on Category
	/// as well as on the address.
	/// </summary>
	public int SerializedLength() {
		int a = 0;
		a += Address.GetSerializedLength();
		a += EnumCodec.GetDeviceTypeSize(Category);
		return a;
	}
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(23481);
		a += Address.ToString();
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(94766);
		a += Category.ToString();
		a += StringLookup.GetString(24020);
		return a;
	}
}
