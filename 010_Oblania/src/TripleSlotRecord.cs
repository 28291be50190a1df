/// <summary>
/// Serializes a count byte followed by as many ByteBlock2 slots as the count allows, up to three,
/// and parses the same layout back into the default instance's slots. ToBytes relies on
/// serialLength, which counts 1 byte plus each used slot's GetSize, matching exactly what serialize
/// writes. The default constructor creates all three slots so that deserialize has objects to call
/// ReadFrom on.
/// </summary>
public class TripleSlotRecord : IRecordSerializer {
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
    public TripleSlotRecord() {
        slots = new ByteBlock2[3];
        for (int i = 0; i < Slots.Length; i++) {
            Slots[i] = new ByteBlock2();
        }
    }
    /// <summary>
    /// Stores the count and array unchanged. Fewer than min(itemCount, 3) slots, or a null among
    /// them, makes serialize, serialLength and ToString throw.
    /// </summary>
    public TripleSlotRecord(byte itemCount, ByteBlock2[] slots) {
        this.itemCount = itemCount;
        this.slots = slots;

    }

    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ItemCount);
        for (int i = 0; i < ItemCount && i < 3; ++i) {
            _cgen_offset = Slots[i].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static TripleSlotRecord FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    public static TripleSlotRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        TripleSlotRecord record = new TripleSlotRecord();
        record.deserialize(_cgen_src, _cgen_offset);
        return record;
    }
    /// <summary>
    /// A count byte above 3 is kept in ItemCount, but only three slots are read, so the returned
    /// offset sits right after the third slot.
    /// </summary>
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
        // Example: ItemCount 2 gives 1 + two slot sizes; ItemCount 255 still stops after three
        // slots.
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
        // The text loop is bounded by ItemCount and by the three-slot capacity.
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
