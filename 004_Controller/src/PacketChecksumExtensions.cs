/// <summary>
/// Extensions to supplement Fota adapter functionality
/// </summary>
public static class PacketChecksumExtensions
{
    /// <summary>
    /// Calculate the crc (32-bit hash) value for the content of this <see cref="FrameHeader"/>.
    /// </summary>
    /// <param name="header">The header.</param>
    /// <param name="inputCrc">The input CRC.</param>
    /// <returns>hash value of total content of all bytes of the header start from input crc value.</returns>
    public static uint ComputePacketChecksum(this FrameHeader header, uint inputCrc = 0x00)
    {
        // A caller's CRC can be passed in to continue a running checksum, as FirmwareBlock does.
        return Checksum.UpdateCrc(header.Bytes, inputCrc);
    }
}
