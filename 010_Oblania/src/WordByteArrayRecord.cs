/// <summary>
/// Pairs an unsigned 16-bit word with a count byte and up to 16 payload bytes for reading and
/// writing in a buffer. The layout is the word, then the count, then Data[0] through
/// Data[min(Length, 16) - 1], and PacketLength sums the same parts so ToBytes fills its array
/// exactly. FromBytesAt relies on the default constructor's 16-byte array, which ReadPacket fills
/// in place.
/// </summary>
public class WordByteArrayRecord : IPacketSerializer
{
    public const uint MaxDataLength = 16;
    private ushort word;
    private byte length;
    private byte[] data;
    public ushort Word
    {
        get{return word;}
        set{word = value;}
    }
    public byte Length
    {
        get{return length;}
        set{length = value;}
    }
    public byte[] Data
    {
        get{return data;}
        set{data = value;}
    }

	public WordByteArrayRecord()
	{
    	data = new byte[MaxDataLength];
	}

	/// <summary>
	/// Keeps the given array reference rather than a copy. The array needs at least min(length, 16)
	/// elements for WritePacket and ToString.
	/// </summary>
	public WordByteArrayRecord(ushort word, byte length, byte[] data)
	{
	    this.word = word;
	    this.length = length;
	    this.data = data;
	}


    public byte[] ToBytes()
    {
        byte[] bytes = new byte[PacketLength()];
        WritePacket(bytes, 0);
        return bytes;
    }

    public int WritePacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Word);
        offset = BigEndianCodec.WriteByte(buffer, offset, Length);
        for (int i = 0; i < Length && i < MaxDataLength; i++)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, Data[i]);
        }
        return offset;
    }

    public static WordByteArrayRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static WordByteArrayRecord FromBytesAt(byte[] bytes, int offset)
    {
        WordByteArrayRecord record = new WordByteArrayRecord();
        record.ReadPacket(bytes, offset);
        return record;
    }

    public int ReadPacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out word);
        offset = BigEndianCodec.ReadByte(buffer, offset, out length);
        // A count above 16 still stops the loop after 16 bytes, so the returned offset agrees with
        // PacketLength.
        for (int i = 0; i < Length && i < MaxDataLength; i++)
        {
            offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);
        }
        return offset;
    }

    /// <summary>
    /// For example, Length 3 gives 2 + 1 + 3 = 6 bytes, and Length 200 gives 2 + 1 + 16 = 19.
    /// </summary>
    public int PacketLength()
    {
        int size = 0;
        size += (2);
        size += (1);
        size += (int)System.Math.Min(Length, MaxDataLength);
        return size;
    }

    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(23520);
        text += StringLookup.GetString(23326) + Word.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(23506);
        text += StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23495));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(23477);
        string separator = StringLookup.GetString(23497);
        int index;
        // Lists at most 16 bytes. The first pass uses the initial separator, and later passes
        // switch to the field separator.
        for (index = 0; index < Length && index < MaxDataLength; index++)
        {
            text += separator;
            text += StringLookup.GetString(23326) + Data[index].ToString(StringLookup.GetString(23495));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
