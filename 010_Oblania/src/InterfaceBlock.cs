/*
 * Serializes an interface type, two 16-bit words, an endpoint count and up to five
 * DeviceDescriptor3 endpoints. In writing, reading, sizing and ToString, the endpoint loop runs to
 * the smaller of EndpointCount and MaxEndpoints, so at most five endpoints are processed. The size
 * is not fixed: EnumCodec gives the interface type's width and each endpoint reports its own
 * length, so MatrixLength walks the same endpoints that WriteMatrix writes. Deserialize depends on
 * the default constructor filling all five endpoint slots, because ReadMatrix reads into existing
 * descriptors instead of creating them.
 */
using System.Text;

public class InterfaceBlock : IMatrixSerializer {
	public const uint MaxEndpoints = 5u;
	private EnumCodec.InterfaceType interfaceType;
	private ushort controlWord;
	private ushort statusWord;
	private byte endpointCount;
	private DeviceDescriptor3[] endpoints;

	public EnumCodec.InterfaceType InterfaceType {
		get {
			return interfaceType;
		}
		set {
			interfaceType = value;
		}
	}
	public ushort ControlWord {
		get {
			return controlWord;
		}
		set {
			controlWord = value;
		}
	}
	public ushort StatusWord {
		get {
			return statusWord;
		}
		set {
			statusWord = value;
		}
	}
	public byte EndpointCount {
		get {
			return endpointCount;
		}
		set {
			endpointCount = value;
		}
	}
	public DeviceDescriptor3[] Endpoints {
		get {
			return endpoints;
		}
		set {
			endpoints = value;
		}
	}
	/// <summary>
	/// Each slot gets a fresh descriptor, so ReadMatrix, which calls ReadFrom on Endpoints[i],
	/// finds a descriptor in every slot for counts up to five.
	/// </summary>
	public InterfaceBlock() {
		endpoints = new DeviceDescriptor3[MaxEndpoints];
		for (int i = 0; i < Endpoints.Length; i++) {
			Endpoints[i] = new DeviceDescriptor3();
		}
	}
	public InterfaceBlock(EnumCodec.InterfaceType interfaceType, ushort controlWord, ushort statusWord, byte endpointCount, DeviceDescriptor3[] endpoints) {
		this.interfaceType = interfaceType;
		this.controlWord = controlWord;
		this.statusWord = statusWord;
		this.endpointCount = endpointCount;
		this.endpoints = endpoints;
	}
	public byte[] ToBytes() {
		byte[] bytes = new byte[MatrixLength()];
		WriteMatrix(bytes, 0);
		return bytes;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = EnumCodec.WriteInterfaceType(buffer, offset, InterfaceType);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, ControlWord);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, StatusWord);
		offset = BigEndianCodec.WriteByte(buffer, offset, EndpointCount);
		for (int i = 0; i < EndpointCount && i < MaxEndpoints; i++) {
			offset = Endpoints[i].Serialize(buffer, offset);
		}
		return offset;
	}
	public static InterfaceBlock Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static InterfaceBlock Deserialize(byte[] buffer, int offset) {
		InterfaceBlock block = new InterfaceBlock();
		block.ReadMatrix(buffer, offset);
		return block;
	}
	/// <summary>
	/// EndpointCount is read before the loop, so the count in the data decides how many descriptors
	/// are read: a count of 0 reads none, and a count of 9 reads five.
	/// </summary>
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = EnumCodec.ReadInterfaceType(buffer, offset, out interfaceType);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out controlWord);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out statusWord);
		offset = BigEndianCodec.ReadByte(buffer, offset, out endpointCount);
		for (int i = 0; i < EndpointCount && i < MaxEndpoints; i++) {
			offset = Endpoints[i].ReadFrom(buffer, offset);
		}
		return offset;
	}
	/// <summary>
	/// With EndpointCount 2, the total is the interface-type size, plus 5 for the two words and the
	/// count byte, plus both endpoints' SerializedLength.
	/// </summary>
	public int MatrixLength() {
		int a = 0;
		a += EnumCodec.GetInterfaceTypeSize(InterfaceType);
		a += 2;
		a += 2;
		a += 1;
		for (int i = 0; i < EndpointCount && i < MaxEndpoints; i++) {
			a += Endpoints[i].SerializedLength();
		}
		return a;
	}
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(32750);
		a += InterfaceType.ToString();
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(21944);
		a = a + StringLookup.GetString(23326) + ControlWord.ToString(StringLookup.GetString(23325));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91395);
		a = a + StringLookup.GetString(23326) + StatusWord.ToString(StringLookup.GetString(23325));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(20768);
		a = a + StringLookup.GetString(23326) + EndpointCount.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91634);
		string b = StringLookup.GetString(23497);
		for (int i = 0; i < EndpointCount && i < MaxEndpoints; i++) {
			a += b;
			a += Endpoints[i].ToString();
			b = StringLookup.GetString(23589);
		}
		a += StringLookup.GetString(23479);
		a += StringLookup.GetString(24020);
		return a;
	}
}
