/// <summary>
/// Holds one unsigned 32-bit counter and moves it to and from a buffer through BigEndianCodec's
/// UInt32 read and write, with PacketLength counting four bytes. ToBytes sizes its array from
/// PacketLength before writing. FromBytesAt starts from a zeroed record and fills it with
/// ReadPacket at the given offset.
/// </summary>
public class CounterRecord : IPacketSerializer
{
    private uint counter;
    public uint Counter
    {
        get{return counter;}
        set{counter = value;}
    }

	public CounterRecord()
	{
	}

	public CounterRecord(uint counter)
	{
	    this.counter = counter;
	}


    public byte[] ToBytes()
    {
        byte[] bytes = new byte[PacketLength()];
        WritePacket(bytes, 0);
        return bytes;
    }

    public int WritePacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt32(buffer, offset, Counter);
        return offset;
    }

    public static CounterRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static CounterRecord FromBytesAt(byte[] bytes, int offset)
    {
        CounterRecord record = new CounterRecord();
        record.ReadPacket(bytes, offset);
        return record;
    }

    /// <summary>
    /// The value is read straight into the field through out, which bypasses the Counter setter.
    /// </summary>
    public int ReadPacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out counter);
        return offset;
    }

    public int PacketLength()
    {
        int length = 0;
        length += (4);
        return length;
    }

    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(23544);
        text += StringLookup.GetString(23326) + Counter.ToString(StringLookup.GetString(23549));
        text += StringLookup.GetString(24020);
        return text;
    }
}
