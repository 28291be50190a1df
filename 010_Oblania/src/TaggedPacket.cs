/// <summary>
/// Encodes a tag byte and a 16-bit size into a fixed three-byte record and decodes it back. ToBytes
/// gets the array size from MatrixLength and fills it with WriteMatrix. FromBytesAt fills a fresh
/// instance through ReadMatrix starting at the given offset. Both directions handle the tag first
/// and the size second, and each returns the index just past the record.
/// </summary>
public class TaggedPacket: IMatrixSerializer
{
    private byte m_tag;
    private ushort m_size;

    public byte Tag
    {
        get
        {
            return m_tag;
        }
        set
        {
            m_tag = value;
        }
    }

    public ushort Size
    {
        get
        {
            return m_size;
        }
        set
        {
            m_size = value;
        }
    }

    /// <summary>
    /// Both fields start at zero. FromBytesAt overwrites them.
    /// </summary>
    public TaggedPacket()
    {
    }

    public TaggedPacket(byte tag, ushort size)
    {
        m_tag = tag;
        m_size = size;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteByte(bytes, index, Tag);
        // Size takes two bytes after the one-byte tag, so the returned index is the start plus 3.
        index = BigEndianCodec.WriteUInt16(bytes, index, Size);
        return index;
    }

    public static TaggedPacket FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static TaggedPacket FromBytesAt(byte[] bytes, int index)
    {
        TaggedPacket message = new TaggedPacket();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_tag);
        // Example: reading at index 4 takes the tag from offset 4 and the size from offsets 5 and
        // 6, then returns 7.
        index = BigEndianCodec.ReadUInt16(bytes, index, out m_size);
        return index;
    }

    public int MatrixLength()
    {
        // Fixed size: 1 + 2 = 3 bytes.
        int size = 0;
        size += 1;
        // m_tag
        size += 2;
        // m_size
        return size;
    }

    public override string ToString()
    {
        // Tag and Size are formatted with different looked-up format strings and joined with
        // looked-up labels.
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(22354);
        result += StringLookup.GetString(23326) + Tag.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91285);
        result += StringLookup.GetString(23326) + Size.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(24020);
        return result;
    }
}
