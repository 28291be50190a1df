/// <summary>
/// Carries one unsigned 16-bit transaction id, written and read with PrimitiveCodec's UInt16
/// helpers and sized at a fixed 2 bytes. ToBytes allocates serialLength bytes and serialize fills
/// them from offset 0. FromBytes builds a default instance, whose id is 0, and deserialize
/// overwrites it.
/// </summary>
public class TransactionIdMessage : SerializableBase {
	// Fields
	private ushort _transactionId;

	// Accessors
	public ushort TransactionId { get { return _transactionId; } set { _transactionId = value; } }

	// Constructors
	public TransactionIdMessage() {}
	public TransactionIdMessage(ushort transactionId) {
		_transactionId = transactionId;
	}

	public byte[] ToBytes() {
		byte[] _cgen_result = new byte[serialLength()];
		serialize(_cgen_result, 0);
		return _cgen_result;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TransactionId);

		return _cgen_offset;
	}

	public static TransactionIdMessage FromBytes(byte[] bytes) {
		return FromBytes(bytes, 0);
	}
	public static TransactionIdMessage FromBytes(byte[] bytes, int offset) {
		TransactionIdMessage _cgen_result = new TransactionIdMessage();
		_cgen_result.deserialize(bytes, offset);
		return _cgen_result;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _transactionId);

		return _cgen_offset;
	}
	public int serialLength() {
		int _cgen_result = 0;
		// Must equal the bytes WriteUInt16 writes, because ToBytes sizes its array from this
		// value.
		_cgen_result += 2;
		return _cgen_result;
	}

	public override string ToString() {
		string _cgen_result = "{";
		_cgen_result += "transaction_id: ";
		// Four hex digits cover the whole ushort range, so 4660 prints "0x1234" and 65535 prints
		// "0xffff".
		_cgen_result = _cgen_result + "0x" + TransactionId.ToString("x4");
		_cgen_result += "}\n";
		return _cgen_result;
	}
}
