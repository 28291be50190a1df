/// <summary>
/// Holds a low byte and a high byte and converts them to and from a two-byte array, low byte first.
/// ToBytes gets the array size from MatrixLength and fills it with WriteMatrix. FromBytesAt creates
/// an empty instance and fills it with ReadMatrix at the given offset. No ordering between the two
/// values is checked, so any pair is written and read as given.
/// </summary>
public class RangePacket: IMatrixSerializer
{
    private byte m_low;
    private byte m_high;

    public byte Low
    {
        get
        {
            return m_low;
        }
        set
        {
            m_low = value;
        }
    }

    public byte High
    {
        get
        {
            return m_high;
        }
        set
        {
            m_high = value;
        }
    }

    /// <summary>
    /// Both bytes stay zero until ReadMatrix or the setters change them.
    /// </summary>
    public RangePacket()
    {
    }

    public RangePacket(byte low, byte high)
    {
        m_low = low;
        m_high = high;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteByte(bytes, index, Low);
        // High is written directly after Low, so the returned index is the start plus 2.
        index = BigEndianCodec.WriteByte(bytes, index, High);
        return index;
    }

    public static RangePacket FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static RangePacket FromBytesAt(byte[] bytes, int index)
    {
        RangePacket message = new RangePacket();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_low);
        // Example: reading at index 6 consumes offsets 6 and 7 and returns 8.
        index = BigEndianCodec.ReadByte(bytes, index, out m_high);
        return index;
    }

    public int MatrixLength()
    {
        // Fixed size: 1 + 1 = 2 bytes.
        int size = 0;
        size += 1;
        // m_low
        size += 1;
        // m_high
        return size;
    }

    public override string ToString()
    {
        // Joins looked-up strings with both values, each formatted by the same looked-up format
        // string.
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(31161);
        result += StringLookup.GetString(23326) + Low.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91249);
        result += StringLookup.GetString(23326) + High.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
