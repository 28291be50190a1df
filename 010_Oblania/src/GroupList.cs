using System;

/// <summary>
/// Layout is a 16-bit count, then up to 64 16-bit group entries, then one reset byte.
/// </summary>
public class GroupList : IGroupCodec {

	public const uint MaxGroups = 64;

	private ushort count;

	private ushort[] groups;

	private byte reset;

	public ushort Count {
		get { return count; }
		set { count = value; }
	}

	public ushort[] Groups {
		get { return groups; }
		set { groups = value; }
	}

	public byte Reset {
		get { return reset; }
		set { reset = value; }
	}

	public GroupList() {
		// Preallocates the full 64 slots so Deserialize can fill up to that many entries.
		groups = new ushort[64];
	}

	public GroupList(ushort countValue, ushort[] groupValues, byte resetValue) {
		count = countValue;
		groups = groupValues;
		reset = resetValue;
	}

	// Pack this transmit struct into the buffer.
	public byte[] ToBytes() {
		byte[] buffer = new byte[SerialLength()];
		Serialize(buffer, 0);
		return buffer;
	}

	// Copy this transmit struct into the buffer.
	public int Serialize(byte[] buffer, int offset) {
		// Count is written exactly as stored, even when more than 64 entries are claimed.
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Count);
		// At most 64 entries are written, matching the clamp in SerialLength.
		for (int index = 0; index < Count && index < 64; index++) {
			offset = PrimitiveCodec.WriteUInt16(buffer, offset, Groups[index]);
		}
		offset = PrimitiveCodec.WriteByte(buffer, offset, Reset);
		return offset;
	}

	// Unpack the buffer into a new transmit struct.
	public static GroupList FromBytes(byte[] buffer) {
		return FromBytesAt(buffer, 0);
	}

	// Unpack the buffer into a new transmit struct.
	public static GroupList FromBytesAt(byte[] buffer, int offset) {
		GroupList result = new GroupList();
		result.Deserialize(buffer, offset);
		return result;
	}

	// Copy the buffer into this transmit struct.
	public int Deserialize(byte[] buffer, int offset) {
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out count);
		// Slots beyond the count read here keep their previous contents.
		for (int index = 0; index < Count && index < 64; index++) {
			offset = PrimitiveCodec.ReadUInt16(buffer, offset, out groups[index]);
		}
		offset = PrimitiveCodec.ReadByte(buffer, offset, out reset);
		return offset;
	}

	// Get the number of bytes used in the buffer by this struct.
	public int SerialLength() {
		int length = 0;
		length += 2;
		// Example: Count 3 gives 2+6+1 = 9 bytes; Count 100 is clamped to 64, giving 2+128+1 =
		// 131.
		length += (int)System.Math.Min((uint)Count, MaxGroups) * 2;
		length += 1;
		return length;
	}

	public override string ToString() {
		string text = "{";
		text += "count: ";
		text += "0x" + Count.ToString("x4");
		text += ", ";
		text += "groups: ";
		string separator = "[";
		int index;
		// Prints the same clamped range that is serialized.
		for (index = 0; index < Count && index < 64; index++) {
			text += separator;
			text += "0x" + Groups[index].ToString("x4");
			separator = ", ";
		}
		text += "]";
		text += ", ";
		text += "reset: ";
		text += "0x" + Reset.ToString("x2");
		text += "}\n";
		return text;
	}

}
