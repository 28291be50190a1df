using System.Collections.Generic;

/// <summary>
/// Periodic response handler collecting headers and their items.
/// </summary>
public class HeaderCollectorHandler : ChainedResponseHandler
{
    private int tablesReturnedCounter;
    public List<TLightTableHeader> Headers = new List<TLightTableHeader>();
    public List<ChannelAddress> Items = new List<ChannelAddress>();
    
    /// <summary>
    /// Initializes a new instance of the <see cref="HeaderCollectorHandler"/> class.
    /// </summary>
    public HeaderCollectorHandler() : base()
    {
        this.tablesReturnedCounter = 0;
    }
    
    /// <summary>
    /// Gathers table headers and their channel addresses across packets until the total reported in
    /// the reply is reached.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header,
       TLightTableHeader response)
    {
        this.Headers.Add(response);
        // Only the first nrOfTablesInThisMsg entries are taken, and tables must hold at least that
        // many.
        for (int i = 0; i < response.nrOfTablesInThisMsg; i++)
        {
            this.Items.Add(response.tables[i]);
        }
        this.tablesReturnedCounter += response.nrOfTablesInThisMsg;

        // The comparison uses the total in the current packet, so with a total of 5 and 3 plus 2
        // tables, success comes on the second packet.
        if (this.tablesReturnedCounter >= response.nrOfTablesAvailableInTotal)
        {
            this.UpdateStatus(SuccessStatus);
        }
    }
}
