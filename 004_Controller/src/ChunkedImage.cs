/*
 * Splits a firmware image into numbered groups of fixed-size packets and computes a CRC32 over the
 * data. For hardware other than EP11 and EP12, a header must parse from the file or construction
 * fails; when hasHeader is set, that header's bytes are cut from the front. Groups are numbered
 * from 1 and packets from 0 within each group, and each packet records its byte offset in the
 * header-stripped data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ChunkedImage
{
    private const int DEFAULT_PACKET_SIZE = 32;
    private const int DEFAULT_BLOCK_SIZE = 4096;

    private BlockGroup[] _groups;
    private UInt32 _dataLength;
    private UInt32 _crc32;
    private FileHeader _header;

    public BlockGroup[] Groups
    {
        get { return _groups; }
    }
    public UInt32 DataLength
    {
        get { return _dataLength; }
    }
    public UInt32 Checksum
    {
        get { return _crc32; }
    }
    public FileHeader Header
    {
        get { return _header; }
        private set { _header = value; }
    }

    public ChunkedImage(byte[] file, bool hasHeader, ProtocolEnums.HardwareType currentHardwareType)
        : this(file, DEFAULT_PACKET_SIZE, DEFAULT_BLOCK_SIZE, hasHeader, currentHardwareType)
    {
    }

    public ChunkedImage(byte[] file, int packetSize, bool hasHeader, ProtocolEnums.HardwareType currentHardwareType)
        : this(file, packetSize, DEFAULT_BLOCK_SIZE, hasHeader, currentHardwareType)
    {
    }

    public ChunkedImage(byte[] file, int packetSize, int blockSize, bool hasHeader, ProtocolEnums.HardwareType currentHardwareType)
    {
        int infoLength = 0;

        if (currentHardwareType != ProtocolEnums.HardwareType.EP11 && currentHardwareType != ProtocolEnums.HardwareType.EP12)
        {
            // The header is parsed even when hasHeader is false; it then only supplies Header and
            // is not removed from the data.
            Header = ByteCodec.ParseIfValid(file);

            if (Header == null)
                throw new Exception(StringTable.Resolve(32566));

            infoLength = Header.ObjectSize();
            // With hasHeader false the whole file counts as data.
            _dataLength = (UInt32)(file.Length - (hasHeader ? infoLength : 0));
        }

        else
            _dataLength = (UInt32)file.Length;

        // With the defaults, 4096 / 32 gives 128 packets per group and 4096 bytes per group; any
        // remainder of blockSize not filling a whole packet is dropped.
        int packetsPerGroup = blockSize / packetSize;
        int groupBytes = packetSize * packetsPerGroup;
        int groupCount = (int)_dataLength / groupBytes;

        // Rounds up for a partial last group: 10000 data bytes give 2 full groups plus 1808 bytes,
        // so 3 groups, the last holding 57 packets with a final packet of 16 bytes.
        if (_dataLength % groupBytes > 0)
            groupCount++;

        List<BlockGroup> groups = new List<BlockGroup>();

        UInt32 remainingBytes = _dataLength;
        UInt32 currentOffset = 0;

        byte[] work;
        // For EP11 and EP12 infoLength stays 0, so this only copies the data without skipping
        // anything.
        if (hasHeader)
        {
            work = new byte[_dataLength];
            Array.Copy(file, infoLength, work, 0, _dataLength);
            file = work;
        }

        for (int i = 0; i < groupCount; i++)
        {
            List<DataBlock> blocks = new List<DataBlock>();
            // The remainingBytes check ends the last group early once the data runs out.
            for (int k = 0; k < packetsPerGroup && remainingBytes > 0; k++)
            {
                uint ll = (uint)Math.Min(remainingBytes, packetSize);

                byte[] packetData = new byte[ll];

                Array.Copy(file, currentOffset, packetData, 0, ll);

                // The group number is stored as a UInt16 and the position as a byte, so both are
                // truncated if they grow too large.
                blocks.Add(new DataBlock(packetData, (UInt16)(i + 1), (byte)k, currentOffset));

                currentOffset += ll;
                remainingBytes -= ll;
            }

            groups.Add(new BlockGroup(blocks, i + 1));
        }

        this._groups = groups.ToArray();

        // Packets are copied back at their recorded offsets, so the CRC is taken over the data as
        // rebuilt from the chunks; 0xff is the value of any byte no packet covers.
        byte[] crctest = new byte[_dataLength];

        for (int i = 0; i < _dataLength; i++)
            crctest[i] = 0xff;

        foreach (var group in this._groups)
            foreach (var block in group.Blocks)
                Array.Copy(block.Data, 0, crctest, block.Offset, block.Data.Length);

        _crc32 = Checksums.ComputeCRC32(crctest);
    }
}
