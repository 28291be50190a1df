/*
 * Holds the pieces produced by ChunkedImage: BlockGroup wraps the packets of one group with its
 * 1-based index, and DataBlock holds one packet's bytes, its group number, its 0-based position in
 * the group, its data offset and a 16-bit checksum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class BlockGroup
{
    DataBlock[] _blocks;
    int _index;
    public DataBlock[] Blocks
    {
        get { return _blocks; }
    }
    public int GroupIndex
    {
        get { return _index; }
    }

    public BlockGroup(List<DataBlock> info, int index)
    {
        // ToArray copies the list, so later changes to it do not reach the group.
        _blocks = info.ToArray();
        _index = index;
    }
}

public class DataBlock
{
    byte[] _data;
    UInt16 _checksum;
    UInt16 _packetId;
    byte _packetIndex;
    UInt32 _packetOffset;
    
    public byte[] Data
    {
        get { return _data; }
    }
    public UInt16 Checksum
    {
        get { return _checksum; }
    }
    public UInt16 Index
    {
        get { return _packetId; }
    }
    public byte SubIndex
    {
        get { return _packetIndex; }
    }
    public UInt32 Offset {
        get { return _packetOffset; }
    }

    public DataBlock(byte[] packetData, UInt16 packetId, byte packetIndex, UInt32 packetOffset)
    {
        _packetId = packetId;
        _packetIndex = packetIndex;
        _data = packetData;
        _packetOffset = packetOffset;

        // Sums the bytes in 32 bits, inverts all bits and keeps the low 16: bytes 1, 2, 3 sum to
        // 6, inverted to 0xFFFFFFF9, giving 0xFFF9.
        UInt32 chksum = 0;
        for(int i = 0; i < packetData.Length; i++)
        {
            chksum += packetData[i];
        }

        _checksum = (UInt16)((chksum ^ UInt32.MaxValue) & 0xffff);
    }
}
