/*
 * Pairs a MemoryImage with an ImageKey and a base address, and fixes a checksum at construction:
 * the key's CRC-32 seeds a CRC-32 over the image data.
 */
using System.Collections.Generic;

public class ImageRegion
{
    public readonly ImageKey imageKey;
    public readonly uint baseAddress;
    public readonly uint checksum;

    private readonly MemoryImage image;

    public uint ImageStartAddress
    {
        get
        {
            return this.image.startAddress;
        }
    }

    public uint ImageEndAddress
    {
        get
        {
            return this.image.endAddress;
        }
    }

    public ImageRegion(ImageKey key, MemoryImage image, uint address)
    {
        this.imageKey = key;
        this.baseAddress = address;
        this.image = image;

        // Computed once, so later writes to the shared MemoryImage do not change checksum.
        this.checksum = this.image.ComputeChecksum(ImageKeyExtensions.ComputeRegionChecksum(
            this.imageKey));
    }

    public IEnumerable<ImageChunk> GetChunks()
    {
        return this.image.GetChunks();
    }
}
