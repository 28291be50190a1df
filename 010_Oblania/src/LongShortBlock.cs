/*
 * Stores a count byte followed by up to 45 16-bit values, converting them to and from bytes in
 * that order. serialLength caps the count at 45 just as the codec loops do, so ToBytes can
 * allocate an exact buffer before serialize fills it. FromBytesAt relies on the default 45-element
 * array that deserialize writes into.
 */
using System;

public class LongShortBlock : IRecordSerializer {
    public const uint ShortCapacity = 45u;
    private byte itemCount;
    private ushort[] shortValues;
    public byte ItemCount {
        get { return itemCount; }
        set { itemCount = value; }

    }
    public ushort[] ShortValues {
        get { return shortValues; }
        set { shortValues = value; }

    }
    public LongShortBlock() {
        shortValues = new ushort[45];
    }
    /// <summary>
    /// The array is stored as given and must hold at least min(itemCount, 45) values, or serialize
    /// and ToString throw IndexOutOfRangeException.
    /// </summary>
    public LongShortBlock(byte itemCount, ushort[] shortValues) {
        this.itemCount = itemCount;
        this.shortValues = shortValues;

    }

    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// The count byte is written unchanged even above 45, while at most 45 values follow it.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ItemCount);
        for (int i = 0; i < ItemCount && i < 45; ++i) {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ShortValues[i]);
        }
        return _cgen_offset;
    }

    public static LongShortBlock FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    public static LongShortBlock FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        LongShortBlock block = new LongShortBlock();
        block.deserialize(_cgen_src, _cgen_offset);
        return block;
    }
    /// <summary>
    /// Reads at most 45 values even when the count byte is higher, matching how serialize wrote
    /// them.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.itemCount);
        for (int _i = 0; _i < ItemCount && _i < 45; ++_i) {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.shortValues[_i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int size = 0;
        size += 1;
        // Example: ItemCount 10 gives 1 + 20 = 21 bytes; ItemCount 200 is capped to 1 + 90 = 91
        // bytes, the largest possible block.
        size += (int)System.Math.Min(ItemCount, ShortCapacity) * 2;
        return size;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(32190);
        result = result + StringLookup.GetString(23326) + ItemCount.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(32155);
        string separator = StringLookup.GetString(23497);
        // The text form uses ItemCount with the cap of 45.
        for (int i = 0; i < ItemCount && i < 45; i++) {
            result += separator;
            result = result + StringLookup.GetString(23326) + ShortValues[i].ToString(StringLookup.GetString(23325));
            separator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
