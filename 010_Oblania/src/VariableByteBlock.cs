/*
 * Encodes an id-prefixed counted byte list: a 16-bit id, a one-byte count, then as many item bytes
 * as the count says, capped at 16. Encoding and decoding share one offset that each BigEndianCodec
 * call advances. serialLength applies the same cap, so ToBytes allocates exactly what serialize
 * writes. FromBytesAt decodes into a default-built instance whose 16-slot item array is filled in
 * place.
 */
using System;

public class VariableByteBlock : IRecordSerializer {
    public const uint MaxItemCount = 16;

    private ushort id;

    private byte count;

    /// <summary>
    /// The array may be longer than the count; only the first min(Count, 16) entries are encoded or
    /// printed.
    /// </summary>
    private byte[] items;

    public ushort Id {
        get { return id; }
        set { id = value; }
    }

    public byte Count {
        get { return count; }
        set { count = value; }
    }

    public byte[] Items {
        get { return items; }
        set { items = value; }
    }

    /// <summary>
    /// deserialize never allocates, so this 16-byte array is the one FromBytesAt fills.
    /// </summary>
    public VariableByteBlock() {
        this.items = new byte[MaxItemCount];
    }

    /// <summary>
    /// Items is taken by reference and must have at least min(count, 16) entries for serialize and
    /// ToString to succeed.
    /// </summary>
    public VariableByteBlock(ushort id, byte count, byte[] items) {
        this.id = id;
        this.count = count;
        this.items = items;
    }

    public byte[] ToBytes() {
        byte[] _cgen_bytebuf = new byte[this.serialLength()];
        this.serialize(_cgen_bytebuf, 0);
        return _cgen_bytebuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Id);
        // With Count 0, only the id and this count byte are written, 3 bytes in all.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Count);
        for (int _cgen_i = 0; (_cgen_i < this.Count && _cgen_i < 16); _cgen_i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Items[_cgen_i]);
        }
        return _cgen_offset;
    }

    public static VariableByteBlock FromBytes(byte[] data) {
        return VariableByteBlock.FromBytesAt(data, 0);
    }

    public static VariableByteBlock FromBytesAt(byte[] data, int offset) {
        VariableByteBlock _cgen_tmp_obj = new VariableByteBlock();
        _cgen_tmp_obj.deserialize(data, offset);
        return _cgen_tmp_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.id);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.count);
        // When an instance is decoded a second time, slots beyond the new count keep their earlier
        // bytes, because only min(Count, 16) slots are overwritten.
        for (int _cgen_i = 0; (_cgen_i < this.Count && _cgen_i < 16); _cgen_i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.items[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int _cgen_sub_count = 0;
        _cgen_sub_count += 2;
        _cgen_sub_count += 1;
        // Count 0 gives 3 bytes; Count 200 gives 2 + 1 + 16 = 19.
        _cgen_sub_count += ((int)(Math.Min(this.Count, MaxItemCount)));
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(21431);
        _cgen_str += (StringLookup.GetString(23326) + this.Id.ToString(StringLookup.GetString(23325)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(21405);
        _cgen_str += (StringLookup.GetString(23326) + this.Count.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19689);
        string _cgen_sep = StringLookup.GetString(23497);
        // Uses the same cap as serialize, so the printed items are exactly the encoded ones.
        for (int _cgen_i = 0; (_cgen_i < this.Count && _cgen_i < 16); _cgen_i++) {
            _cgen_str += _cgen_sep;
            _cgen_str += (StringLookup.GetString(23326) + this.Items[_cgen_i].ToString(StringLookup.GetString(23495)));
            _cgen_sep = StringLookup.GetString(23589);
        }
        _cgen_str += StringLookup.GetString(23479);
        _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
    }
}
