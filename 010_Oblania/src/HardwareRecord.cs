/// <summary>
/// Holds one hardware description and converts it to and from a flat byte layout: the hardware
/// type, a one-byte device count, that many device entries, a PacketHeader2, a 4-byte serial and a
/// 2-byte crc, in that order. WriteTo, ReadFrom and GetSerializedSize walk the fields in the same
/// sequence and cap the device loop at 50 the same way, so they agree on where each field starts.
/// ToByteArray sizes its buffer with GetSerializedSize before WriteTo fills it.
/// </summary>
public class HardwareRecord {

	/// <summary>
	/// Equals the literal 50 used as the array size in the default constructor and as the cap in
	/// every device loop.
	/// </summary>
	public const uint MaxDevices = 50;

	private EnumCodec.HardwareType hardwareType;
	private byte deviceCount;
	private Oblania.Types.DeviceEntry[] devices;
	private PacketHeader2 header;
	private uint serial;
	private ushort crc;

	public EnumCodec.HardwareType HardwareType {
		get {
			return hardwareType;
		}
		set {
			hardwareType = value;
		}
	}

	public byte DeviceCount {
		get {
			return deviceCount;
		}
		set {
			deviceCount = value;
		}
	}

	public Oblania.Types.DeviceEntry[] Devices {
		get {
			return devices;
		}
		set {
			devices = value;
		}
	}

	public PacketHeader2 Header {
		get {
			return header;
		}
		set {
			header = value;
		}
	}

	public uint Serial {
		get {
			return serial;
		}
		set {
			serial = value;
		}
	}

	public ushort Crc {
		get {
			return crc;
		}
		set {
			crc = value;
		}
	}

	public HardwareRecord() {
		// Filling all 50 slots lets ReadFrom parse into Devices[i] in place instead of meeting
		// null entries.
		devices = new Oblania.Types.DeviceEntry[50];
		header = new PacketHeader2();
		for (int i = 0; i < Devices.Length; i++) {
			Devices[i] = new Oblania.Types.DeviceEntry();
		}
	}

	/// <summary>
	/// The array and header are kept by reference; the other methods need a non-null header and at
	/// least min(DeviceCount, 50) non-null entries in devices.
	/// </summary>
	public HardwareRecord(EnumCodec.HardwareType hardwareType, byte deviceCount, Oblania.Types.DeviceEntry[] devices, PacketHeader2 header, uint serial, ushort crc) {
		this.hardwareType = hardwareType;
		this.deviceCount = deviceCount;
		this.devices = devices;
		this.header = header;
		this.serial = serial;
		this.crc = crc;
	}

	/// <summary>
	/// Serialize to a byte[].
	/// </summary>
	public byte[] ToByteArray() {
		byte[] buffer = new byte[GetSerializedSize()];
		WriteTo(buffer, 0);
		return buffer;
	}

	/// <summary>
	/// Serialize to buffer.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset) {
		offset = EnumCodec.WriteHardwareType(buffer, offset, HardwareType);
		offset = BigEndianCodec.WriteByte(buffer, offset, DeviceCount);
		// Only the first DeviceCount entries are written, capped at 50; DeviceCount 3 writes
		// Devices[0..2] and none of the other slots.
		for (int i = 0; i < DeviceCount && i < 50; i++) {
			offset = Devices[i].WriteTo(buffer, offset);
		}
		offset = Header.WriteTo(buffer, offset);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, Serial);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Crc);
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static HardwareRecord FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static HardwareRecord FromByteArray(byte[] buffer, int offset) {
		HardwareRecord result = new HardwareRecord();
		// The end offset from ReadFrom is dropped; call ReadFrom on an instance to learn where the
		// record ends.
		result.ReadFrom(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		// Each read starts at the offset the previous one returned, so the order must match
		// WriteTo exactly.
		offset = EnumCodec.ReadHardwareType(buffer, offset, out hardwareType);
		offset = BigEndianCodec.ReadByte(buffer, offset, out deviceCount);
		for (int i = 0; i < DeviceCount && i < 50; i++) {
			offset = Devices[i].ReadFrom(buffer, offset);
		}
		offset = Header.ReadFrom(buffer, offset);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out serial);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out crc);
		return offset;
	}

	public int GetSerializedSize() {
		int size = 0;
		// The type's encoded size comes from EnumCodec. With no devices the total is that size
		// plus 1 + 17 (header) + 4 + 2, i.e. type size + 24.
		size += EnumCodec.GetHardwareTypeSize(HardwareType);
		size += 1;
		for (int i = 0; i < DeviceCount && i < 50; i++) {
			size += Devices[i].GetSerializedSize();
		}
		size += Header.GetSerializedSize();
		size += 4;
		size += 2;
		return size;
	}

	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(96195);
		text += HardwareType;
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(96178);
		text += StringLookup.GetString(23326) + DeviceCount.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(96173);
		string separator = StringLookup.GetString(23497);
		int i;
		// Lists the same devices WriteTo emits: the first DeviceCount, capped at 50.
		for (i = 0; i < DeviceCount && i < 50; i++) {
			text += separator;
			text += Devices[i].ToString();
			separator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(23471);
		text += Header.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(16388);
		text += StringLookup.GetString(23326) + Serial.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(96152);
		text += StringLookup.GetString(23326) + Crc.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(24020);
		return text;
	}

} // HardwareRecord
