/// <summary>
/// Stands for a packet field that takes no bytes on the wire: writing and reading return the offset
/// unchanged and PacketLength is zero, while the Value property lives only in memory.
/// </summary>
public class EmptyIntValue : IPacketSerializer {
	private int _value;

#region properties
	public int Value {
		get {
			return _value;
		}
		set {
			_value = value;
		}
	}
#endregion properties

	public EmptyIntValue() {
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		// Value is not written, so FromBytes always yields an instance whose Value is 0, and
		// ToBytes returns an empty array.
		return _cgen_offset;
	}

	// deserialize static helper method
	public static EmptyIntValue FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static EmptyIntValue FromBytesAt(byte[] data, int offset) {
		EmptyIntValue cgen_rec = new EmptyIntValue();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		return _cgen_offset;
	}

	public int PacketLength() {
		int _cgen_length = 0;
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
