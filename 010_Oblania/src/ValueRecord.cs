/// <summary>
/// Uses the same layout as CounterRecord: one unsigned 32-bit value in four bytes, written and read
/// through BigEndianCodec. ToBytes and FromBytesAt are built on WritePacket, ReadPacket and
/// PacketLength.
/// </summary>
public class ValueRecord : IPacketSerializer
{
    private uint value;
    public uint Value
    {
        get{return this.value;}
        // Inside a setter the contextual keyword value is the incoming argument, so this.value is
        // needed to reach the field. Without the prefix the assignment would set the argument to
        // itself.
        set{this.value = value;}
    }

	public ValueRecord()
	{
	}

	public ValueRecord(uint value)
	{
	    this.value = value;
	}


    public byte[] ToBytes()
    {
        byte[] bytes = new byte[PacketLength()];
        WritePacket(bytes, 0);
        return bytes;
    }

    public int WritePacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt32(buffer, offset, Value);
        return offset;
    }

    public static ValueRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ValueRecord FromBytesAt(byte[] bytes, int offset)
    {
        ValueRecord record = new ValueRecord();
        record.ReadPacket(bytes, offset);
        return record;
    }

    public int ReadPacket(byte[] buffer, int offset)
    {
        // Here, out value binds to the field, because ReadPacket has no parameter of that name.
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out value);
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
        text += StringLookup.GetString(23304);
        text += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
        text += StringLookup.GetString(24020);
        return text;
    }
}
