/// <summary>
/// Wraps a single LengthPrefixedBuffer and hands all serialization to it, so this packet's bytes
/// are exactly the buffer's bytes. ToBytes gets the array size from the buffer's GetSize and writes
/// through its WriteTo. FromBytesAt reads into the buffer that the default constructor creates.
/// </summary>
public class EnvelopePacket: IMatrixSerializer
{
    private LengthPrefixedBuffer m_header;

    public LengthPrefixedBuffer Header
    {
        get
        {
            return m_header;
        }
        set
        {
            m_header = value;
        }
    }

    public EnvelopePacket()
    {
        // ReadMatrix calls Header.ReadFrom, so the default instance needs a buffer to read into.
        m_header = new LengthPrefixedBuffer();
    }

    public EnvelopePacket(LengthPrefixedBuffer header)
    {
        m_header = header;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = Header.WriteTo(bytes, index);
        return index;
    }

    public static EnvelopePacket FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static EnvelopePacket FromBytesAt(byte[] bytes, int index)
    {
        EnvelopePacket message = new EnvelopePacket();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = Header.ReadFrom(bytes, index);
        return index;
    }

    public int MatrixLength()
    {
        int size = 0;
        // The size is whatever the header reports. ToBytes depends on this matching what
        // Header.WriteTo writes.
        size += Header.GetSize();
        return size;
    }

    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(91511);
        result += Header.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
