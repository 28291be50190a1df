/*
 * Serializes a fixed header of seven numeric fields followed by a variable run of payload bytes.
 * The payload count comes from DataLength and is capped at 64. The header is 13 bytes: four single
 * bytes, two 16-bit values plus the 16-bit DataLength, and one 32-bit timestamp. WriteMatrix,
 * ReadMatrix and MatrixLength all apply the same cap, so the array ToBytes allocates matches
 * exactly what WriteMatrix writes. FromBytesAt reads into a default instance, whose 64-byte buffer
 * receives the payload.
 */
using System;

public class DataPacket3: IMatrixSerializer
{
    /// <summary>
    /// Upper bound on the number of payload bytes carried. MatrixLength and ToString use this
    /// constant, but the read and write loops use the literal 64, so all of these must change
    /// together.
    /// </summary>
    public const uint MaxDataLength = 64u;
    private byte m_command;
    private byte m_version;
    private ushort m_id;
    private byte m_mode;
    private uint m_timestamp;
    private ushort m_reference;
    private ushort m_dataLength;
    private byte[] m_data;

    public byte Command
    {
        get
        {
            return m_command;
        }
        set
        {
            m_command = value;
        }
    }

    public byte Version
    {
        get
        {
            return m_version;
        }
        set
        {
            m_version = value;
        }
    }

    public ushort Id
    {
        get
        {
            return m_id;
        }
        set
        {
            m_id = value;
        }
    }

    public byte Mode
    {
        get
        {
            return m_mode;
        }
        set
        {
            m_mode = value;
        }
    }

    public uint Timestamp
    {
        get
        {
            return m_timestamp;
        }
        set
        {
            m_timestamp = value;
        }
    }

    public ushort Reference
    {
        get
        {
            return m_reference;
        }
        set
        {
            m_reference = value;
        }
    }

    public ushort DataLength
    {
        get
        {
            return m_dataLength;
        }
        set
        {
            m_dataLength = value;
        }
    }

    public byte[] Data
    {
        get
        {
            return m_data;
        }
        set
        {
            m_data = value;
        }
    }

    public DataPacket3()
    {
        // A 64-byte buffer is allocated so ReadMatrix can store up to the maximum payload. The
        // eight-argument constructor keeps the caller's array as given instead.
        m_data = new byte[64];
    }

    public DataPacket3(byte command, byte version, ushort id, byte mode, uint timestamp, ushort reference, ushort dataLength, byte[] data)
    {
        m_command = command;
        m_version = version;
        m_id = id;
        m_mode = mode;
        m_timestamp = timestamp;
        m_reference = reference;
        m_dataLength = dataLength;
        m_data = data;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteByte(bytes, index, Command);
        index = BigEndianCodec.WriteByte(bytes, index, Version);
        index = BigEndianCodec.WriteUInt16(bytes, index, Id);
        index = BigEndianCodec.WriteByte(bytes, index, Mode);
        index = BigEndianCodec.WriteUInt32(bytes, index, Timestamp);
        index = BigEndianCodec.WriteUInt16(bytes, index, Reference);
        index = BigEndianCodec.WriteUInt16(bytes, index, DataLength);
        // Only the first min(DataLength, 64) bytes of Data are written. Example: a DataLength of
        // 100 still writes 100 in the length field above, but only 64 payload bytes follow. A
        // DataLength of 0 writes no payload bytes.
        for (int i = 0; i < DataLength && i < 64; i++)
        {
            index = BigEndianCodec.WriteByte(bytes, index, Data[i]);
        }
        return index;
    }

    public static DataPacket3 FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static DataPacket3 FromBytesAt(byte[] bytes, int index)
    {
        DataPacket3 message = new DataPacket3();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_command);
        index = BigEndianCodec.ReadByte(bytes, index, out m_version);
        index = BigEndianCodec.ReadUInt16(bytes, index, out m_id);
        index = BigEndianCodec.ReadByte(bytes, index, out m_mode);
        index = BigEndianCodec.ReadUInt32(bytes, index, out m_timestamp);
        index = BigEndianCodec.ReadUInt16(bytes, index, out m_reference);
        // DataLength must be read before the loop below, because it sets how many payload bytes
        // follow.
        index = BigEndianCodec.ReadUInt16(bytes, index, out m_dataLength);
        for (int i = 0; i < DataLength && i < 64; i++)
        {
            // Each payload byte is stored into m_data in place. Array slots past the read count
            // keep whatever they held before.
            index = BigEndianCodec.ReadByte(bytes, index, out m_data[i]);
        }
        return index;
    }

    public int MatrixLength()
    {
        int size = 0;
        size += 1;
        // m_command
        size += 1;
        // m_version
        size += 2;
        // m_id
        size += 1;
        // m_mode
        size += 4;
        // m_timestamp
        size += 2;
        // m_reference
        size += 2;
        // m_dataLength
        size += (int)Math.Min(DataLength, MaxDataLength) * 1;
        // m_data[64]
        return size;
    }

    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(31161);
        result += StringLookup.GetString(23326) + Command.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91249);
        result += StringLookup.GetString(23326) + Version.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91140);
        result += StringLookup.GetString(23326) + Id.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91363);
        result += StringLookup.GetString(23326) + Mode.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91346);
        result += StringLookup.GetString(23326) + Timestamp.ToString(StringLookup.GetString(23549));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91333);
        result += StringLookup.GetString(23326) + Reference.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91336);
        result += StringLookup.GetString(23326) + DataLength.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(22051);
        string delimiter = StringLookup.GetString(23497);
        // The first payload byte is preceded by one looked-up string and each later byte by a
        // different one. The loop uses the same cap as serialization.
        for (int i = 0; i < DataLength && i < MaxDataLength; i++)
        {
            result += delimiter;
            result += StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495));
            delimiter = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
