using System.Collections.Generic;

public class EntryCollector : ChainedResponseHandler
{
    private int receivedCount;
    private List<mnpsnfkcie> entries;

    public List<mnpsnfkcie> Entries
    {
        get { return entries; }
        private set { entries = value; }
    }

    public EntryCollector() 
    {
        this.Entries = new List<mnpsnfkcie>();
        receivedCount = 0;
    }

    /// <summary>
    /// Completes once the entry count reaches the total carried in each entry.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header, mnpsnfkcie response)
    {
        this.Entries.Add(response);
        receivedCount++;

        if(receivedCount >= response.uqmxhcdatg)
        {
            this.UpdateStatus(unnshajbiv.Success);
        }
    }
}
