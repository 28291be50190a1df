/*
 * Extension methods that read and write a BitMap as BitCount bits packed 32 to a uint word, with
 * bit i at position i % 32 of word i / 32. The private LowBitsSet masks the partial last word.
 */
using System;

public static class BitMapExtensions
{
    // 1 for a page that has been downloaded, 0 otherwise.
    public static bool AllBitsSet(this BitMap map)
    {
        uint bitsLeft = map.BitCount;
        uint wordIdx = 0;
        while (bitsLeft > 0)
        {
            // The last word may be partial. For example, BitCount 40 checks all 32 bits of word 0,
            // then only the low 8 bits of word 1.
            uint current = Math.Min(bitsLeft, 32);
            if (BitMapExtensions.LowBitsSet(map.Words[wordIdx], current) == false)
            {
                return false;
            }
            bitsLeft -= current;
            wordIdx++;
        }

        return true;
    }

    public static bool IsBitSet(this BitMap map, uint index)
    {
        uint wordIdx = index / 32;
        int bitIdx = (int)(index % 32);

        uint bit = (map.Words[wordIdx] >> bitIdx) & 0x1;

        return bit == 1;
    }

    public static uint FindFirstClearBit(this BitMap map)
    {
        for (uint pageIdx = 0; pageIdx < map.BitCount; pageIdx++)
        {
            if (map.IsBitSet(pageIdx) == false)
            {
                return pageIdx;
            }
        }

        // UInt32.MaxValue means no clear bit exists, which includes a BitCount of zero.
        return UInt32.MaxValue;
    }

    public static void SetBit(this BitMap map, uint index)
    {
        uint wordIdx = index / 32;
        map.Words[wordIdx] |= (uint)(0x1 << (int)(index % 32));
    }

    private static bool LowBitsSet(uint word, uint count)
    {
        // In C# an int shift by 32 wraps to a shift by 0, so a full word takes the all-ones mask
        // directly.
        uint comparison = count == 32 ? 0xFFFFFFFF : (uint)((0x1 << (int)count) - 1);
        return (word & comparison) == comparison;
    }
}
