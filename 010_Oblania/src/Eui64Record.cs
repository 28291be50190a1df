/*
 * Wraps a single OblaniaEUI64 value and hands writing, reading and sizing straight to its
 * serialize, deserialize and serialLength methods. The record's bytes are exactly that value's
 * bytes.
 */
using System.Text;

public class Eui64Record : IMatrixSerializer {
	private Oblania.Generated.OblaniaEUI64 eui64;

	public Oblania.Generated.OblaniaEUI64 Eui64 {
		get {
			return eui64;
		}
		set {
			eui64 = value;
		}
	}
	/// <summary>
	/// Deserialize needs this instance to exist, because ReadMatrix fills it in place through
	/// Eui64.deserialize.
	/// </summary>
	public Eui64Record() {
		eui64 = new Oblania.Generated.OblaniaEUI64();
	}
	public Eui64Record(Oblania.Generated.OblaniaEUI64 eui64) {
		this.eui64 = eui64;
	}
	public byte[] ToBytes() {
		byte[] a = new byte[MatrixLength()];
		WriteMatrix(a, 0);
		return a;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = Eui64.serialize(buffer, offset);
		return offset;
	}
	public static Eui64Record Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static Eui64Record Deserialize(byte[] buffer, int offset) {
		Eui64Record a = new Eui64Record();
		a.ReadMatrix(buffer, offset);
		return a;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = Eui64.deserialize(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int a = 0;
		a += Eui64.serialLength();
		return a;
	}
	/// <summary>
	/// Places the value's own ToString between an opening lookup string and a closing one.
	/// </summary>
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(18250);
		a += Eui64.ToString();
		a += StringLookup.GetString(24020);
		return a;
	}
}
