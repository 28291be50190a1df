/// <summary>
/// Two fixed-size records of unsigned 32-bit words. Each is encoded field by field through
/// BigEndianCodec in declaration order and decoded in that same order. WordPair occupies 8 bytes
/// and OverloadStatus 24, with no length prefix or tag, so a reader must already know which record
/// comes next. Each serializer returns the offset just past what it handled, so callers can chain
/// records in one buffer. ToBytes sizes its array from serialLength before calling serialize, so
/// the two must stay in step whenever a field is added.
/// </summary>
public class WordPair : IRecordSerializer
{
	private uint firstWord;
	private uint secondWord;

	public uint FirstWord 
	{
		get { return firstWord; }
		set { firstWord = value;  }
	}

	public uint SecondWord 
	{
		get { return secondWord; }
		set { secondWord = value;  }
	}

	public WordPair() { }

	public WordPair (uint _firstword, uint _secondword)
	{
		firstWord = _firstword;
		secondWord = _secondword;
	}

	/// <summary>
	/// Allocates exactly serialLength() bytes (8 here) and fills them from offset 0; the offset
	/// that serialize returns is not needed.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	public int serialize(byte[] dest, int offset)
	{
		offset = BigEndianCodec.WriteUInt32(dest, offset, FirstWord);
		offset = BigEndianCodec.WriteUInt32(dest, offset, SecondWord);
		return offset;
	}

    public static WordPair FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static WordPair FromBytes(byte[] src, int offset)
	{
		WordPair obj  = new WordPair();
		obj.deserialize(src, offset);
		return obj;
	}

	/// <summary>
	/// Reads straight into the backing fields through out parameters, overwriting this instance;
	/// the returned offset marks where the next record starts.
	/// </summary>
	public int deserialize(byte[] src, int offset)
	{
		offset = BigEndianCodec.ReadUInt32(src, offset, out firstWord);
		offset = BigEndianCodec.ReadUInt32(src, offset, out secondWord);
		return offset;
	}

	/// <summary>
	/// Always 8 bytes, 4 per word, whatever the values held.
	/// </summary>
	public int serialLength()
	{	
		int length = 0;
		length += 4;	//firstWord
		length += 4;	//secondWord
		return length;
	}

    /// <summary>
    /// Builds a JSON-like object with both words in uppercase hex and no prefix, so 255 and 16
    /// print as {"Dac0": FF, "Dac1": 10}.
    /// </summary>
    public override string ToString()
    {
		string result = "{";
        result += "\"Dac0\": ";
		result += FirstWord.ToString("X");
		result += ", ";
        result += "\"Dac1\": ";
		result += SecondWord.ToString("X");
        result += "}";
        return result;
    }
}

/// <summary>
/// Six words laid back to back as 24 bytes, Value1 first on the wire and Value6 last.
/// </summary>
public class OverloadStatus : IRecordSerializer
{
	private uint value1;
	private uint value2;
	private uint value3;
	private uint value4;
	private uint value5;
	private uint value6;

	public uint Value1 
	{
		get { return value1; }
		set { value1 = value;  }
	}

	public uint Value2 
	{
		get { return value2; }
		set { value2 = value;  }
	}

	public uint Value3 
	{
		get { return value3; }
		set { value3 = value;  }
	}

	public uint Value4 
	{
		get { return value4; }
		set { value4 = value;  }
	}

	public uint Value5 
	{
		get { return value5; }
		set { value5 = value;  }
	}

	public uint Value6 
	{
		get { return value6; }
		set { value6 = value;  }
	}

	public OverloadStatus() { }

	public OverloadStatus (uint _value1, uint _value2, uint _value3, uint _value4, uint _value5, uint _value6)
	{
		value1 = _value1;
		value2 = _value2;
		value3 = _value3;
		value4 = _value4;
		value5 = _value5;
		value6 = _value6;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	/// <summary>
	/// The order of these writes fixes the wire layout and must match deserialize exactly; swapping
	/// two lines would swap values at the other end without any error.
	/// </summary>
	public int serialize(byte[] dest, int offset)
	{
		offset = BigEndianCodec.WriteUInt32(dest, offset, Value1);
		offset = BigEndianCodec.WriteUInt32(dest, offset, Value2);
		offset = BigEndianCodec.WriteUInt32(dest, offset, Value3);
		offset = BigEndianCodec.WriteUInt32(dest, offset, Value4);
		offset = BigEndianCodec.WriteUInt32(dest, offset, Value5);
		offset = BigEndianCodec.WriteUInt32(dest, offset, Value6);
		return offset;
	}

    public static OverloadStatus FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static OverloadStatus FromBytes(byte[] src, int offset)
	{
		OverloadStatus obj  = new OverloadStatus();
		obj.deserialize(src, offset);
		return obj;
	}

	public int deserialize(byte[] src, int offset)
	{
		offset = BigEndianCodec.ReadUInt32(src, offset, out value1);
		offset = BigEndianCodec.ReadUInt32(src, offset, out value2);
		offset = BigEndianCodec.ReadUInt32(src, offset, out value3);
		offset = BigEndianCodec.ReadUInt32(src, offset, out value4);
		offset = BigEndianCodec.ReadUInt32(src, offset, out value5);
		offset = BigEndianCodec.ReadUInt32(src, offset, out value6);
		return offset;
	}

	/// <summary>
	/// 6 words × 4 bytes = 24 bytes, independent of the values.
	/// </summary>
	public int serialLength()
	{	
		int length = 0;
		length += 4;	//value1
		length += 4;	//value2
		length += 4;	//value3
		length += 4;	//value4
		length += 4;	//value5
		length += 4;	//value6
		return length;
	}

    /// <summary>
    /// Keys follow position: Value1 and Value2 as the channel outputs, Value3 and Value4 as delay
    /// and hysteresis, Value5 and Value6 as recovery count and time, all in uppercase hex, so 1000
    /// prints as 3E8.
    /// </summary>
    public override string ToString()
    {
		string result = "{";
        result += "\"OutputOnChannel1\": ";
		result += Value1.ToString("X");
		result += ", ";
        result += "\"OutputOnChannel2\": ";
		result += Value2.ToString("X");
		result += ", ";
        result += "\"RelayToggleDelayInUs\": ";
		result += Value3.ToString("X");
		result += ", ";
        result += "\"OutputOnHysteresisInUs\": ";
		result += Value4.ToString("X");
		result += ", ";
        result += "\"FaultRecoverySampleCount\": ";
		result += Value5.ToString("X");
		result += ", ";
        result += "\"FaultRecoveryTimeInUs\": ";
		result += Value6.ToString("X");
        result += "}";
        return result;
    }
}
