/*
 * Holds two length-prefixed byte runs, a prefix of up to 255 bytes and data of up to 4096, and
 * serializes them through WriteTable, ReadTable and TableLength for ITableSerializer. The layout
 * is one length byte, the prefix bytes, a 16-bit data length, then the data bytes. All three
 * methods clamp the counts the same way, so the size TableLength reports matches what WriteTable
 * emits and ReadTable consumes.
 */
using System;

public class VariableBlob : ITableSerializer {

	public const uint MaxPrefixLength = 255;

	/// <summary>
	/// TableLength applies these caps; the loops use the same values as literals.
	/// </summary>
	public const uint MaxDataLength = 4096;

	private byte prefixLength;
	private byte[] prefix;
	private ushort dataLength;
	private byte[] data;

	public byte PrefixLength {
		get {
			return prefixLength;
		}
		set {
			prefixLength = value;
		}
	}

	public byte[] Prefix {
		get {
			return prefix;
		}
		set {
			prefix = value;
		}
	}

	public ushort DataLength {
		get {
			return dataLength;
		}
		set {
			dataLength = value;
		}
	}

	public byte[] Data {
		get {
			return data;
		}
		set {
			data = value;
		}
	}

	/// <summary>
	/// Both buffers are allocated at full capacity so ReadTable can fill them in place for any
	/// declared length up to the caps.
	/// </summary>
	public VariableBlob() {
		prefix = new byte[255];
		data = new byte[4096];
	}

	/// <summary>
	/// Arrays are kept by reference and need at least min(PrefixLength, 255) and min(DataLength,
	/// 4096) elements.
	/// </summary>
	public VariableBlob(byte prefixLength, byte[] prefix, ushort dataLength, byte[] data) {
		this.prefixLength = prefixLength;
		this.prefix = prefix;
		this.dataLength = dataLength;
		this.data = data;
	}

	/// <summary>
	/// Serialize to a byte[].
	/// </summary>
	public byte[] ToByteArray() {
		byte[] buffer = new byte[TableLength()];
		WriteTable(buffer, 0);
		return buffer;
	}

	/// <summary>
	/// Serialize to buffer.
	/// </summary>
	public int WriteTable(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteByte(buffer, offset, PrefixLength);
		// PrefixLength is a byte and so at most 255; the i < 255 guard never ends the loop before
		// PrefixLength does.
		for (int i = 0; i < PrefixLength && i < 255; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Prefix[i]);
		}
		offset = BigEndianCodec.WriteUInt16(buffer, offset, DataLength);
		// At most 4096 data bytes are written, the same cap TableLength applies.
		for (int j = 0; j < DataLength && j < 4096; j++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, Data[j]);
		}
		return offset;
	}

	/// <summary>
	/// Parse new instance from a byte[] starting at the beginning of the buffer.
	/// </summary>
	public static VariableBlob FromByteArray(byte[] buffer) {
		return FromByteArray(buffer, 0);
	}

	public static VariableBlob FromByteArray(byte[] buffer, int offset) {
		VariableBlob result = new VariableBlob();
		result.ReadTable(buffer, offset);
		return result;
	}

	/// <summary>
	/// Parse from a buffer.  Returns the next buffer position after parsing.
	/// </summary>
	public int ReadTable(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadByte(buffer, offset, out prefixLength);
		for (int i = 0; i < PrefixLength && i < 255; i++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out prefix[i]);
		}
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out dataLength);
		// When the stored length exceeds 4096, only 4096 bytes are consumed and DataLength keeps
		// the stored value.
		for (int j = 0; j < DataLength && j < 4096; j++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out data[j]);
		}
		return offset;
	}

	public int TableLength() {
		int size = 0;
		size += 1;
		// Example: PrefixLength 3 and DataLength 5000 give 1 + 3 + 2 + 4096 = 4102 bytes.
		size += (int)System.Math.Min((uint)PrefixLength, MaxPrefixLength);
		size += 2;
		size += (int)System.Math.Min((uint)DataLength, MaxDataLength);
		return size;
	}

	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(96138);
		text += StringLookup.GetString(23326) + PrefixLength.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94330);
		string prefixSeparator = StringLookup.GetString(23497);
		int i;
		// No 255 cap here, since a byte count cannot exceed it anyway.
		for (i = 0; i < PrefixLength; i++) {
			text += prefixSeparator;
			text += StringLookup.GetString(23326) + Prefix[i].ToString(StringLookup.GetString(23495));
			prefixSeparator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94304);
		text += StringLookup.GetString(23326) + DataLength.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94302);
		string dataSeparator = StringLookup.GetString(23497);
		int j;
		for (j = 0; j < DataLength && j < 4096; j++) {
			text += dataSeparator;
			text += StringLookup.GetString(23326) + Data[j].ToString(StringLookup.GetString(23495));
			dataSeparator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(24020);
		return text;
	}

} // VariableBlob
