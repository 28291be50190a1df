using System.Collections.Generic;

public class ItemCollector : ChainedResponseHandler
{
    private int receivedCount;
    private List<mnpsnfkcgo> items;

    public List<mnpsnfkcgo> Items
    {
        get { return items; }
        private set { items = value; }
    }

    public ItemCollector() 
    {
        this.Items = new List<mnpsnfkcgo>();
        receivedCount = 0;
    }

    /// <summary>
    /// Completes once the number of parts received reaches the total that the latest part reports.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header, mnpsnfkcgo response)
    {
        this.Items.Add(response);
        receivedCount++;

        // Duplicate parts are counted too, so a repeated part can end the collection early.
        if(receivedCount >= response.ritbipjwpy)
        {
            this.UpdateStatus(unnshajbiv.Success);
        }
    }
}
