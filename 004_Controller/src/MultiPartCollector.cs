/*
 * Collects fault block query replies in arrival order. Success is marked once the number received
 * reaches the total carried in the latest reply.
 */
using System.Collections.Generic;
using Oblania.Controller.Response;

public class MultiPartCollector : GenericMultiPartResponseHandler
{
    /// <summary>
    /// Total responses.
    /// </summary>
    private int totalResponseCount;

    public List<QueryActiveFaultBlockResponse> Items
    {
        get; private set;
    }

    public MultiPartCollector()
    {
        this.Items = new List<QueryActiveFaultBlockResponse>();
        this.totalResponseCount = 0;
    }

    internal override void HandleResponse(MessageHeader header, QueryActiveFaultBlockResponse response)
    {
        // There is no duplicate check here, so a repeated reply is both stored and counted.
        this.Items.Add(response);
        this.totalResponseCount++;

        // Example: with a total of 2, the second reply completes the request even if it repeats
        // the first.
        if (this.totalResponseCount >= (int) response.totalCount)
        {
            this.MarkResponseReceived(SuccessStatus);
        }
    }
}
