/*
 * Collects event queue replies in arrival order. Success is marked when the count of replies
 * received reaches the total given in the latest reply.
 */
using System.Collections.Generic;
using Oblania.Controller.Response;

public class MultiPartListHandler : GenericMultiPartResponseHandler
{
    /// <summary>
    /// Total responses.
    /// </summary>
    private int totalResponseCount;

    public List<QueryEventQueueResponse> Parts
    {
        get; private set;
    }

    public MultiPartListHandler()
    {
        this.Parts = new List<QueryEventQueueResponse>();
        this.totalResponseCount = 0;
    }

    internal override void HandleResponse(MessageHeader header, QueryEventQueueResponse response)
    {
        // Every reply is stored and counted, including repeats, because nothing checks for
        // duplicates.
        this.Parts.Add(response);
        this.totalResponseCount++;

        if (this.totalResponseCount >= response.totalCount)
        {
            this.MarkResponseReceived(SuccessStatus);
        }
    }
}
