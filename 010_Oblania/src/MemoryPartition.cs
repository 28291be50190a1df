/** One partition of FW memory */
public class MemoryPartition : SerializableBase
{
    /** Which partition */
    private EnumCodec.TMemoryPartionType memoryType;

    /** Address of first byte */
    private uint startAddress;

    /** Size of partition */
    private uint sizeInBytes;

    public EnumCodec.TMemoryPartionType MemoryType
    {
        get
        {
            return memoryType;
        }
        set
        {
            memoryType = value;
        }
    }

    public uint StartAddress
    {
        get
        {
            return startAddress;
        }
        set
        {
            startAddress = value;
        }
    }

    public uint SizeInBytes
    {
        get
        {
            return sizeInBytes;
        }
        set
        {
            sizeInBytes = value;
        }
    }

    public MemoryPartition()
    {
    }

    /// <summary>
    /// Keeps the three values as given; the type, address and size are not checked here.
    /// </summary>
    public MemoryPartition(EnumCodec.TMemoryPartionType memoryTypeValue, uint startAddressValue, uint sizeInBytesValue)
    {
        memoryType = memoryTypeValue;
        startAddress = startAddressValue;
        sizeInBytes = sizeInBytesValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// Writes the partition type, then the start address and size as four bytes each.
    /// PartitionTable calls this for each entry with a shared offset, so the returned end offset is
    /// where the next partition begins.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteMemoryPartitionType(_cgen_dest, _cgen_offset, this.MemoryType);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.StartAddress);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.SizeInBytes);
        return _cgen_offset;
    }

    public static MemoryPartition FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static MemoryPartition FromBytesAt(byte[] data, int offset)
    {
        MemoryPartition val = new MemoryPartition();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads in the order serialize writes, taking the type's width from EnumCodec.
        _cgen_offset = EnumCodec.ReadMemoryPartitionType(_cgen_src, _cgen_offset, out this.memoryType);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.startAddress);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.sizeInBytes);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // The length is the type codec's size plus eight. If that size were one byte, each
        // partition would take nine, and a table of three would take 1 + 27 bytes.
        length = length + EnumCodec.SizeOfMemoryPartitionType(this.MemoryType);
        length = length + 4;
        length = length + 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "type: ";
        text = text + MemoryType.ToString();
        text = text + ", ";
        text = text + "startAddr: ";
        // Addresses and sizes print as eight hex digits, so 4096 becomes 0x00001000.
        text = text + "0x" + StartAddress.ToString("x8");
        text = text + ", ";
        text = text + "sizeInBytes: ";
        text = text + "0x" + SizeInBytes.ToString("x8");
        // The trailing newline stays when PartitionTable prints its entries, so each entry ends a
        // line.
        text = text + "}\n";
        return text;
    }
}
