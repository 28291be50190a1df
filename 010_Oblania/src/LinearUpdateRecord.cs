using System;
using System.Linq;
using System.Text;

/// <summary>
/// Wire form is the opcode followed by a four-byte big-endian signed index; the opcode's width
/// comes from EnumCodec, so the total is that size plus 4.
/// </summary>
public class LinearUpdateRecord : IMatrixSerializer {
	private EnumCodec.TUpdateLinearsWithStoredImageOpcode opcode;
	private int index;

	// g: used to access the private property
	public EnumCodec.TUpdateLinearsWithStoredImageOpcode Opcode {
		get { return this.opcode; }
		set { this.opcode = value; }
	}

	// g: used to access the private property
	public int Index {
		get { return this.index; }
		set { this.index = value; }
	}

	// Default empty constructor
	public LinearUpdateRecord() {
	}

	// Constructor that includes all fields
	public LinearUpdateRecord(EnumCodec.TUpdateLinearsWithStoredImageOpcode opcode, int index) {
		this.opcode = opcode;
		this.index = index;
	}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		// The buffer is sized from MatrixLength, so that method and WriteMatrix must list the same
		// fields, or the write runs short or overflows.
		byte[] buffer = new byte[MatrixLength()];
		WriteMatrix(buffer, 0);
		return buffer;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		// Field order here must match ReadMatrix exactly, as the bytes carry no tags or lengths.
		offset = EnumCodec.WriteUpdateLinearsOpcode(buffer, offset, this.Opcode);
		offset = BigEndianCodec.WriteInt32(buffer, offset, this.Index);
		return offset;
	}
	/// <summary>
	/// Reads from offset 0 and discards the end offset, so trailing bytes in data are ignored.
	/// </summary>
	public static LinearUpdateRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	public static LinearUpdateRecord FromBytesAt(byte[] data, int offset) {
		LinearUpdateRecord result = new LinearUpdateRecord();
		result.ReadMatrix(data, offset);
		return result;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = EnumCodec.ReadUpdateLinearsOpcode(buffer, offset, out this.opcode);
		offset = BigEndianCodec.ReadInt32(buffer, offset, out this.index);
		return offset;
	}
	public int MatrixLength() {
		int size = 0;
		size += EnumCodec.SizeOfUpdateLinearsOpcode(this.Opcode);
		// Index is always encoded as four bytes, whatever its value.
		size += 4;
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(23612);
		text += this.Opcode.ToString();   // enum
		text += StringLookup.GetString(23589);
	  text += StringLookup.GetString(91587);
		text += this.Index.ToString();   // int
		text += StringLookup.GetString(24020);
		return text;
	}
}
