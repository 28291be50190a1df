/// <summary>
/// Carries one status byte and converts it to and from a one-byte array. ToBytes gets the size from
/// MatrixLength and fills the array with WriteMatrix. FromBytesAt fills a default instance through
/// ReadMatrix at the given offset.
/// </summary>
public class StatusPacket: IMatrixSerializer
{
    private byte m_status;

    public byte Status
    {
        get
        {
            return m_status;
        }
        set
        {
            m_status = value;
        }
    }

    /// <summary>
    /// Status starts at zero until it is set or read.
    /// </summary>
    public StatusPacket()
    {
    }

    public StatusPacket(byte status)
    {
        m_status = status;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        // The returned index is the start plus 1, so a caller can append further data right after
        // it.
        index = BigEndianCodec.WriteByte(bytes, index, Status);
        return index;
    }

    public static StatusPacket FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static StatusPacket FromBytesAt(byte[] bytes, int index)
    {
        StatusPacket message = new StatusPacket();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_status);
        return index;
    }

    public int MatrixLength()
    {
        int size = 0;
        // Always 1 byte.
        size += 1;
        // m_status
        return size;
    }

    public override string ToString()
    {
        // Wraps the status value, formatted by a looked-up format string, between looked-up
        // strings.
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(22354);
        result += StringLookup.GetString(23326) + Status.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
