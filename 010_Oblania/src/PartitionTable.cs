/*
 * Holds a count byte and an array of up to eight memory partitions, and encodes the count followed
 * by the first count entries, each through its own serialize. The default constructor fills all
 * eight slots with empty partitions so that deserialize can decode into them in place.
 * serialLength walks the same entries as serialize. The count byte itself is written as stored, so
 * a count of 10 is written as 10 while only eight entries follow.
 */
using System;

/** Pulling the Memory Partion information */
public class PartitionTable : SerializableBase
{
    /// <summary>
    /// The most entries the table holds; serialize, deserialize and the length stop at it.
    /// </summary>
    public const uint MaxPartitions = 8u;

    /** The number of valid partitions in the list */
    private byte partitionCount;

    /** One entry for each region */
    private MemoryPartition[] partitions;

    public byte PartitionCount
    {
        get
        {
            return partitionCount;
        }
        set
        {
            partitionCount = value;
        }
    }

    public MemoryPartition[] Partitions
    {
        get
        {
            return partitions;
        }
        set
        {
            partitions = value;
        }
    }

    public PartitionTable()
    {
        partitions = new MemoryPartition[MaxPartitions];
        for (int index = 0; index < Partitions.Length; index++)
        {
            // Each slot is created up front; deserialize reuses these objects rather than
            // allocating new ones.
            Partitions[index] = new MemoryPartition();
        }
    }

    /// <summary>
    /// The array is kept as given. serialize and serialLength index it up to min(PartitionCount, 8)
    /// - 1, so it needs at least that many non-null entries.
    /// </summary>
    public PartitionTable(byte partitionCountValue, MemoryPartition[] partitionsValue)
    {
        partitionCount = partitionCountValue;
        partitions = partitionsValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, PartitionCount);
        // A count of 0 writes only the count byte; a count of 3 writes the byte and then entries
        // 0, 1 and 2.
        for (int index = 0; index < PartitionCount && index < MaxPartitions; index++)
        {
            _cgen_offset = Partitions[index].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static PartitionTable FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static PartitionTable FromBytesAt(byte[] data, int offset)
    {
        PartitionTable val = new PartitionTable();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The count is read first because it decides how many entries follow.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out partitionCount);
        for (int index = 0; index < PartitionCount && index < MaxPartitions; index++)
        {
            _cgen_offset = Partitions[index].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length++;
        // Adds each sent entry's own length, because each entry's type width comes from its codec.
        for (int index = 0; index < PartitionCount && index < MaxPartitions; index++)
        {
            length = length + Partitions[index].serialLength();
        }
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "num: ";
        text = text + "0x" + PartitionCount.ToString("x2");
        text = text + ", ";
        text = text + "partitions: ";
        string separator = "[";
        // Printing is bounded by the array length rather than by MaxPartitions.
        for (int index = 0; index < PartitionCount && index < Partitions.Length; index++)
        {
            text = text + separator;
            text = text + Partitions[index].ToString();
            separator = ", ";
        }
        text = text + "]";
        text = text + "}\n";
        return text;
    }
}
