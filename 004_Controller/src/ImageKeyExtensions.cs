/// <summary>
/// Computes a seeded CRC-32 over an ImageKey's bytes, with the seed defaulting to 0.
/// </summary>
public static class ImageKeyExtensions
{
    public static uint ComputeRegionChecksum(this ImageKey key, uint seed = 0)
    {
        return Crc32.ComputeSeeded(key.Bytes, seed);
    }
}
