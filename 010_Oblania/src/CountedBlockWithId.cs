/*
 * Encodes a counted byte list prefixed with a 16-bit id: two id bytes, one count byte, then up to
 * 16 item bytes. serialize and deserialize pass one running offset through BigEndianCodec and
 * return the position after the record, ToBytes allocates serialLength bytes before serializing,
 * and FromBytesAt decodes into a default instance with a 16-slot item array. The field order in
 * serialize, deserialize, serialLength and ToString is the wire layout, so a change to one must be
 * made in all four.
 */
using System;

public class CountedBlockWithId : IRecordSerializer {
    public const uint MaxItemCount = 16;

    private ushort id;

    private byte count;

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

    public CountedBlockWithId() {
        this.items = new byte[MaxItemCount];
    }

    /// <summary>
    /// Stores the caller's array reference, not a copy; it must hold at least min(count, 16)
    /// entries or the item loops throw IndexOutOfRangeException.
    /// </summary>
    public CountedBlockWithId(ushort id, byte count, byte[] items) {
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
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Count);
        for (int _cgen_i = 0; (_cgen_i < this.Count && _cgen_i < 16); _cgen_i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Items[_cgen_i]);
        }
        return _cgen_offset;
    }

    public static CountedBlockWithId FromBytes(byte[] data) {
        return CountedBlockWithId.FromBytesAt(data, 0);
    }

    /// <summary>
    /// The end offset returned by deserialize is dropped here; a caller parsing more data after
    /// this record should call deserialize directly to learn where it ended.
    /// </summary>
    public static CountedBlockWithId FromBytesAt(byte[] data, int offset) {
        CountedBlockWithId _cgen_tmp_obj = new CountedBlockWithId();
        _cgen_tmp_obj.deserialize(data, offset);
        return _cgen_tmp_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Id first, then count, then items, mirroring serialize; reordering only one side shifts
        // every later byte.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.id);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.count);
        for (int _cgen_i = 0; (_cgen_i < this.Count && _cgen_i < 16); _cgen_i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.items[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int _cgen_sub_count = 0;
        _cgen_sub_count += 2;
        _cgen_sub_count += 1;
        // Count 5 gives 2 + 1 + 5 = 8 bytes; any Count above 16 gives 19.
        _cgen_sub_count += ((int)(Math.Min(this.Count, MaxItemCount)));
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(19552);
        _cgen_str += (StringLookup.GetString(23326) + this.Id.ToString(StringLookup.GetString(23325)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19636);
        _cgen_str += (StringLookup.GetString(23326) + this.Count.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19623);
        // The separator starts as one looked-up string and is replaced by another after the first
        // item, so the first item is preceded differently from the rest.
        string _cgen_sep = StringLookup.GetString(23497);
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
