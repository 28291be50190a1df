/// <summary>
/// Encodes a count byte followed by at most one ParameterBlock2, writing the count exactly as
/// stored but capping the number of blocks at one. WriteTo, ReadFrom, GetSize and ToString all loop
/// while n is below both BlockCount and 1, so a count of 0 yields the count byte alone and any
/// count of 1 or more yields one block.
/// </summary>
public class ParameterSet {
	public const uint MaxBlocks = 1;

	private byte _blockCount;

	public byte BlockCount { get { return _blockCount; } set { _blockCount = value; } }
	public ParameterBlock2[] Blocks { get { return _blocks; } set { _blocks = value; } }

	private ParameterBlock2[] _blocks = new ParameterBlock2[1];

	/// <summary>
	/// The one-slot array is filled so that ReadFrom can decode into an existing block. The second
	/// constructor runs this and then replaces the array with the one passed in.
	/// </summary>
	public ParameterSet() {
		for (int n = 0; n < Blocks.Length; n++) {
			Blocks[n] = new ParameterBlock2();
		}
	}
	public ParameterSet(byte blockCount, ParameterBlock2[] blocks) : this() {
		_blockCount = blockCount;
		_blocks = blocks;
	}

	public byte[] ToBytes() {
		byte[] id = new byte[GetSize()];
		WriteTo(id, 0);
		return id;
	}

	public int WriteTo(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteByteLE(buffer, offset, BlockCount);
		// For example, a BlockCount of 3 writes the byte 3 followed by a single block, because the
		// count itself is not clamped.
		for (int n = 0; (n < (BlockCount) && (n < (1))); n++) {
			offset = Blocks[n].WriteTo(buffer, offset);
		}
		return offset;
	}

	public static ParameterSet FromBytes(byte[] buffer) {
		return FromBytes(buffer, 0);
	}

	public static ParameterSet FromBytes(byte[] buffer, int offset) {
		ParameterSet obj = new ParameterSet();
		obj.ReadFrom(buffer, offset);
		return obj;
	}

	public int ReadFrom(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadByteLE(buffer, offset, out _blockCount);
		for (int n = 0; (n < (BlockCount) && (n < (1))); n++) {
			offset = Blocks[n].ReadFrom(buffer, offset);
		}
		return offset;
	}

	public int GetSize() {
		int length = 0;
		length += 1;
		// With a BlockCount of 0 the size is 1; with any higher count it is 1 plus the first
		// block's size.
		for (int n = 0; (n < (BlockCount) && (n < (1))); n++) {
			length += Blocks[n].GetSize();
		}
		return length;
	}

	public override string ToString() {
		string buf = StringLookup.GetString(23614);
		buf += StringLookup.GetString(71928);
		buf = buf + StringLookup.GetString(23326) + BlockCount.ToString(StringLookup.GetString(23495));
		buf += StringLookup.GetString(23589);
		buf += StringLookup.GetString(71918);
		string separator = StringLookup.GetString(23497);
		int n;
		for (n = 0; (n < (BlockCount) && (n < (1))); n++) {
			buf += separator;
			buf += Blocks[n].ToString();
			separator = StringLookup.GetString(23589);
		}
		buf += StringLookup.GetString(23479);
		buf += StringLookup.GetString(24020);
		return buf;
	}
}
