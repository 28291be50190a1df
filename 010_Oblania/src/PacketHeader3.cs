/*
 * Encodes four fields (channel, priority, a 16-bit sequence and flags) into a fixed five-byte
 * layout and decodes them back. ToBytes allocates MatrixLength bytes and fills them through
 * WriteMatrix. FromBytes and FromBytesAt create an empty instance and fill it through ReadMatrix.
 * Writing and reading follow one fixed order, with the two-byte sequence between priority and
 * flags. Each helper call returns the index where the next field starts.
 */
using System;

public class PacketHeader3: IMatrixSerializer
{
    private byte m_channel;
    private byte m_priority;
    private ushort m_sequence;
    private byte m_flags;

    public byte Channel
    {
        get
        {
            return m_channel;
        }
        set
        {
            m_channel = value;
        }
    }

    public byte Priority
    {
        get
        {
            return m_priority;
        }
        set
        {
            m_priority = value;
        }
    }

    public ushort Sequence
    {
        get
        {
            return m_sequence;
        }
        set
        {
            m_sequence = value;
        }
    }

    public byte Flags
    {
        get
        {
            return m_flags;
        }
        set
        {
            m_flags = value;
        }
    }

    /// <summary>
    /// All fields start at zero. This is the instance that FromBytesAt fills.
    /// </summary>
    public PacketHeader3()
    {
    }

    public PacketHeader3(byte channel, byte priority, ushort sequence, byte flags)
    {
        m_channel = channel;
        m_priority = priority;
        m_sequence = sequence;
        m_flags = flags;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteByte(bytes, index, Channel);
        index = BigEndianCodec.WriteByte(bytes, index, Priority);
        index = BigEndianCodec.WriteUInt16(bytes, index, Sequence);
        // Flags comes after the two-byte sequence, so it lands at the start index plus 4.
        index = BigEndianCodec.WriteByte(bytes, index, Flags);
        return index;
    }

    public static PacketHeader3 FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static PacketHeader3 FromBytesAt(byte[] bytes, int index)
    {
        PacketHeader3 message = new PacketHeader3();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_channel);
        index = BigEndianCodec.ReadByte(bytes, index, out m_priority);
        index = BigEndianCodec.ReadUInt16(bytes, index, out m_sequence);
        index = BigEndianCodec.ReadByte(bytes, index, out m_flags);
        // The returned index is the start plus 5, which lets a caller continue reading a following
        // record from the same array.
        return index;
    }

    public int MatrixLength()
    {
        // 1 + 1 + 2 + 1 = 5 bytes.
        int size = 0;
        size += 1;
        // m_channel
        size += 1;
        // m_priority
        size += 2;
        // m_sequence
        size += 1;
        // m_flags
        return size;
    }

    public override string ToString()
    {
        // Each field is appended as a looked-up prefix plus its value formatted with a looked-up
        // format string. Sequence uses a different format string from the byte fields.
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(31161);
        result += StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91249);
        result += StringLookup.GetString(23326) + Priority.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91140);
        result += StringLookup.GetString(23326) + Sequence.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91382);
        result += StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
