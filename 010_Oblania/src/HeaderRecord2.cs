/*
 * Wraps one InterfaceRecord and hands every step to it: WriteTo for serialize, ReadFrom for
 * deserialize and GetSize for the length. The default constructor creates the record so ReadFrom
 * can fill it in place. ToBytes allocates exactly GetSize bytes and writes from offset zero.
 */
using System.Text;

#pragma warning disable 169

public class HeaderRecord2 : IRecordSerializer {
	private InterfaceRecord header;

	public InterfaceRecord Header { get { return header; } set { header = value; } }
	
	public HeaderRecord2() {
		// This is needed because deserialize calls Header.ReadFrom on the existing object instead
		// of creating a new one.
		header = new InterfaceRecord();
	}

	/// <summary>
	/// Passing null makes every serialization method throw.
	/// </summary>
	public HeaderRecord2(InterfaceRecord header) {
		this.header = header;
	}

	public byte[] ToBytes() {
		var _cgen_dest = new byte[serialLength()];
		serialize(_cgen_dest, 0);
		return _cgen_dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = Header.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static HeaderRecord2 FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static HeaderRecord2 FromBytesAt(byte[] data, int offset) {
		var result = new HeaderRecord2();
		result.deserialize(data, offset);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		var _cgen_tot_len = 0;
		_cgen_tot_len += Header.GetSize();
		return _cgen_tot_len;
	}

	public override string ToString() {
		var sb = StringLookup.GetString(23614);
		sb += StringLookup.GetString(32323);
		sb += Header.ToString();
		sb += StringLookup.GetString(24020);
		return sb;
	}
}
