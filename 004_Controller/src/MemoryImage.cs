/*
 * Holds a byte buffer mirroring device memory from startAddress up to, but not including,
 * endAddress. It accepts address-checked writes, computes a seeded CRC-32 over the whole buffer,
 * and splits it into 1024-byte chunks tagged with device addresses.
 */
using System;

using System.Collections.Generic;

public class MemoryImage
{
    private byte[] data;
    public readonly uint startAddress;
    public readonly uint endAddress;
    public readonly uint length;

    public MemoryImage(uint start, uint end)
    {
        this.startAddress = start;
        this.endAddress = end;
        this.length = this.endAddress - this.startAddress;
        this.data = new byte[this.length];
    }

    /// <summary>
    /// The range 10432 to 110592 gives a 100160-byte buffer.
    /// </summary>
    public MemoryImage()
        // Define the region start and end.
        : this(10432, 110592)
    { }

    // Image region can be initialized with a byte array (this is used for
    // images being loaded from a file).
    public MemoryImage(byte[] contents)
        : this(10432, 110592)
    {
        // The supplied array replaces the allocated buffer without a length check, so chunks and
        // checksums follow contents.Length.
        this.data = contents;
    }

    public void FillWithErasedValue()
    {
        // In all cases, erase the image.
        for (int i = 0; i < this.data.Length; i++)
        {
            this.data[i] = 0xFF;
        }
    }

    public void Write(uint address, byte[] source, uint count, int sourceOffset = 0)
    {
        // A write may end exactly at endAddress. At 110590, a count of 2 fits and a count of 3
        // throws.
        if (address >= this.startAddress && address + count <= this.endAddress)
        {
            uint startIdx = address - this.startAddress;
            Array.Copy(source, sourceOffset,
                this.data, startIdx, count);
        }
        else
        {
            string errMsg = string.Format(
                "Invalid write operation. Image is define over region {0:X} - {1:X}, " +
                "tried to write region {2:X} - {3:X}", this.startAddress, this.endAddress,
                address, address + count);
            throw new System.Exception(errMsg);
        }
    }

    public uint ComputeChecksum(uint seed = 0)
    {
        return Crc32.ComputeSeeded(this.data, seed);
    }

    public IEnumerable<ImageChunk> GetChunks()
    {
        List<ImageChunk> ret = new List<ImageChunk>();
        const uint toReadPerQry = 1024;
        uint readHead = 0;
        while (readHead < this.data.Length)
        {
            uint avaLen = (uint)this.data.Length - readHead;
            // The last chunk can be shorter. For example, 100160 bytes give 97 chunks of 1024 and
            // a final chunk of 832.
            ushort nRemaining = (ushort)(avaLen > toReadPerQry ? toReadPerQry : avaLen);

            // Read off the individual packet length if there're too few bytes
            // remaining.
            byte[] buf = new byte[nRemaining];
            Array.Copy(this.data, readHead, buf, 0, buf.Length);

            // Chunk addresses are device addresses, so the second chunk sits at 10432 + 1024 =
            // 11456.
            uint reqAtAddr = readHead + startAddress;
            ret.Add(new ImageChunk(reqAtAddr, nRemaining, buf));

            readHead += toReadPerQry;
        }

        return ret;
    }
}
