/*
 * Assembles a 525-entry mapping table from up to 21 indexed parts of 25 channels each. Parts are
 * kept as they arrive. Once the distinct part count reaches the current part's PartCount, each
 * part is copied into its slice of the table in index order, and then success is reported.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;
using System.Collections.Generic;

public class MappingHandler : GenericMultiPartResponseHandler
{
    private const int MaxParts = 21;

    private const int PartSize = 25;

    private int receivedCount;

    public List<MappingPart> parts = new List<MappingPart>();

    /// <summary>
    /// 21 parts × 25 entries = 525 slots.
    /// </summary>
    public MappingEntry[] mappingTable = new MappingEntry[525];

    public MappingHandler()
    {
        receivedCount = 0;
    }

    protected override void HandleResponse(MessageHeader header, MappingPart response)
    {
        // A repeated part index does not count again, so it cannot end the wait early.
        if (!parts.Exists(p => p.PartIndex == response.PartIndex))
            receivedCount++;
        parts.Add(response);
        Diagnostics2.Logger.InfoFormat("QueryDMXInputMappingResponse: received query #" + response.PartIndex);
        if (receivedCount >= response.PartCount)
        {
            // A PartCount above 21 would run past the 525 slots, so it is reported as an error.
            if (response.PartCount > MaxParts)
            {
                MarkError();
                return;
            }
            for (byte b = 0; b < response.PartCount; b++)
            {
                // FindIndex returns the first stored part with that index, so for a repeated index
                // the earliest copy is used.
                int index = parts.FindIndex((MappingPart candidate) => candidate.PartIndex == b);
                // A missing part index fails the whole reply.
                if (index < 0)
                {
                    MarkError();
                    return;
                }
                MappingPart part = parts[index];
                // Part 4 starts at slot 100 and fills slots 100 to 124.
                int num = PartSize * part.PartIndex;
                for (int i = 0; i < PartSize; i++)
                {
                    mappingTable[i + num] = part.Channels[i];
                }
            }
            MarkResponseReceived(SuccessStatus);
        }
    }
}
