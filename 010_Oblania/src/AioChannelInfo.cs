/*
 * Holds a channel's number, direction and interface type, and converts them to and from bytes. The
 * layout is one byte for the number followed by the two enum values through EnumCodec, in the same
 * order for writing, reading and length. serialize and deserialize return the offset after their
 * last byte, so AioChannelInfoList can place several records back to back.
 */
using System.Text;


public class AioChannelInfo: IRecordSerializer
{
	private byte channelNumber;
	private EnumCodec.TAIOChannelDirection direction;
	private EnumCodec.TAIOChannelInterface interfaceType;

	public byte ChannelNumber
	{
		get
		{
			return this.channelNumber;
		}
		set
		{
			this.channelNumber = value;
		}
	}

	public EnumCodec.TAIOChannelDirection Direction
	{
		get
		{
			return this.direction;
		}
		set
		{
			this.direction = value;
		}
	}

	public EnumCodec.TAIOChannelInterface InterfaceType
	{
		get
		{
			return this.interfaceType;
		}
		set
		{
			this.interfaceType = value;
		}
	}

	/// <summary>
	/// Fields keep their default values: channel number 0 and the zero value of each enum.
	/// </summary>
	public AioChannelInfo()
	{
	}

	public AioChannelInfo(byte channelNumber, EnumCodec.TAIOChannelDirection direction, EnumCodec.TAIOChannelInterface interfaceType)
	{
		this.channelNumber = channelNumber;
		this.direction = direction;
		this.interfaceType = interfaceType;
	}

	public byte[] ToBytes()
	{
		byte[] array = new byte[this.serialLength()];
		this.serialize(array, 0);
		return array;
	}

	/// <summary>
	/// Returns the offset just past the interface value, which is where the next record in a list
	/// begins.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ChannelNumber);
		_cgen_offset = EnumCodec.WriteAioChannelDirection(_cgen_dest, _cgen_offset, this.Direction);
		return EnumCodec.WriteAioChannelInterface(_cgen_dest, _cgen_offset, this.InterfaceType);
	}

	public static AioChannelInfo FromBytes(byte[] source)
	{
		return AioChannelInfo.FromBytesAt(source, 0);
	}

	public static AioChannelInfo FromBytesAt(byte[] source, int offset)
	{
		AioChannelInfo aioChannelInfo = new AioChannelInfo();
		aioChannelInfo.deserialize(source, offset);
		return aioChannelInfo;
	}

	/// <summary>
	/// Reads in the same order serialize writes, overwriting all three fields.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.channelNumber);
		_cgen_offset = EnumCodec.ReadAioChannelDirection(_cgen_src, _cgen_offset, out this.direction);
		return EnumCodec.ReadAioChannelInterface(_cgen_src, _cgen_offset, out this.interfaceType);
	}

	/// <summary>
	/// Counts one byte for the channel number plus the enum sizes, which EnumCodec computes for the
	/// current values, so the length can depend on those values.
	/// </summary>
	public int serialLength()
	{
		int num = 0;
		num++;
		num += EnumCodec.GetAioChannelDirectionSize(this.Direction);
		return num + EnumCodec.GetAioChannelInterfaceSize(this.InterfaceType);
	}

	/// <summary>
	/// Formats the three fields with labels from lookup strings, and the channel number uses the
	/// shared byte format.
	/// </summary>
	public override string ToString()
	{
		string separator = StringLookup.GetString(23589);
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(18867);
		text += StringLookup.GetString(23326) + this.ChannelNumber.ToString(StringLookup.GetString(23495));
		text += separator;
		text += StringLookup.GetString(18442);
		text += this.Direction.ToString();
		text += separator;
		text += StringLookup.GetString(18458);
		text += this.InterfaceType.ToString();
		text += StringLookup.GetString(24020);
		return text;
	}
}
