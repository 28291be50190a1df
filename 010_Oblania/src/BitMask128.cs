/// <summary>
/// A 128-bit mask as four 32-bit words, the first word first (SetShowMask: bit n of the mask is
/// bit n % 32 of word n / 32).
/// </summary>
public class BitMask128 : IRecordSerializer
{
    public const uint WordCount = 4;

    private uint[] words;

    public uint[] Words { get { return words; } set { words = value; } }

    public BitMask128()
    {
        words = new uint[4];
    }

    public BitMask128(uint[] words)
    {
        this.words = words;
    }

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        for (int i = 0; i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Words[i]);
        }
        return _cgen_offset;
    }

    public static BitMask128 FromBytes(byte[] _cgen_src)
    {
        BitMask128 rval = new BitMask128();
        rval.deserialize(_cgen_src, 0);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        for (int i = 0; i < 4; i++)
        {
            _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out words[i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 16;
    }
}
