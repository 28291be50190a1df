/*
 * Two single-word records, an index and a time, each held as one unsigned 32-bit value and encoded
 * through BigEndianCodec in 4 bytes with no tag, so the reader must know which one comes next.
 * Both print under the key Rail.
 */
using System;
public class IndexWord : IRecordSerializer
{
	private uint index;

	public uint Index 
	{
		get { return index; }
		set { index = value;  }
	}

	public IndexWord() { }

	public IndexWord (uint _index)
	{
		index = _index;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	public int serialize(byte[] dest, int offset)
	{
		offset = BigEndianCodec.WriteUInt32(dest, offset, Index);
		return offset;
	}

    public static IndexWord FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static IndexWord FromBytes(byte[] src, int offset)
	{
		IndexWord obj  = new IndexWord();
		obj.deserialize(src, offset);
		return obj;
	}

	/// <summary>
	/// Reads into the index field in place and returns the offset where the following record
	/// begins.
	/// </summary>
	public int deserialize(byte[] src, int offset)
	{
		offset = BigEndianCodec.ReadUInt32(src, offset, out index);
		return offset;
	}

	public int serialLength()
	{	
		int length = 0;
		length += 4;	//index
		return length;
	}

    public override string ToString()
    {
		string result = "{";
        result += "\"Rail\": ";
		result += Index.ToString("X");
        result += "}";
        return result;
    }
}

/// <summary>
/// Same layout as IndexWord, a single 4-byte word, so a TimeWord and an IndexWord holding the same
/// number encode to identical bytes.
/// </summary>
public class TimeWord : IRecordSerializer
{
	private uint time;

	public uint Time 
	{
		get { return time; }
		set { time = value;  }
	}

	public TimeWord() { }

	public TimeWord (uint _time)
	{
		time = _time;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	public int serialize(byte[] dest, int offset)
	{
		offset = BigEndianCodec.WriteUInt32(dest, offset, Time);
		return offset;
	}

    public static TimeWord FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static TimeWord FromBytes(byte[] src, int offset)
	{
		TimeWord obj  = new TimeWord();
		obj.deserialize(src, offset);
		return obj;
	}

	public int deserialize(byte[] src, int offset)
	{
		offset = BigEndianCodec.ReadUInt32(src, offset, out time);
		return offset;
	}

	public int serialLength()
	{	
		int length = 0;
		length += 4;	//time
		return length;
	}

    /// <summary>
    /// Prints Time in uppercase hex under the key Rail, so a time of 4096 reads {"Rail": 1000}.
    /// </summary>
    public override string ToString()
    {
		string result = "{";
        result += "\"Rail\": ";
		result += Time.ToString("X");
        result += "}";
        return result;
    }
}
