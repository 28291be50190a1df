/*
 * Gathers acknowledgement parts until a set number of distinct ids is acknowledged, then reports
 * success. Ids go into a set, so a repeated id counts once. Each part also adds to a running total
 * and is timed from construction.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;
using System;
using System.Collections.Generic;

public class AckHandler : GenericMultiPartResponseHandler
{
    public HashSet<ushort> AcknowledgedIds;
    private int expectedCount;
    public uint AckTotal;
    private DateTime startTime;
    /// <summary>
    /// Largest time since construction seen by any part, in milliseconds; -1 marks that no part has
    /// arrived yet.
    /// </summary>
    private double maxElapsed;

    public AckHandler(int expected)
    {
        AcknowledgedIds = new HashSet<ushort>();
        expectedCount = expected;
        AckTotal = 0u;
        startTime = DateTime.Now;
        maxElapsed = -1.0;
    }

    internal override void HandleResponse(MessageHeader header, AckPart response)
    {
        var now = DateTime.Now;
        double num =(now - startTime).TotalMilliseconds;
        if (num > maxElapsed)
        {
            maxElapsed = num;
        }

        // Each part adds one for itself plus its Count, so parts with Count 0 and 3 give AckTotal
        // 5.
        AckTotal += 1u + response.Count;
        for (var i = 0; i < response.IdCount; i++)
        {
            AcknowledgedIds.Add(response.Ids[i]);
        }

        // Counts distinct ids only, so with expected 2 the ids 7, 7, 9 finish on the part carrying
        // 9; an expected count of 0 finishes on the first part.
        if (AcknowledgedIds.Count >= expectedCount)
        {
            Diagnostics2.Logger.InfoFormat("Recieved last ack after " + num + " ms");
            MarkResponseReceived(SuccessStatus);
        }
    }
}
