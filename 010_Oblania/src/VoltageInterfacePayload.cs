/// <summary>
/// Serves as the interface block for the three voltage interface codes and has no bytes on the
/// wire. WriteBlock and ReadBlock return the offset unchanged, and BlockLength is 0.
/// </summary>
public class VoltageInterfacePayload : IBlockSerializer {
	private int level;
	/// <summary>
	/// There is no channel configuration data for this Interface 
	/// </summary>
	public int Level {
		get { return level; }
		set { level = value; }
	}
	public VoltageInterfacePayload() { }
	public byte[] ToBytes() {
		byte[] _cgen_buf = new byte[BlockLength()];
		WriteBlock(_cgen_buf, 0);
		return _cgen_buf;
	}
	/// <summary>
	/// Writes nothing, so for voltage channels AioChannel's output ends right after the fixture
	/// payload.
	/// </summary>
	public int WriteBlock(byte[] dest, int offset) {
		return offset;
	}
	public static VoltageInterfacePayload FromBytes(byte[] source) {
		return FromBytesAt(source, 0);
	}
	public static VoltageInterfacePayload FromBytesAt(byte[] source, int offset) {
		VoltageInterfacePayload _cgen_ret = new VoltageInterfacePayload();
		_cgen_ret.ReadBlock(source, offset);
		return _cgen_ret;
	}
	public int ReadBlock(byte[] source, int offset) {
		return offset;
	}
	/// <summary>
	/// Always 0, which keeps AioChannel.serialLength exact for the voltage codes.
	/// </summary>
	public int BlockLength() {
		int _cgen_total = 0;
		return _cgen_total;
	}
	/// <summary>
	/// Prints only the opening and closing lookup fragments, just as NoPayload does.
	/// </summary>
	public override string ToString()
	{
		string acgn_result = StringLookup.GetString(23614);
		acgn_result += StringLookup.GetString(24020);
		return acgn_result;
	}
}
