/*
 * Gathers fault block replies, keeping one entry per block index. Success is marked once the
 * number of distinct blocks reaches the total given in the reply.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Response;

public class EntryCollectionHandler : GenericHandlerWithResponse
{
    public List<ReportActiveFaultBlockResponse> Entries = new List<ReportActiveFaultBlockResponse>();

    public EntryCollectionHandler()
    {
    }

    internal override void HandleResponse(
        MessageHeader header,
        ReportActiveFaultBlockResponse response
        )
    {

        //Search the list to see if we already received this response; if not, save it.
        var foundResponse = Entries.FirstOrDefault((entry) => entry.blockIndex == response.blockIndex);
        // A repeat of an already stored block index is dropped entirely and does not trigger the
        // completion check.
        if (foundResponse == null)
        {
            Entries.Add(response);
            // Example: with a total of 3, success is marked when the third distinct block arrives.
            if (Entries.Count >= response.totalFaultBlocks)
            {
                MarkResponseReceived(SuccessStatus);
            }
        }
    }
}
