/*
 * Packs 32 unsigned 16-bit values, a 32-bit timestamp and a flag byte into a fixed 69-byte record
 * and reads it back. WriteTo and ReadFrom handle the fields in the same order, each call starting
 * at the offset returned by the previous one, and GetSerializedSize returns the fixed total.
 * ToByteArray allocates exactly that size before writing.
 */
using System;

public class WideSample {

	/// <summary>
	/// The same 32 appears as a literal in the default constructor and in every loop.
	/// </summary>
	public const uint ValueCount = 32;

	private ushort[] values;
	private uint timestamp;
	private byte flags;

	public ushort[] Values {
		get {
			return values;
		}
		set {
			values = value;
		}
	}

	public uint Timestamp {
		get {
			return timestamp;
		}
		set {
			timestamp = value;
		}
	}

	public byte Flags {
		get {
			return flags;
		}
		set {
			flags = value;
		}
	}

	/// <summary>
	/// The other constructor's array must hold at least 32 values, since every loop indexes 0 to
	/// 31.
	/// </summary>
	public WideSample() {
		values = new ushort[32];
	}

	public WideSample(ushort[] values, uint timestamp, byte flags) {
		this.values = values;
		this.timestamp = timestamp;
		this.flags = flags;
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
		for (int i = 0; i < 32; i++) {
			offset = BigEndianCodec.WriteUInt16(buffer, offset, Values[i]);
		}
		offset = BigEndianCodec.WriteUInt32(buffer, offset, Timestamp);
		offset = BigEndianCodec.WriteByte(buffer, offset, Flags);
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static WideSample FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static WideSample FromByteArray(byte[] buffer, int offset) {
		WideSample result = new WideSample();
		result.ReadFrom(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		for (int i = 0; i < 32; i++) {
			// Values are parsed into the existing array, so anything holding a reference to it
			// sees the new values.
			offset = BigEndianCodec.ReadUInt16(buffer, offset, out values[i]);
		}
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out timestamp);
		offset = BigEndianCodec.ReadByte(buffer, offset, out flags);
		return offset;
	}

	public int GetSerializedSize() {
		int size = 0;
		// 32 values × 2 bytes = 64, then 4 for Timestamp and 1 for Flags: 69 bytes in total.
		size += 64;
		size += 4;
		size += 1;
		return size;
	}

	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(96244);
		string separator = StringLookup.GetString(23497);
		for (int i = 0; i < 32; i++) {
			text += separator;
			text += StringLookup.GetString(23326) + Values[i].ToString(StringLookup.GetString(23325));
			separator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(96253);
		text += StringLookup.GetString(23326) + Timestamp.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(96234);
		text += StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(24020);
		return text;
	}

} // WideSample
