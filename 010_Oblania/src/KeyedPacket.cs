/*
 * Serializes an index byte followed by a fixed 16-byte key, giving a 17-byte record. ToBytes gets
 * the size from MatrixLength and fills the array with WriteMatrix. FromBytesAt creates an
 * instance, whose constructor allocates the 16-byte key, and then fills it with ReadMatrix. The
 * key length is fixed, so no length field is written.
 */
using System;

public class KeyedPacket: IMatrixSerializer
{
    /// <summary>
    /// Declared key size. The loops and MatrixLength use the literal 16 rather than this constant.
    /// </summary>
    public const uint KeyLength = 16u;
    private byte m_index;
    private byte[] m_key;

    public byte Index
    {
        get
        {
            return m_index;
        }
        set
        {
            m_index = value;
        }
    }

    public byte[] Key
    {
        get
        {
            return m_key;
        }
        set
        {
            m_key = value;
        }
    }

    public KeyedPacket()
    {
        // ReadMatrix writes into m_key one element at a time, so the default instance needs the
        // full 16-byte array in place.
        m_key = new byte[16];
    }

    public KeyedPacket(byte index, byte[] key)
    {
        m_index = index;
        m_key = key;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteByte(bytes, index, Index);
        // Exactly 16 key bytes are written, one per call, so Key must hold at least 16 elements.
        for (int i = 0; i < 16; i++)
        {
            index = BigEndianCodec.WriteByte(bytes, index, Key[i]);
        }
        return index;
    }

    public static KeyedPacket FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static KeyedPacket FromBytesAt(byte[] bytes, int index)
    {
        KeyedPacket message = new KeyedPacket();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_index);
        for (int i = 0; i < 16; i++)
        {
            index = BigEndianCodec.ReadByte(bytes, index, out m_key[i]);
        }
        return index;
    }

    public int MatrixLength()
    {
        int size = 0;
        // 1 + 16 = 17 bytes, the same for every instance.
        size += 1;
        // m_index
        size += 16 * 1;
        // m_key[16]
        return size;
    }

    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(22354);
        result += StringLookup.GetString(23326) + Index.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91323);
        string delimiter = StringLookup.GetString(23497);
        // Appends each key byte after a looked-up separator. The separator before the first byte
        // differs from the one used for the rest.
        for (int i = 0; i < 16; i++)
        {
            result += delimiter;
            result += StringLookup.GetString(23326) + Key[i].ToString(StringLookup.GetString(23495));
            delimiter = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
