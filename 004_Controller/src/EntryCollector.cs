/*
 * Gathers multi-part entries until their number reaches the EntryCount of the latest entry, then
 * reports success.
 */
using System.Collections.Generic;

public class EntryCollector : ChainedResponseHandler
{
    private int receivedCount;
    private List<MultiPartEntry> entries;

    public List<MultiPartEntry> Entries
    {
        get { return entries; }
        private set { entries = value; }
    }

    public EntryCollector() 
    {
        this.Entries = new List<MultiPartEntry>();
        receivedCount = 0;
    }

    internal override void HandleResponse(ResponseHeader header, MultiPartEntry response)
    {
        this.Entries.Add(response);
        receivedCount++;

        // Every arrival counts, duplicates included. With EntryCount 3, the third entry received
        // triggers success.
        if(receivedCount >= response.EntryCount)
        {
            this.UpdateStatus(DeviceReplyHandler.Success);
        }
    }
}
