/*
 * Wraps one FaceplateStorageRecord as a message and converts it to and from bytes by handing the
 * work to the record's Write, Read and GetSize. ToBytes sizes a buffer with serialLength and then
 * fills it from offset 0. FromBytesAt builds an empty message and reads into its record in place.
 */
#pragma warning disable
public class BlockMessage : SerializableBase {
	public FaceplateStorageRecord Block { get { return block; } set { this.block = value; } }
	private FaceplateStorageRecord block;
	public BlockMessage() {
		block = new FaceplateStorageRecord();
	}
	/// <summary>
	/// Takes the record as given, so a null record makes serialize, serialLength and ToString
	/// throw.
	/// </summary>
	public BlockMessage(
		 FaceplateStorageRecord block
	) {
		this.block = block;
	}
	public byte[] ToBytes() {
		byte[] _cgen_bytearray = new byte[serialLength()];
		serialize(_cgen_bytearray, 0);
		return _cgen_bytearray;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = this.Block.Write(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}
	public static BlockMessage FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static BlockMessage FromBytesAt(byte[] source, int offset) {
		BlockMessage _cgen_item = new BlockMessage();
		_cgen_item.deserialize(source, offset);
		return _cgen_item;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = this.Block.Read(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}
	public int serialLength() {
		int _bytecount = 0;
		_bytecount += this.Block.GetSize();
		return _bytecount;
	}
	public override string ToString() {
		string _cgen_bldr = "{";
		_cgen_bldr += "block: ";
		_cgen_bldr += this.Block.ToString();
		_cgen_bldr += "}\n";
		return _cgen_bldr;
	}
}
