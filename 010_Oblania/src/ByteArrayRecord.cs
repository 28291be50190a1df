/// <summary>
/// Moves a count byte and up to 16 payload bytes between an object and a byte buffer. WritePacket
/// puts the count first and then Data[0] through Data[min(Length, 16) - 1]. ReadPacket takes them
/// back in the same order, and PacketLength counts the same bytes so ToBytes can size its array
/// exactly. Each method returns the offset after the bytes it touched, so records can be chained in
/// one buffer.
/// </summary>
public class ByteArrayRecord : IPacketSerializer
{
    /// <summary>
    /// Caps how many data bytes are written, read, counted and shown, whatever Length holds.
    /// </summary>
    public const uint MaxDataLength = 16;
    private byte length;
    private byte[] data;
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

	/// <summary>
	/// The full 16-byte array lets ReadPacket fill data[i] in place, which FromBytesAt relies on.
	/// </summary>
	public ByteArrayRecord()
	{
    	data = new byte[MaxDataLength];
	}

	/// <summary>
	/// The caller's array reference is stored as given. It needs at least min(length, 16) elements,
	/// or WritePacket and ToString index past its end.
	/// </summary>
	public ByteArrayRecord(byte length, byte[] data)
	{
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
        offset = BigEndianCodec.WriteByte(buffer, offset, Length);
        for (int i = 0; i < Length && i < MaxDataLength; i++)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, Data[i]);
        }
        return offset;
    }

    public static ByteArrayRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ByteArrayRecord FromBytesAt(byte[] bytes, int offset)
    {
        ByteArrayRecord record = new ByteArrayRecord();
        record.ReadPacket(bytes, offset);
        return record;
    }

    public int ReadPacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadByte(buffer, offset, out length);
        for (int i = 0; i < Length && i < MaxDataLength; i++)
        {
            offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);
        }
        return offset;
    }

    /// <summary>
    /// For example, Length 5 gives 1 + 5 = 6 bytes, and Length 40 gives 1 + 16 = 17.
    /// </summary>
    public int PacketLength()
    {
        int size = 0;
        size += (1);
        size += (int)System.Math.Min(Length, MaxDataLength);
        return size;
    }

    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(23506);
        text += StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23495));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(23490);
        string separator = StringLookup.GetString(23497);
        int index;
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
