/*
 * Packs a count byte, up to five 16-bit values and up to five EuiAddress records into bytes in
 * that order and reads them back, ending right after the last record. The value list and the
 * record list share one count, so each is written and read min(ItemCount, 5) times. serialLength
 * must agree with serialize because ToBytes allocates exactly its result. FromBytesAt depends on
 * the arrays the default constructor prepares.
 */
using System;

public class ShortArrayBlock : IRecordSerializer {
    public const uint ValueCapacity = 5u;
    public const uint ItemCapacity = 5u;
    private byte itemCount;
    private ushort[] shortValues;
    private EuiAddress[] records;
    public byte ItemCount {
        get { return itemCount; }
        set { itemCount = value; }

    }
    public ushort[] ShortValues {
        get { return shortValues; }
        set { shortValues = value; }

    }
    public EuiAddress[] Records {
        get { return records; }
        set { records = value; }

    }
    /// <summary>
    /// Every record slot is created up front because deserialize calls ReadFrom on existing records
    /// instead of constructing them.
    /// </summary>
    public ShortArrayBlock() {
        shortValues = new ushort[5];
        records = new EuiAddress[5];
        for (int i = 0; i < Records.Length; i++) {
            Records[i] = new EuiAddress();
        }
    }
    /// <summary>
    /// The arrays are kept as given, and each needs at least min(itemCount, 5) entries or indexing
    /// throws IndexOutOfRangeException.
    /// </summary>
    public ShortArrayBlock(byte itemCount, ushort[] shortValues, EuiAddress[] records) {
        this.itemCount = itemCount;
        this.shortValues = shortValues;
        this.records = records;

    }

    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// All values come before any record. The count byte is written as stored, even above 5.
    /// Returns the offset just past the last record.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ItemCount);
        for (int i = 0; i < ItemCount && i < 5; ++i) {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ShortValues[i]);
        }
        for (int j = 0; j < ItemCount && j < 5; ++j) {
            _cgen_offset = Records[j].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }

    public static ShortArrayBlock FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// The end offset is discarded; call deserialize directly to keep reading after the block.
    /// </summary>
    public static ShortArrayBlock FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        ShortArrayBlock block = new ShortArrayBlock();
        block.deserialize(_cgen_src, _cgen_offset);
        return block;
    }
    /// <summary>
    /// Reads back in serialize's order, stopping at five of each even when the count byte is
    /// larger.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.itemCount);
        for (int _i = 0; _i < ItemCount && _i < 5; ++_i) {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.shortValues[_i]);
        }
        for (int _i = 0; _i < ItemCount && _i < 5; ++_i) {
            _cgen_offset = Records[_i].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int size = 0;
        size += 1;
        // Example: ItemCount 2 gives 1 + 4 + two record sizes; ItemCount 8 is capped to 1 + 10 +
        // five record sizes.
        size += (int)System.Math.Min(ItemCount, ValueCapacity) * 2;
        for (int i = 0; i < ItemCount && i < 5; ++i) {
            size += Records[i].GetSize();
        }
        return size;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(32190);
        result = result + StringLookup.GetString(23326) + ItemCount.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(32155);
        string valueSeparator = StringLookup.GetString(23497);
        // The text form walks ItemCount entries under the same cap of 5.
        for (int i = 0; i < ItemCount && i < 5; i++) {
            result += valueSeparator;
          result = result + StringLookup.GetString(23326) + ShortValues[i].ToString(StringLookup.GetString(23325));
            valueSeparator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(32728);
        string recordSeparator = StringLookup.GetString(23497);
        for (int j = 0; j < ItemCount && j < 5; j++) {
            result += recordSeparator;
            result += Records[j].ToString();
            recordSeparator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
