/*
 * Gathers content-summary parts that may arrive in any order, ignoring repeats by sequence number.
 * Once enough distinct parts are held, their items are flattened into ContentItems and the request
 * is marked answered.
 */
using System.Collections.Generic;
using System;

using Oblania.Controller.Response;
using Oblania.Generated;

public class TGetFullContentSummaryResponseHandler : GenericMultiPartResponseHandler
{
    private List <ContentSummaryPart> messages;
    public List<ContentSummaryItem> ContentItems;
    private List<ushort> sequenceList; 
    private int numReceived;

    public TGetFullContentSummaryResponseHandler()
    {
        messages = new List<ContentSummaryPart>();
        ContentItems = new List<ContentSummaryItem>();
        sequenceList = new List<ushort>();
        numReceived = 0;
    }


    /// <summary>
    /// Response packets are coming in from devices out of order and concurrently. Duplicates are dropped,
    /// and once the number of received parts reaches the sequence count, the items of all parts are
    /// collected and the response is marked as received.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, ContentSummaryPart response)
    {
        // A repeated sequence is neither stored nor counted, but the completion check below still
        // runs for it.
        if (sequenceList.Contains(response.sequence))
        {
            Diagnostics2.Logger.LogInfo("GetFullContentSummary: Received Duplicate!");
        } else {
            sequenceList.Add(response.sequence);
            messages.Add(response);
            numReceived++;
        }

        // The target comes from whichever part arrived last. With a sequenceCount of 3 and
        // arrivals 2, 0, 2, 1, completion happens on the fourth message with three stored parts.
        if (numReceived >= response.sequenceCount)
        {
            foreach (var m in messages)
            {
                // Only the first linearCount entries of each part's linears are copied, in the
                // order the parts arrived.
                for (int j = 0; j < m.linearCount; ++j)
                {
                    ContentItems.Add(m.linears[j]);
                }
            }

            // The stored parts are released, but sequenceList and numReceived keep their values.
            messages.Clear();
            MarkResponseReceived(SuccessStatus);
        }
    }
}
