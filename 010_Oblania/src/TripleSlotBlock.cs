/// <summary>
/// Holds a count byte and up to three ByteBlock2 slots. It writes the count and then min(ItemCount,
/// 3) slots, and reads them back the same way. Each slot encodes and sizes itself, so serialLength
/// adds 1 for the count plus each used slot's GetSize, which ToBytes uses to allocate an exact
/// buffer. The default constructor creates all three slots because deserialize calls ReadFrom on
/// existing slots.
/// </summary>
public class TripleSlotBlock : IRecordSerializer {
    public const uint SlotCapacity = 3u;
    private byte itemCount;
    private ByteBlock2[] slots;
    public byte ItemCount {
        get { return itemCount; }
        set { itemCount = value; }

    }
    public ByteBlock2[] Slots {
        get { return slots; }
        set { slots = value; }

    }
    public TripleSlotBlock() {
        slots = new ByteBlock2[3];
        for (int i = 0; i < Slots.Length; i++) {
            Slots[i] = new ByteBlock2();
        }
    }
    /// <summary>
    /// The array is kept as given and needs at least min(itemCount, 3) non-null slots, or the codec
    /// and ToString throw.
    /// </summary>
    public TripleSlotBlock(byte itemCount, ByteBlock2[] slots) {
        this.itemCount = itemCount;
        this.slots = slots;

    }

    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// The count byte goes out as stored, even above 3, while at most three slots follow it.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ItemCount);
        for (int i = 0; i < ItemCount && i < 3; ++i) {
            _cgen_offset = Slots[i].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static TripleSlotBlock FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// Drops the end offset; use deserialize when the following bytes must be read.
    /// </summary>
    public static TripleSlotBlock FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        TripleSlotBlock block = new TripleSlotBlock();
        block.deserialize(_cgen_src, _cgen_offset);
        return block;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.itemCount);
        for (int _i = 0; _i < ItemCount && _i < 3; ++_i) {
            _cgen_offset = Slots[_i].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int size = 0;
        size += 1;
        // Example: ItemCount 0 gives just 1 byte; ItemCount 5 is capped to 1 plus the sizes of the
        // three slots.
        for (int i = 0; i < ItemCount && i < 3; ++i) {
            size += Slots[i].GetSize();
        }
        return size;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(20768);
        result = result + StringLookup.GetString(23326) + ItemCount.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(32720);
        string separator = StringLookup.GetString(23497);
        // This loop caps at 3, like the codec loops.
        for (int i = 0; i < ItemCount && i < 3; i++) {
            result += separator;
            result += Slots[i].ToString();
            separator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
