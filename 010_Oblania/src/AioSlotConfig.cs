/*
 * Prefixes an AioChannel2 with two single-byte fields. The layout is block index, block flags,
 * then the channel's own layout. Serialization, parsing and length each handle the two bytes and
 * then delegate to the channel, so the channel's variable payloads decide the total size.
 */
using System.Text;


public class AioSlotConfig: IRecordSerializer
{
	private byte blockIndex;
	private byte blockFlags;
	/// <summary>
	/// Must be non-null for serialize, deserialize, serialLength and ToString, which all call into
	/// it.
	/// </summary>
	private AioChannel2 channel;

	public byte BlockIndex
	{
		get
		{
			return this.blockIndex;
		}
		set
		{
			this.blockIndex = value;
		}
	}

	public byte BlockFlags
	{
		get
		{
			return this.blockFlags;
		}
		set
		{
			this.blockFlags = value;
		}
	}

	public AioChannel2 Channel
	{
		get
		{
			return this.channel;
		}
		set
		{
			this.channel = value;
		}
	}

	/// <summary>
	/// Creates an empty channel so deserialize has an object to fill. Its payloads are still null
	/// until it is read or assigned.
	/// </summary>
	public AioSlotConfig()
	{
		this.channel = new AioChannel2();
	}

	public AioSlotConfig(byte blockIndex, byte blockFlags, AioChannel2 channel)
	{
		this.blockIndex = blockIndex;
		this.blockFlags = blockFlags;
		this.channel = channel;
	}

	public byte[] ToBytes()
	{
		byte[] array = new byte[this.serialLength()];
		this.serialize(array, 0);
		return array;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.BlockIndex);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.BlockFlags);
		// Returns the channel's end offset, which is the end of this whole record.
		return this.Channel.serialize(_cgen_dest, _cgen_offset);
	}

	public static AioSlotConfig FromBytes(byte[] source)
	{
		return AioSlotConfig.FromBytesAt(source, 0);
	}

	public static AioSlotConfig FromBytesAt(byte[] source, int offset)
	{
		AioSlotConfig aioSlotConfig = new AioSlotConfig();
		aioSlotConfig.deserialize(source, offset);
		return aioSlotConfig;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.blockIndex);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.blockFlags);
		// The channel starts two bytes after the given offset and picks its payload types from its
		// own header.
		return this.Channel.deserialize(_cgen_src, _cgen_offset);
	}

	/// <summary>
	/// Two bytes for the index and flags plus the channel length. For example, a channel reporting
	/// 40 bytes gives 42.
	/// </summary>
	public int serialLength()
	{
		int num = 0;
		num++;
		num++;
		return num + this.Channel.serialLength();
	}

	/// <summary>
	/// Formats both bytes with the shared byte format, then appends the channel's own text.
	/// </summary>
	public override string ToString()
	{
		string separator = StringLookup.GetString(23589);
		string byteFormat = StringLookup.GetString(23495);
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(21944);
		text += StringLookup.GetString(23326) + this.BlockIndex.ToString(byteFormat);
		text += separator;
		text += StringLookup.GetString(20431);
		text += StringLookup.GetString(23326) + this.BlockFlags.ToString(byteFormat);
		text += separator;
		text += StringLookup.GetString(18838);
		text += this.Channel.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
