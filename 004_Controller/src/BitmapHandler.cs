/*
 * Turns a bitmap page reply into the absolute numbers of its set bits, and answers whether a given
 * number is set. HandleResponse keeps the page, recounts its set bits and appends each bit's
 * number to Bits, then reports success. IsSet and DescribeSetBits read only the page currently
 * held in Data, so they reflect the latest reply.
 */
using System;
using System.Collections.Generic;

public class BitmapHandler : ChainedResponseHandler
{
    private BitmapPage data;
    private UInt16 count;
    private List<UInt16> bits;

    public BitmapPage Data
    {
        get { return data; }
        private set { data = value; }
    }
    public UInt16 Count
    {
        get { return count; }
        private set { count = value; }
    }
    public List<UInt16> Bits
    {
        get { return bits; }
        private set { bits = value; }
    }

    public BitmapHandler()
    {
        this.Data = new BitmapPage();
        this.Bits = new List<UInt16>();
    }

    internal override void HandleResponse(ResponseHeader header, BitmapPage response)
    {
        Data = response;
        Count = 0;

        // Bit j of byte i is tested with the mask 1 << j, so bit 0 is the least significant bit.
        for (int i = 0; i < 64; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (IsBitSet(Data.BitBytes[i], j))
                {
                    Count += 1;
                    // For example, byte 2, bit 5, Page = 1 and Half = 1 give 21 + 1024
                    // + 512 = 1557.
                    UInt16 oindex = (UInt16)(i * 8 + j + Data.Page * 1024 + Data.Half * 512);
                    Bits.Add(oindex);
                }
            }
        }
        this.UpdateStatus(DeviceReplyHandler.Success);
    }

    private bool IsBitSet(byte input, int position)
    {
        return (input & (1 << position)) != 0;
    }

    public bool IsSet(UInt16 index)
    {
        // This reverses the numbering used in HandleResponse. For 1557 with Page 1 and Half 1,
        // relIndex is 533 and byteIndex is 66; subtracting 64 gives byte 2, and 533 % 8 gives bit
        // 5.
        UInt16 relIndex = (UInt16)(index - Data.Page * 1024);

        int byteIndex = relIndex / 8;

        if (Data.Half == 1)
        {
            byteIndex -= 64;
        }

        // A number that belongs to the other half falls outside 0..63 here, so it returns false.
        if (byteIndex < 64 && byteIndex >= 0)
        {
            int bitIndex = relIndex % 8;

            return IsBitSet(Data.BitBytes[byteIndex], bitIndex);
        }
        return false;
    }

    public string DescribeSetBits()
    {
        string input = StringTable.Resolve(162);

        for (int i = 0; i < 64; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (IsBitSet(Data.BitBytes[i], j))
                {
                    int number = i * 8 + j + Data.Page * 1024 + Data.Half * 512;
                    input += number + StringTable.Resolve(24299);
                }
            }
        }
        return input;
    }
}
