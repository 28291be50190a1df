/*
 * Carries a single byte that is written, read and sized as exactly one byte, the same layout as
 * ModeByte.
 */
using System.Text;

public class StatusByte : IMatrixSerializer {
	private byte value;

	public byte Value {
		get {
			return this.value;
		}
		set {
			this.value = value;
		}
	}
	/// <summary>
	/// Value stays 0 until ReadMatrix or the setter fills it.
	/// </summary>
	public StatusByte() {
	}
	public StatusByte(byte value) {
		this.value = value;
	}
	public byte[] ToBytes() {
		byte[] a = new byte[MatrixLength()];
		WriteMatrix(a, 0);
		return a;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteByte(buffer, offset, Value);
		return offset;
	}
	public static StatusByte Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static StatusByte Deserialize(byte[] buffer, int offset) {
		StatusByte a = new StatusByte();
		a.ReadMatrix(buffer, offset);
		return a;
	}
	/// <summary>
	/// Reads straight into the backing field through out, and returns the offset from
	/// BigEndianCodec for the caller's next read.
	/// </summary>
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadByte(buffer, offset, out value);
		return offset;
	}
	public int MatrixLength() {
		int a = 0;
		a += 1;
		return a;
	}
	/// <summary>
	/// Formats the byte with the same lookup-supplied format string that the other byte fields in
	/// these records use.
	/// </summary>
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(22354);
		a = a + StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(24020);
		return a;
	}
}
