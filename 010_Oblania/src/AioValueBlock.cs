/*
 * Holds a header byte, a status byte and four 16-bit values, and converts them to and from bytes.
 * The two single bytes are followed by the values in index order. Unlike the other records here,
 * its length is fixed at 10 bytes whatever the contents.
 */
using System.Text;


public class AioValueBlock: IRecordSerializer
{
	public const uint ValueCount = 4;

	private byte header;
	private byte status;
	/// <summary>
	/// Must have at least four elements. deserialize writes into this array in place through out
	/// parameters, and serialize reads indexes 0 to 3.
	/// </summary>
	private ushort[] values;

	public byte Header
	{
		get
		{
			return this.header;
		}
		set
		{
			this.header = value;
		}
	}

	public byte Status
	{
		get
		{
			return this.status;
		}
		set
		{
			this.status = value;
		}
	}

	public ushort[] Values
	{
		get
		{
			return this.values;
		}
		set
		{
			this.values = value;
		}
	}

	/// <summary>
	/// Allocates the four zeroed values that deserialize overwrites.
	/// </summary>
	public AioValueBlock()
	{
		this.values = new ushort[4];
	}

	/// <summary>
	/// Stores the array as given, with no length check.
	/// </summary>
	public AioValueBlock(byte header, byte status, ushort[] values)
	{
		this.header = header;
		this.status = status;
		this.values = values;
	}

	public byte[] ToBytes()
	{
		byte[] array = new byte[this.serialLength()];
		this.serialize(array, 0);
		return array;
	}

	/// <summary>
	/// Starting at offset n, the method returns n plus 10: two single bytes, then four values at
	/// two bytes each.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Header);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Status);
		for (int i = 0; i < 4; i++)
		{
			_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Values[i]);
		}
		return _cgen_offset;
	}

	public static AioValueBlock FromBytes(byte[] source)
	{
		return AioValueBlock.FromBytesAt(source, 0);
	}

	public static AioValueBlock FromBytesAt(byte[] source, int offset)
	{
		AioValueBlock aioValueBlock = new AioValueBlock();
		aioValueBlock.deserialize(source, offset);
		return aioValueBlock;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.header);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.status);
		for (int i = 0; i < 4; i++)
		{
			_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.values[i]);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// The constant 8 covers the four values at two bytes each, so the total is always 1 plus 1
	/// plus 8, which is 10.
	/// </summary>
	public int serialLength()
	{
		int num = 0;
		num++;
		num++;
		return num + 8;
	}

	/// <summary>
	/// The two bytes use the shared byte format. The values use a separate format lookup, with the
	/// separator placed only between them.
	/// </summary>
	public override string ToString()
	{
		string separator = StringLookup.GetString(23589);
		string byteFormat = StringLookup.GetString(23495);
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(18840);
		text += StringLookup.GetString(23326) + this.Header.ToString(byteFormat);
		text += separator;
		text += StringLookup.GetString(18825);
		text += StringLookup.GetString(23326) + this.Status.ToString(byteFormat);
		text += separator;
		text += StringLookup.GetString(19046);
		string text2 = StringLookup.GetString(23497);
		for (int i = 0; i < 4; i++)
		{
			text += text2;
			text += StringLookup.GetString(23326) + this.Values[i].ToString(StringLookup.GetString(23325));
			text2 = separator;
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(24020);
		return text;
	}
}
