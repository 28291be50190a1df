/*
 * Stores three one-byte parts, Major, Minor and Patch, and serializes them in that fixed order as
 * exactly three bytes. WriteMatrix, ReadMatrix and MatrixLength must keep the same order and
 * count; swapping two lines in one of them would mix up the parts on a round trip. There are no
 * nested objects, so the default constructor needs no setup before ReadMatrix.
 */
using System.Text;

public class VersionInfo2 : IMatrixSerializer {
	private byte major;
	private byte minor;
	private byte patch;

	public byte Major {
		get {
			return major;
		}
		set {
			major = value;
		}
	}
	public byte Minor {
		get {
			return minor;
		}
		set {
			minor = value;
		}
	}
	public byte Patch {
		get {
			return patch;
		}
		set {
			patch = value;
		}
	}
	public VersionInfo2() {
	}
	public VersionInfo2(byte major, byte minor, byte patch) {
		this.major = major;
		this.minor = minor;
		this.patch = patch;
	}
	public byte[] ToBytes() {
		byte[] a = new byte[MatrixLength()];
		WriteMatrix(a, 0);
		return a;
	}
	/// <summary>
	/// For version 1.2.3, the output is the bytes 1, 2 and 3 starting at offset, and the returned
	/// offset is three past the start.
	/// </summary>
	public int WriteMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteByte(buffer, offset, Major);
		offset = BigEndianCodec.WriteByte(buffer, offset, Minor);
		offset = BigEndianCodec.WriteByte(buffer, offset, Patch);
		return offset;
	}
	public static VersionInfo2 Deserialize(byte[] buffer) {
		return Deserialize(buffer, 0);
	}
	public static VersionInfo2 Deserialize(byte[] buffer, int offset) {
		VersionInfo2 a = new VersionInfo2();
		a.ReadMatrix(buffer, offset);
		return a;
	}
	public int ReadMatrix(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadByte(buffer, offset, out major);
		offset = BigEndianCodec.ReadByte(buffer, offset, out minor);
		offset = BigEndianCodec.ReadByte(buffer, offset, out patch);
		return offset;
	}
	public int MatrixLength() {
		int a = 0;
		a += 1;
		a += 1;
		a += 1;
		return a;
	}
	/// <summary>
	/// Each part follows its own lookup string and uses the same format lookup, and a shared
	/// separator lookup string goes between the parts.
	/// </summary>
	public override string ToString() {
		string a = StringLookup.GetString(23614);
		a += StringLookup.GetString(91363);
		a = a + StringLookup.GetString(23326) + Major.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91346);
		a = a + StringLookup.GetString(23326) + Minor.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(23589);
		a += StringLookup.GetString(91336);
		a = a + StringLookup.GetString(23326) + Patch.ToString(StringLookup.GetString(23495));
		a += StringLookup.GetString(24020);
		return a;
	}
}
