/// <summary>
/// Segment flags are packed 32 per uint: segment n is bit n % 32 of word n / 32.
/// </summary>
public static class BitSetExtensions
{
    /// <summary>
    /// return true if all segments are marked.
    /// </summary>
    /// <param name="map"></param>
    /// <returns></returns>
    public static bool IsFullyMarked(this SegmentStatusMap map)
    {
        // Only TotalSegments bits are checked. The last word is masked, so unused high bits in it
        // do not matter.
        uint remainingSegments = map.TotalSegments;
        uint index = 0;
        while (remainingSegments > 0)
        {
            uint partialSize = System.Math.Min(remainingSegments, 32u);
            if (!AreLowBitsSet(map.SegmentStatus[index], partialSize)) // get 32 bitmask to be compare.
            {
                return false;
            }
            remainingSegments -= partialSize;
            ++index;
        }
        return true;
    }

    /// <summary>
    /// return <code>true</code> if the bit of the segment number is set or <code>false</code> if not.
    /// </summary>
    /// <param name="map"></param>
    /// <param name="segmentNumber"></param>
    /// <returns></returns>
    public static bool IsBitSet(this SegmentStatusMap map, uint segmentNumber)
    {
        uint n = segmentNumber / 32;
        int bit = (int)segmentNumber % 32;
        uint res = (((uint)map.SegmentStatus[n]) >> bit) & 1u;
        return (res == 1u);
    }

    /// <summary>
    /// search the first segment whose bit is not set.
    /// </summary>
    /// <param name="map"></param>
    /// <returns></returns>
    public static uint FindFirstClearBit(this SegmentStatusMap map)
    {
        // Returns uint.MaxValue when every segment is marked or TotalSegments is 0.
        for (uint i = 0; i < map.TotalSegments; ++i)
        {
            if (!IsBitSet(map, i))
            {
                return i;
            }
        }
        return uint.MaxValue;
    }

    public static void SetBit(this SegmentStatusMap map, uint segmentNumber)
    {
        uint n = segmentNumber / 32;
        // The index is not checked against TotalSegments; a segment beyond the array throws.
        map.SegmentStatus[n] |= ((uint)1 << (int)(segmentNumber % 32));
    }

    /// <summary>
    /// return true if the lowest <paramref name="size"/> bits of the status are all set.
    /// </summary>
    /// <param name="status"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    private static bool AreLowBitsSet(uint status, uint size)
    {
        // The size 32 case is handled apart, because shifting an int by 32 wraps to a shift of 0.
        // Example: a size of 5 gives the mask 0x1F.
        uint v = (uint)((size == 32) ? -1 : ((1 << (int)size) - 1));
        return (status & v) == v;
    }
}
