/*
 * Gathers multi-part items until their count reaches the PartCount of the latest item, then
 * reports success.
 */
using System.Collections.Generic;

public class ItemCollector : ChainedResponseHandler
{
    private int receivedCount;
    private List<MultiPartItem> items;

    public List<MultiPartItem> Items
    {
        get { return items; }
        private set { items = value; }
    }

    public ItemCollector() 
    {
        this.Items = new List<MultiPartItem>();
        receivedCount = 0;
    }

    internal override void HandleResponse(ResponseHeader header, MultiPartItem response)
    {
        this.Items.Add(response);
        receivedCount++;

        // Duplicates count too. With PartCount 2, any second item received completes the handler.
        if(receivedCount >= response.PartCount)
        {
            this.UpdateStatus(DeviceReplyHandler.Success);
        }
    }
}
