/*
 * Collects numbered parts of the output buffer and copies them into one fixed array. Parts are
 * counted once per distinct number. When the count reaches the total given in the latest part,
 * each part number from 0 up to that total is copied to its slot and success is marked.
 */
using System;
using System.Collections.Generic;
using Oblania.Controller.Response;

public class DmxOutputBufferQuery : GenericMultiPartResponseHandler
{
    private const int MaxResponseCount = 11;
    private const int BytesPerResponse = 50;
    private int receivedCount;

    public List<ReportDMXOutputBufferResponse> Queries = new List<ReportDMXOutputBufferResponse>();

    /// <summary>
    /// 11 parts of 50 bytes each gives a 550-byte buffer. Part n fills bytes 50·n to 50·n+49.
    /// </summary>
    public byte[] OutputBuffer = new byte[MaxResponseCount * BytesPerResponse];

    public DmxOutputBufferQuery()
    {
        this.receivedCount = 0;
    }

    /// <summary>
    /// Collects each part and reassembles the output buffer once all parts arrived.
    /// </summary>
    /// <param name="header"></param>
    /// <param name="response"></param>
    internal override void HandleResponse(MessageHeader header, ReportDMXOutputBufferResponse response)
    {
        // A repeated part number is still stored but not counted again, so duplicates cannot
        // finish the collection early.
        bool isRepeat = Queries.Exists(q => q.number == response.number);
        Queries.Add(response);
        if (!isRepeat)
        {
            receivedCount++;
        }

        Diagnostics2.Logger.Log("QueryDMXOutputBufferResponse: received query #" + response.number);

        // The total is taken from the part just received, not from the first one.
        if (receivedCount >= response.total)
        {
            //Finish processing when we receive the last response
            for (byte i = 0; i < response.total; i++)
            {
                // Only the first stored copy of each part number is used, because the loop breaks
                // after the first match.
                foreach (ReportDMXOutputBufferResponse r in Queries)
                {
                    if (r.number == i)
                    {
                        // Example: part 3 lands at offset 150.
                        int offset = BytesPerResponse * r.number;

                        //Reassemble
                        if (r.output != null)
                        {
                            int count = Math.Min(BytesPerResponse, r.output.Length);
                            // A part that would run past the 550-byte buffer is skipped. Parts
                            // shorter than 50 bytes copy only their length.
                            if (offset >= 0 && offset + count <= OutputBuffer.Length)
                            {
                                Buffer.BlockCopy(r.output, 0, OutputBuffer, offset, count);
                            }
                        }
                        break;
                    }
                }
            }

            //After done processing, handle response
            this.MarkResponseReceived(SuccessStatus);
        }
    }
}
