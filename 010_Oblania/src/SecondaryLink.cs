/*
 * Wraps one UShortBlockSet and hands its bytes entirely to that set. It has the same layout and
 * lookup strings as PrimaryLink, so the two differ only by type.
 */
using System.Text;

public class SecondaryLink : IMatrixSerializer {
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
	/// Deserialize relies on this allocation, because ReadMatrix calls Link.ReadFrom on the
	/// existing set instead of creating one.
	/// </summary>
	public SecondaryLink() {
		link = new UShortBlockSet();
	}
	public SecondaryLink(UShortBlockSet link) {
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
	public static SecondaryLink Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static SecondaryLink Deserialize(byte[] buffer, int offset) {
		SecondaryLink a = new SecondaryLink();
		a.ReadMatrix(buffer, offset);
		return a;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = Link.ReadFrom(buffer, offset);
		return offset;
	}
	/// <summary>
	/// The size is whatever the set reports, with nothing added for the wrapper.
	/// </summary>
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
