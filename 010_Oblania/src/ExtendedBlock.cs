/*
 * Packs a count byte, up to five 16-bit values, up to five EuiAddress records and a trailer byte
 * into bytes in that order, and reads them back. ToBytes sizes its buffer with serialLength before
 * calling serialize, so both must walk the same capped count. FromBytesAt fills a default instance
 * through deserialize. ToString builds its text from fragments fetched by number from
 * StringLookup.
 */
using System;

public class ExtendedBlock : IRecordSerializer {
    public const uint ValueCapacity = 5u;
    public const uint ItemCapacity = 5u;
    private byte itemCount;
    private ushort[] shortValues;
    private EuiAddress[] records;
    private byte trailer;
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
    public byte Trailer {
        get { return trailer; }
        set { trailer = value; }

    }
    /// <summary>
    /// Both arrays get the full capacity and every record slot is filled, because deserialize reads
    /// into existing elements and calls ReadFrom on existing records.
    /// </summary>
    public ExtendedBlock() {
        shortValues = new ushort[5];
        records = new EuiAddress[5];
        for (int i = 0; i < Records.Length; i++) {
            Records[i] = new EuiAddress();
        }
    }
    /// <summary>
    /// The arrays are kept as given and must hold at least min(itemCount, 5) entries, or the codec
    /// and ToString throw IndexOutOfRangeException.
    /// </summary>
    public ExtendedBlock(byte itemCount, ushort[] shortValues, EuiAddress[] records, byte trailer) {
        this.itemCount = itemCount;
        this.shortValues = shortValues;
        this.records = records;
        this.trailer = trailer;

    }

    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// The count byte goes out as stored, even above 5, but only min(ItemCount, 5) values and then
    /// that many records follow it. The trailer always comes last. Returns the offset just past the
    /// block.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ItemCount);
        for (int i = 0; i < ItemCount && i < 5; ++i) {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ShortValues[i]);
        }
        for (int j = 0; j < ItemCount && j < 5; ++j) {
            _cgen_offset = Records[j].WriteTo(_cgen_dest, _cgen_offset);
        }
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Trailer);
        return _cgen_offset;
    }

    public static ExtendedBlock FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// Discards the end offset; call deserialize directly when the bytes after the block matter.
    /// </summary>
    public static ExtendedBlock FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        ExtendedBlock block = new ExtendedBlock();
        block.deserialize(_cgen_src, _cgen_offset);
        return block;
    }
    /// <summary>
    /// Mirrors serialize field for field. A count above 5 still reads only five of each, so the
    /// returned offset lands just past the trailer.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.itemCount);
        for (int _i = 0; _i < ItemCount && _i < 5; ++_i) {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.shortValues[_i]);
        }
        for (int _i = 0; _i < ItemCount && _i < 5; ++_i) {
            _cgen_offset = Records[_i].ReadFrom(_cgen_src, _cgen_offset);
        }
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.trailer);
        return _cgen_offset;
    }
    public int serialLength() {
        int size = 0;
        size += 1;
        // Example: ItemCount 3 gives 1 + 6 + three record sizes + 1 bytes; ItemCount 9 is capped
        // to 1 + 10 + five record sizes + 1.
        size += (int)System.Math.Min(ItemCount, ValueCapacity) * 2;
        for (int i = 0; i < ItemCount && i < 5; ++i) {
            size += Records[i].GetSize();
        }
        size += 1;
        return size;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(32190);
        result = result + StringLookup.GetString(23326) + ItemCount.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(32155);
        string valueSeparator = StringLookup.GetString(23497);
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
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(21944);
        result = result + StringLookup.GetString(23326) + Trailer.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
