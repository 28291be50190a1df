namespace Oblania.Types;

/// <summary>
/// Pairs a device type, encoded by EnumCodec, with a one-byte slot number.
/// </summary>
public class DeviceEntry {

	private EnumCodec.DeviceType deviceKind;
	private byte slot;

	public EnumCodec.DeviceType DeviceKind {
		get {
			return deviceKind;
		}
		set {
			deviceKind = value;
		}
	}

	public byte Slot {
		get {
			return slot;
		}
		set {
			slot = value;
		}
	}

	public DeviceEntry() {
	}

	public DeviceEntry(EnumCodec.DeviceType deviceKind, byte slot) {
		this.deviceKind = deviceKind;
		this.slot = slot;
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
		// The byte count of the device type comes from EnumCodec, so this record's length is not
		// fixed at this level.
		offset = EnumCodec.WriteDeviceType(buffer, offset, DeviceKind);
		offset = BigEndianCodec.WriteByte(buffer, offset, Slot);
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static DeviceEntry FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static DeviceEntry FromByteArray(byte[] buffer, int offset) {
		DeviceEntry result = new DeviceEntry();
		result.ReadFrom(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		// The type has to be decoded first, since its encoded width decides where the slot byte
		// sits.
		offset = EnumCodec.ReadDeviceType(buffer, offset, out deviceKind);
		offset = BigEndianCodec.ReadByte(buffer, offset, out slot);
		return offset;
	}

	/// <summary>
	/// The size depends on the current DeviceKind, so compute it after setting the type, not
	/// before.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += EnumCodec.GetDeviceTypeSize(DeviceKind);
		size += 1;
		return size;
	}

	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(20825);
		// The enum is appended with its default string form, not through the lookup format.
		text += DeviceKind;
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(31126);
		text += StringLookup.GetString(23326) + Slot.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(24020);
		return text;
	}

} // DeviceEntry
