/// <summary>
/// Holds two single-byte fields followed by a nested PacketHeader2 body, and converts them to and
/// from a flat byte array. ToBytes gets the array size from MatrixLength and fills the array with
/// WriteMatrix. FromBytes and FromBytesAt fill a default instance with ReadMatrix. Both directions
/// use one field order: First, Second, then Body. Each step's returned index becomes the start of
/// the next step.
/// </summary>
public class CompositePacket2: IMatrixSerializer
{
    private byte m_first;
    private byte m_second;
    private PacketHeader2 m_body;

    public byte First
    {
        get
        {
            return m_first;
        }
        set
        {
            m_first = value;
        }
    }

    public byte Second
    {
        get
        {
            return m_second;
        }
        set
        {
            m_second = value;
        }
    }

    public PacketHeader2 Body
    {
        get
        {
            return m_body;
        }
        set
        {
            m_body = value;
        }
    }

    public CompositePacket2()
    {
        // ReadMatrix calls Body.ReadFrom, so the default instance must already hold a body to
        // fill. The three-argument constructor stores whatever body it is given.
        m_body = new PacketHeader2();
    }

    public CompositePacket2(byte first, byte second, PacketHeader2 body)
    {
        m_first = first;
        m_second = second;
        m_body = body;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteByte(bytes, index, First);
        index = BigEndianCodec.WriteByte(bytes, index, Second);
        // The body writes itself starting right after the two leading bytes. The index it returns,
        // past its own data, becomes this method's result.
        index = Body.WriteTo(bytes, index);
        return index;
    }

    public static CompositePacket2 FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static CompositePacket2 FromBytesAt(byte[] bytes, int index)
    {
        CompositePacket2 message = new CompositePacket2();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_first);
        index = BigEndianCodec.ReadByte(bytes, index, out m_second);
        index = Body.ReadFrom(bytes, index);
        return index;
    }

    public int MatrixLength()
    {
        // The size is two bytes for First and Second plus whatever the body reports. ToBytes
        // relies on this total matching what WriteMatrix actually writes.
        int size = 0;
        size += 1;
        // m_first
        size += 1;
        // m_second
        size += Body.GetSerializedSize();
        return size;
    }

    public override string ToString()
    {
        // Builds the text from strings fetched by number from StringLookup. The byte fields are
        // formatted with a looked-up format string, and the body's own ToString is inserted near
        // the end.
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(31161);
        result += StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91249);
        result += StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91268);
        result += Body.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
