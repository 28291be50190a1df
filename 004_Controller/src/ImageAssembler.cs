/*
 * Reassembles an image of 11 blocks of 50 bytes each, 550 bytes in all, from separately arriving
 * blocks. Once the number of distinct indices reaches TotalBlocks, each block is copied into place
 * and success is reported.
 */
using System;
using System.Collections.Generic;

public class ImageAssembler : ChainedResponseHandler
{
    private const int BlockCount = 11;
    private const int BlockSize = 50;
    private int receivedCount;

    public List<ImageBlock> Blocks = new List<ImageBlock>();
    public byte[] Image = new byte[BlockCount * BlockSize];

    public ImageAssembler() 
    {
        receivedCount = 0;
    }

    internal override void HandleResponse(ResponseHeader header, ImageBlock response)
    {
        // A repeated block index does not count again, so it cannot end the wait early.
        if (!this.Blocks.Exists(b => b.Index == response.Index))
            receivedCount++;
        this.Blocks.Add(response);

        Logger.Instance.Write(StringTable.Resolve(113) + response.Index, new object[0]);

        if (receivedCount >= response.TotalBlocks)
        {
            // Duplicate blocks stay in Blocks, but only the first block stored with each index is
            // copied. For example, block 3 lands at bytes 150 through 199.
            for (byte i = 0; i < response.TotalBlocks; i++)
            {
                foreach (ImageBlock serPartial in this.Blocks)
                {
                    if (serPartial.Index == i)
                    {
                        int pos = BlockSize * serPartial.Index;
                        Buffer.BlockCopy(serPartial.Bytes, 0, this.Image, pos, BlockSize);
                        break;
                    }
                }
            }
            this.UpdateStatus(DeviceReplyHandler.Success);
        }
    }
}
