/*
 * Packs a type byte, a flags byte and a 16-bit length into a fixed four-byte layout and reads it
 * back. ToBytes allocates MatrixLength bytes and fills them through WriteMatrix. FromBytesAt fills
 * a fresh instance through ReadMatrix, starting at a given offset. Both directions visit the
 * fields in the same order and pass each returned index to the next call. The final result is the
 * offset just past the record.
 */
using System;

public class ControlPacket: IMatrixSerializer
{
    private byte m_type;
    private byte m_flags;
    private ushort m_length;

    public byte Type
    {
        get
        {
            return m_type;
        }
        set
        {
            m_type = value;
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

    public ushort Length
    {
        get
        {
            return m_length;
        }
        set
        {
            m_length = value;
        }
    }

    /// <summary>
    /// Leaves all three fields at zero. FromBytesAt creates its instance with this constructor and
    /// then overwrites every field.
    /// </summary>
    public ControlPacket()
    {
    }

    public ControlPacket(byte type, byte flags, ushort length)
    {
        m_type = type;
        m_flags = flags;
        m_length = length;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteByte(bytes, index, Type);
        index = BigEndianCodec.WriteByte(bytes, index, Flags);
        // Length takes two bytes, so the returned index is the start index plus 4.
        index = BigEndianCodec.WriteUInt16(bytes, index, Length);
        return index;
    }

    public static ControlPacket FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ControlPacket FromBytesAt(byte[] bytes, int index)
    {
        ControlPacket message = new ControlPacket();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_type);
        index = BigEndianCodec.ReadByte(bytes, index, out m_flags);
        // Fields are read straight into the backing fields, not through the properties. Example:
        // reading at index 10 consumes offsets 10 to 13 and returns 14.
        index = BigEndianCodec.ReadUInt16(bytes, index, out m_length);
        return index;
    }

    public int MatrixLength()
    {
        int size = 0;
        size += 1;
        // m_type
        size += 1;
        // m_flags
        size += 2;
        // m_length
        return size;
    }

    public override string ToString()
    {
        // Joins looked-up strings with each field's value. Length uses a different looked-up
        // format string from the two byte fields.
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(31161);
        result += StringLookup.GetString(23326) + Type.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91249);
        result += StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91140);
        result += StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(24020);
        return result;
    }
}
