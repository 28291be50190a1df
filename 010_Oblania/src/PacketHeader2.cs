/*
 * Represents a fixed-size header of three 16-bit fields followed by an 11-byte payload, and copies
 * it to and from a byte buffer through BigEndianCodec. WriteTo and ReadFrom visit TypeCode,
 * FlagBits, Checksum and then the payload in the same order, and GetSerializedSize reports the
 * matching fixed length. HardwareRecord embeds it and calls these methods at its own offset.
 */
using System;

public class PacketHeader2 {

	/// <summary>
	/// Same value as the literal 11 in the default constructor and in every payload loop.
	/// </summary>
	public const uint CodeLength = 11;

	private ushort typeCode;
	private ushort flagBits;
	private ushort checksum;
	private byte[] payload;

	public ushort TypeCode {
		get {
			return typeCode;
		}
		set {
			typeCode = value;
		}
	}

	public ushort FlagBits {
		get {
			return flagBits;
		}
		set {
			flagBits = value;
		}
	}

	public ushort Checksum {
		get {
			return checksum;
		}
		set {
			checksum = value;
		}
	}

	public byte[] Payload {
		get {
			return payload;
		}
		set {
			payload = value;
		}
	}

	/// <summary>
	/// Allocating the payload up front lets ReadFrom fill it element by element rather than
	/// replacing the array.
	/// </summary>
	public PacketHeader2() {
		payload = new byte[11];
	}

	/// <summary>
	/// The payload array is stored by reference and needs at least 11 elements for WriteTo,
	/// ReadFrom and ToString.
	/// </summary>
	public PacketHeader2(ushort typeCode, ushort flagBits, ushort checksum, byte[] payload) {
		this.typeCode = typeCode;
		this.flagBits = flagBits;
		this.checksum = checksum;
		this.payload = payload;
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
		offset = BigEndianCodec.WriteUInt16(buffer, offset, TypeCode);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, FlagBits);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, Checksum);
		for (int i = 0; i < 11; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Payload[i]);
		}
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static PacketHeader2 FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static PacketHeader2 FromByteArray(byte[] buffer, int offset) {
		PacketHeader2 result = new PacketHeader2();
		result.ReadFrom(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out typeCode);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out flagBits);
		// Checksum is copied like the other fields; nothing here computes it or compares it with
		// the payload.
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out checksum);
		for (int i = 0; i < 11; i++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out payload[i]);
		}
		return offset;
	}

	/// <summary>
	/// Constant regardless of field values: 2 + 2 + 2 + 11 = 17 bytes, which HardwareRecord adds
	/// into its own size.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += 2;
		size += 2;
		size += 2;
		size += 11;
		return size;
	}

	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(23318);
		text += StringLookup.GetString(23326) + TypeCode.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(23320);
		text += StringLookup.GetString(23326) + FlagBits.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(23296);
		text += StringLookup.GetString(23326) + Checksum.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(96219);
		string separator = StringLookup.GetString(23497);
		int i;
		for (i = 0; i < 11; i++) {
			text += separator;
			text += StringLookup.GetString(23326) + Payload[i].ToString(StringLookup.GetString(23495));
			separator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(24020);
		return text;
	}

} // PacketHeader2
