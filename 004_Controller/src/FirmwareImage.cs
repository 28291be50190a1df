using System;
using System.Collections.Generic;

/// <summary>
/// To representing a firmware image.
/// </summary>
public class FirmwareImage
{
    /// <summary>
    /// The default range is 110592 - 10432 = 100160 bytes.
    /// </summary>
    private const uint DefaultStartAddress = 10432;
    private const uint DefaultEndAddress = 110592;

    private byte[] _FileData;

    /// <summary>
    /// The first address.
    /// </summary>
    public readonly uint StartAddress;

    /// <summary>
    /// The last address.
    /// </summary>
    public readonly uint EndAddress;

    /// <summary>
    /// The size of file.
    /// </summary>
    public readonly uint Length;

    /// <summary>
    /// FirmwareImage constructor.
    /// </summary>
    /// <param name="start">The start address.</param>
    /// <param name="end">The end address.</param>
    public FirmwareImage(uint start, uint end)
    {
        StartAddress = start;
        EndAddress = end;
        // An end below the start would wrap the unsigned length to a huge value.
        Length = EndAddress - StartAddress;
        _FileData = new byte[Length];
    }

    /// <summary>
    /// FirmwareImage default constructor.
    /// </summary>
    public FirmwareImage()
        : this(DefaultStartAddress, DefaultEndAddress)
    {

    }

    /// <summary>
    /// FirmwareImage constructor.
    /// </summary>
    /// <param name="bytes">The content of file in byte.</param>
    public FirmwareImage(byte[] bytes)
        : this(DefaultStartAddress, DefaultEndAddress)
    {
        // The byte array replaces the buffer as is. Its length may differ from Length, and the
        // addresses stay at their defaults.
        _FileData = bytes;
    }

    /// <summary>
    /// To convert all bytes in <see cref="_FileData"></see> into 0xff in hex.
    /// </summary>
    public void FillErased()
    {
        for (int i = 0; i < _FileData.Length; i++)
        {
            _FileData[i] = 0xFF;
        }
    }

    /// <summary>
    /// To copy buf into <see cref="_FileData"></see> at the given address.
    /// </summary>
    /// <param name="address">Destination address.</param>
    /// <param name="buf">Source data.</param>
    /// <param name="bytes">Size of data.</param>
    /// <param name="ptr">Starting offset.</param>
    public void WriteBytes(UInt32 address, byte[] buf, UInt32 bytes, int ptr = 0)
    {
        // Writes must lie fully inside the range. Example: with the defaults, an address of 110000
        // and 600 bytes ends at 110600 and throws.
        if (address < StartAddress || ((address + bytes) > EndAddress))
        {
            string pattern = StringTable.Resolve(1109);

            string message = string.Format(pattern, StartAddress, EndAddress, address, address + bytes);

            throw new Exception(message);
        }
        uint offset = address - StartAddress;
        Array.Copy(buf, ptr, _FileData, offset, bytes);
    }

    /// <summary>
    /// To get a hash value of total content of all bytes in <see cref="_FileData"></see>.
    /// </summary>
    /// <param name="inputCrc">Input crc.</param>
    /// <returns>Hash value of total content of all bytes in <see cref="_FileData"></see> start from inputCrc.</returns>
    public uint ComputeChecksum(uint inputCrc = 0x00)
    {
        return Checksum.UpdateCrc(_FileData, inputCrc);
    }

    /// <summary>
    /// To split all bytes in <see cref="_FileData"></see> into multiple <see cref="Frame2"></see> objects with a payload of at most 1024 bytes each.
    /// </summary>
    /// <returns>The <see cref="Frame2"></see> list.</returns>
    public IEnumerable<Frame2> SplitIntoPackets()
    {
        List<Frame2> split = new List<Frame2>();
        uint packetSize = 1024;
        uint i = 0;
        // Packets are 1024 bytes, with a shorter last one. Example: 100160 bytes give 97 full
        // packets and one of 832 bytes. Addresses are the buffer offset plus StartAddress.
        while (i < _FileData.Length)
        {
            uint remainingByte = (uint)_FileData.Length - i;
            ushort bytesInPacket = (ushort)(remainingByte > packetSize ? packetSize : remainingByte);

            byte[] payload = new byte[bytesInPacket];

            System.Array.Copy(_FileData, i, payload, 0, payload.Length);

            UInt32 address = i + StartAddress;

            split.Add(new Frame2(address, bytesInPacket, payload));
            i += packetSize;
        }
        return split;
    }
}
