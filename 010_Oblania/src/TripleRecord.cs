/// <summary>
/// Groups three sub-records, a ByteValue, a ByteCode and a UIntValue, and encodes them back to back
/// in that order by handing each one's returned offset to the next. Its length is the sum of
/// theirs, one plus one plus four, so six bytes. HeartbeatResponse reads it for
/// kAuxBoardHeartbeatResponseVer0.
/// </summary>
public class TripleRecord : IPacketSerializer {
	private ByteValue _first;
	private ByteCode _second;
	private UIntValue _third;

#region properties
	public ByteValue First {
		get {
			return _first;
		}
		set {
			_first = value;
		}
	}

	public ByteCode Second {
		get {
			return _second;
		}
		set {
			_second = value;
		}
	}

	public UIntValue Third {
		get {
			return _third;
		}
		set {
			_third = value;
		}
	}
#endregion properties

	/// <summary>
	/// The children are created up front because ReadPacket fills them in place; with the other
	/// constructor all three must be non-null.
	/// </summary>
	public TripleRecord() {
		_first = new ByteValue();
		_second = new ByteCode();
		_third = new UIntValue();
	}

	public TripleRecord(ByteValue first, ByteCode second, UIntValue third) {
		_first = first;
		_second = second;
		_third = third;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	/// <summary>
	/// Example: from offset 0, First ends at 1, Second at 2 and Third at 6, which is the returned
	/// offset.
	/// </summary>
	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = First.WritePacket(_cgen_dest, _cgen_offset);
		_cgen_offset = Second.WritePacket(_cgen_dest, _cgen_offset);
		_cgen_offset = Third.WritePacket(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static TripleRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static TripleRecord FromBytesAt(byte[] data, int offset) {
		TripleRecord cgen_rec = new TripleRecord();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	/// <summary>
	/// Must keep the same field order as WritePacket.
	/// </summary>
	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = First.ReadPacket(_cgen_src, _cgen_offset);
		_cgen_offset = Second.ReadPacket(_cgen_src, _cgen_offset);
		_cgen_offset = Third.ReadPacket(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int PacketLength() {
		int _cgen_length = 0;
		// First
		_cgen_length += First.PacketLength();
		// Second
		_cgen_length += Second.PacketLength();
		// Third
		_cgen_length += Third.PacketLength();
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		// Each child's own ToString supplies its text between labels fetched from StringLookup.
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(21577);
		_cgen_s += this.First.ToString();
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(21567);
		_cgen_s += this.Second.ToString();
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(21538);
		_cgen_s += this.Third.ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
