/*
 * Encodes and decodes a record made of a one-byte item count followed by up to 16 single-byte
 * items, using BigEndianCodec calls that each return the next offset. serialLength sizes the
 * record, ToBytes allocates exactly that many bytes and calls serialize at offset 0, and
 * FromBytesAt fills a default-built instance through deserialize. Both serialize and deserialize
 * return the offset just past the record, so several records can be chained in one buffer.
 */
using System;

public class ByteCountedBlock : IRecordSerializer {
    public const uint MaxItemCount = 16;

    /// <summary>
    /// Kept, written and read without clamping, so it can exceed 16; the item loops and
    /// serialLength cap themselves at 16 instead.
    /// </summary>
    private byte count;

    private byte[] items;

    public byte Count {
        get { return count; }
        set { count = value; }
    }

    public byte[] Items {
        get { return items; }
        set { items = value; }
    }

    /// <summary>
    /// Preallocates 16 slots because deserialize stores items into this array in place and never
    /// creates one.
    /// </summary>
    public ByteCountedBlock() {
        this.items = new byte[MaxItemCount];
    }

    public ByteCountedBlock(byte count, byte[] items) {
        this.count = count;
        this.items = items;
    }

    public byte[] ToBytes() {
        byte[] _cgen_bytebuf = new byte[this.serialLength()];
        this.serialize(_cgen_bytebuf, 0);
        return _cgen_bytebuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Count);
        // With Count 20 the byte 20 is written but only 16 items follow, which is the same cap
        // deserialize and serialLength apply, so a round trip stays aligned.
        for (int _cgen_i = 0; (_cgen_i < this.Count && _cgen_i < 16); _cgen_i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Items[_cgen_i]);
        }
        return _cgen_offset;
    }

    public static ByteCountedBlock FromBytes(byte[] data) {
        return ByteCountedBlock.FromBytesAt(data, 0);
    }

    public static ByteCountedBlock FromBytesAt(byte[] data, int offset) {
        ByteCountedBlock _cgen_tmp_obj = new ByteCountedBlock();
        _cgen_tmp_obj.deserialize(data, offset);
        return _cgen_tmp_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.count);
        for (int _cgen_i = 0; (_cgen_i < this.Count && _cgen_i < 16); _cgen_i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.items[_cgen_i]);
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int _cgen_sub_count = 0;
        _cgen_sub_count += 1;
        // Count 3 gives 1 + 3 = 4 bytes; Count 20 gives 1 + 16 = 17, matching what serialize
        // writes.
        _cgen_sub_count += ((int)(Math.Min(this.Count, MaxItemCount)));
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(19676);
        _cgen_str += (StringLookup.GetString(23326) + this.Count.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19689);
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
