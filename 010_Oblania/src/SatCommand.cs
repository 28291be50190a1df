using System;
/// <summary>
/// The encoded size depends on the satellite type, because EnumCodec reports its size per value.
/// serialLength must therefore be called after Satellite is set.
/// </summary>
public class SatelliteInfo : IRecordSerializer
{
    private EnumCodec.TSatelliteType satellite;
    private uint count;

    public EnumCodec.TSatelliteType Satellite
    {
        get { return satellite; }
        set { satellite = value; }
    }

    public uint Count
    {
        get { return count; }
        set { count = value; }
    }

	public SatelliteInfo() { }

	public SatelliteInfo (EnumCodec.TSatelliteType _satellite, uint _count)
	{
		satellite = _satellite;
		count = _count;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	/// <summary>
	/// Writes the type first and then Count. A reader relies on this order, because it must decode
	/// the type before it can tell where Count begins.
	/// </summary>
	public int serialize(byte[] dest, int offset)
	{
		offset = EnumCodec.WriteSatelliteType(dest, offset, Satellite);
		offset = BigEndianCodec.WriteUInt32(dest, offset, Count);
		return offset;
	}

	public static SatelliteInfo FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static SatelliteInfo FromBytes(byte[] src, int offset)
	{
		SatelliteInfo obj  = new SatelliteInfo();
		obj.deserialize(src, offset);
		return obj;
	}

	/// <summary>
	/// Reads the type first, so the offset for Count reflects however many bytes the type took.
	/// </summary>
	public int deserialize(byte[] src, int offset)
	{
		offset = EnumCodec.ReadSatelliteType(src, offset, out satellite);
		offset = BigEndianCodec.ReadUInt32(src, offset, out count);
		return offset;
	}

	/// <summary>
	/// Equals the size of the type plus 4. For example, if EnumCodec reports 4 bytes for the type,
	/// the total is 8.
	/// </summary>
	public int serialLength()
	{	
		int length = 0;
		length += EnumCodec.SizeOfSatelliteType(Satellite);
		length += 4;	//count
		return length;
	}

    /// <summary>
    /// Satellite is appended through its enum ToString, which gives its name, or its number for an
    /// unnamed value. Count is printed in hex.
    /// </summary>
    public override string ToString()
    {
		string result = "{";
        result += "\"type\": ";
		result += Satellite;
		result += ", ";
        result += "\"appID\": ";
		result += Count.ToString("X");
        result += "}";
        return result;
    }
}

/// <summary>
/// A single big-endian 32-bit word, 4 bytes in all.
/// </summary>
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

	/// <summary>
	/// Returns offset + 4.
	/// </summary>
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
	/// Returns offset + 4. src must hold 4 bytes from offset.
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
/// A single big-endian 32-bit word, 4 bytes in all. Its layout is identical to IndexWord, so the
/// bytes alone do not tell the two apart.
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

	/// <summary>
	/// Returns offset + 4.
	/// </summary>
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

	/// <summary>
	/// Returns offset + 4. src must hold 4 bytes from offset.
	/// </summary>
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

    public override string ToString()
    {
		string result = "{";
        result += "\"Rail\": ";
		result += Time.ToString("X");
        result += "}";
        return result;
    }
}
