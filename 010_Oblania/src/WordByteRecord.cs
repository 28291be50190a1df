/// <summary>
/// Holds an unsigned 16-bit word and a single byte Flag, and packs them as three bytes with the
/// word first, then the byte. ReadPacket reads them in that order straight into the fields, and
/// PacketLength reports 2 + 1 = 3. ToBytes and FromBytesAt wrap WritePacket and ReadPacket for
/// whole arrays and chosen offsets.
/// </summary>
public class WordByteRecord : IPacketSerializer
{
    private ushort word;
    private byte flag;
    public ushort Word
    {
        get{return word;}
        set{word = value;}
    }
    public byte Flag
    {
        get{return flag;}
        set{flag = value;}
    }

	public WordByteRecord()
	{
	}

	public WordByteRecord(ushort word, byte flag)
	{
	    this.word = word;
	    this.flag = flag;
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
        // Flag is written as a raw byte, so any value from 0 to 255 passes through unchanged;
        // nothing limits it to the FlagState values.
        offset = BigEndianCodec.WriteByte(buffer, offset, Flag);
        return offset;
    }

    public static WordByteRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static WordByteRecord FromBytesAt(byte[] bytes, int offset)
    {
        WordByteRecord record = new WordByteRecord();
        record.ReadPacket(bytes, offset);
        return record;
    }

    public int ReadPacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out word);
        offset = BigEndianCodec.ReadByte(buffer, offset, out flag);
        return offset;
    }

    public int PacketLength()
    {
        int length = 0;
        length += (2);
        length += (1);
        return length;
    }

    /// <summary>
    /// Formats Word and Flag with the same two format ids that WordByteArrayRecord uses for its
    /// word and its byte-sized fields.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(23520);
        text += StringLookup.GetString(23326) + Word.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(23506);
        text += StringLookup.GetString(23326) + Flag.ToString(StringLookup.GetString(23495));
        text += StringLookup.GetString(24020);
        return text;
    }
}
