/*
 * Encodes and decodes a 16-bit flags value and a size byte, followed by two parallel runs governed
 * by that one size: first up to four FixtureDefinition entries, then up to four 16-bit offsets.
 * All entries are written before any offset, so each offset sits after the whole entry run rather
 * than beside its entry. Every loop caps at four regardless of size, and the size byte itself is
 * written as stored. serialLength mirrors the loops so ToBytes can allocate the exact buffer that
 * serialize fills.
 */
using System;

public class EntryList : IRecordSerializer
{
    /// <summary>
    /// Caps for both arrays; the loops use the literal 4, so changing these requires changing the
    /// loops too.
    /// </summary>
    public const UInt32 MaxEntries = 4;
    public const UInt32 MaxOffsets = 4;

    private ushort flags;
    private byte size;
    private FixtureDefinition[] entries;
    private ushort[] offsets;

    public ushort Flags
    {
        get { return this.flags; }
        set { this.flags = value; }
    }

    public byte Size
    {
        get { return this.size; }
        set { this.size = value; }
    }

    public FixtureDefinition[] Entries
    {
        get { return this.entries; }
        set { this.entries = value; }
    }

    public ushort[] Offsets
    {
        get { return this.offsets; }
        set { this.offsets = value; }
    }

    /// <summary>
    /// Creates all four entries up front because deserialize reads into existing entries; offsets
    /// start as zeros.
    /// </summary>
    public EntryList()
    {
        this.entries = new FixtureDefinition[EntryList.MaxEntries];
        this.offsets = new ushort[EntryList.MaxOffsets];
        for (int i = 0; i < this.Entries.Length; i++)
        {
            this.Entries[i] = new FixtureDefinition();
        }
    }

    public EntryList(ushort flags, byte size, FixtureDefinition[] entries, ushort[] offsets)
    {
        this.flags = flags;
        this.size = size;
        this.entries = entries;
        this.offsets = offsets;
    }

    public byte[] ToBytes()
    {
        byte[] dest = new byte[this.serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Flags);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Size);
        // Entries go out first, one per index below the capped size, and each one appends its own
        // encoded length.
        for (int i = 0; i < this.size && i < 4; i++)
        {
            _cgen_offset = this.Entries[i].WriteTo(_cgen_dest, _cgen_offset);
        }
        // Offsets follow with the same bound, so both runs always have the same element count.
        for (int i = 0; i < this.size && i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Offsets[i]);
        }
        return _cgen_offset;
    }

    public static EntryList FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }

    public static EntryList FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        EntryList temp = new EntryList();
        temp.deserialize(_cgen_src, _cgen_offset);
        return temp;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.flags);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.size);
        // Reads must follow the entries-then-offsets order of serialize; the size read just above
        // bounds both loops, capped at four.
        for (int i = 0; i < this.size && i < 4; i++)
        {
            _cgen_offset = this.Entries[i].ReadFrom(_cgen_src, _cgen_offset);
        }
        for (int i = 0; i < this.size && i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.offsets[i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_bit_length = 0;
        _cgen_bit_length += 2; //flags
        _cgen_bit_length += 1; //size
        for (int i = 0; i < this.size && i < 4; i++)
        {
            _cgen_bit_length += this.Entries[i].GetSize();
        }
        // Offsets add two bytes per counted element. Size 2 gives 3 header bytes, plus both
        // entries' sizes, plus 4 offset bytes; size 9 is capped to four entries and 8 offset
        // bytes.
        _cgen_bit_length += (int)Math.Min((int)this.size, 4) * 2; //offsets
        return _cgen_bit_length;
    }

    public override string ToString()
    {
        string ret = "{";
        ret += "(uint16:2byte)";
        ret += " CommandID = " + this.Flags.ToString("D");
        ret += ", (uint8:1byte)";
        ret += " NumMetatags = " + this.Size.ToString("D");
        ret += ", (MetatagsInfo:roundupto1byte)[4]";
        ret += " MetatagsInfo = {";
        string _cgen_separator = "";
        for (int i = 0; i < this.size && i < MaxEntries; i++)
        {
            ret += _cgen_separator;
            ret += this.Entries[i].ToString();
            _cgen_separator = ",";
        }
        ret += "}";
        ret += ", (uint16:2byte)[4]";
        ret += " TagMaxLength = {";
        _cgen_separator = "";
        // Lists offsets with the same capped count as the entries above.
        for (int i = 0; i < this.size && i < MaxOffsets; i++)
        {
            ret += _cgen_separator;
            ret += " " + this.Offsets[i].ToString("D");
            _cgen_separator = ",";
        }
        ret += "}";
        ret += "}";
        return ret;
    }
}
