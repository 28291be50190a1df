/*
 * Holds exactly four AioChannelInfo records and serializes them back to back in index order. Each
 * element's returned offset becomes the starting offset for the next. The length is the sum of the
 * four element lengths.
 */
using System.Text;


public class AioChannelInfoList: IRecordSerializer
{
	public const uint ChannelCount = 4;

	/// <summary>
	/// Needs at least four non-null entries, because every method indexes 0 to 3 without checking.
	/// </summary>
	private AioChannelInfo[] channels;

	public AioChannelInfo[] Channels
	{
		get
		{
			return this.channels;
		}
		set
		{
			this.channels = value;
		}
	}

	public AioChannelInfoList()
	{
		this.channels = new AioChannelInfo[4];
		for (int i = 0; i < this.Channels.Length; i++)
		{
			this.Channels[i] = new AioChannelInfo();
		}
	}

	/// <summary>
	/// Stores the array as given, with no length or null check.
	/// </summary>
	public AioChannelInfoList(AioChannelInfo[] channels)
	{
		this.channels = channels;
	}

	public byte[] ToBytes()
	{
		byte[] array = new byte[this.serialLength()];
		this.serialize(array, 0);
		return array;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		for (int i = 0; i < 4; i++)
		{
			_cgen_offset = this.Channels[i].serialize(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	public static AioChannelInfoList FromBytes(byte[] source)
	{
		return AioChannelInfoList.FromBytesAt(source, 0);
	}

	public static AioChannelInfoList FromBytesAt(byte[] source, int offset)
	{
		AioChannelInfoList aioChannelInfoList = new AioChannelInfoList();
		aioChannelInfoList.deserialize(source, offset);
		return aioChannelInfoList;
	}

	/// <summary>
	/// Reads into the existing entries in place. FromBytesAt provides them through the default
	/// constructor.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		for (int i = 0; i < 4; i++)
		{
			_cgen_offset = this.Channels[i].deserialize(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	public int serialLength()
	{
		int num = 0;
		for (int i = 0; i < 4; i++)
		{
			num += this.Channels[i].serialLength();
		}
		return num;
	}

	/// <summary>
	/// text2 starts as an opening string and then becomes the separator, so the separator appears
	/// only between the four entries.
	/// </summary>
	public override string ToString()
	{
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(18873);
		string text2 = StringLookup.GetString(23497);
		for (int i = 0; i < 4; i++)
		{
			text += text2;
			text += this.Channels[i].ToString();
			text2 = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(24020);
		return text;
	}
}
