/*
 * Wraps one UShortBlockSet and passes writing, reading and sizing straight to its WriteTo,
 * ReadFrom and GetSize methods, adding no bytes of its own. SecondaryLink has the same byte
 * layout.
 */
using System.Text;

public class PrimaryLink : IMatrixSerializer {
	private UShortBlockSet link;

	public UShortBlockSet Link {
		get {
			return link;
		}
		set {
			link = value;
		}
	}
	/// <summary>
	/// The set is created here because ReadMatrix fills the existing set in place and MatrixLength
	/// asks it for its size.
	/// </summary>
	public PrimaryLink() {
		link = new UShortBlockSet();
	}
	public PrimaryLink(UShortBlockSet link) {
		this.link = link;
	}
	public byte[] ToBytes() {
		byte[] a = new byte[MatrixLength()];
		WriteMatrix(a, 0);
		return a;
	}
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = Link.WriteTo(buffer, offset);
		return offset;
	}
	public static PrimaryLink Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static PrimaryLink Deserialize(byte[] buffer, int offset) {
		PrimaryLink a = new PrimaryLink();
		a.ReadMatrix(buffer, offset);
		return a;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = Link.ReadFrom(buffer, offset);
		return offset;
	}
	public int MatrixLength() {
		int a = 0;
		a += Link.GetSize();
		return a;
	}
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(22051);
		a += Link.ToString();
		a += StringLookup.GetString(24020);
		return a;
	}
}
