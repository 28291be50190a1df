using System.Collections.Generic;

/// <summary>
/// A block of a firmware image with its header and checksum.
/// </summary>
public class FirmwareBlock
{
    /// <summary>
    /// The block header.
    /// </summary>
    public readonly FrameHeader Block;

    /// <summary>
    /// The block index.
    /// </summary>
    public readonly uint Index;

    /// <summary>
    /// The checksum of the header and the image.
    /// </summary>
    public readonly uint Checksum;

    private readonly FirmwareImage _image;

    /// <summary>
    /// The first address of the image.
    /// </summary>
    public uint StartAddress
    {
        get { return _image.StartAddress; }
    }

    /// <summary>
    /// The last address of the image.
    /// </summary>
    public uint EndAddress
    {
        get { return _image.EndAddress; }
    }

    public FirmwareBlock(FrameHeader block, FirmwareImage image, uint index)
    {
        Block = block;
        Index = index;
        _image = image;
        // The header CRC is chained into the image CRC, so the checksum covers the header bytes
        // first and then the whole image buffer.
        Checksum = _image.ComputeChecksum(Block.ComputePacketChecksum(0u));
    }

    /// <summary>
    /// To split the image into packets.
    /// </summary>
    /// <returns>The packets.</returns>
    public IEnumerable<Frame2> GetChunks()
    {
        return _image.SplitIntoPackets();
    }
}
