/*
 * Collects multi-part replies and keeps only the first part for each key. A later part with the
 * same key is dropped and never counted. The handler succeeds once the number of distinct keys
 * reaches the PartCount carried by the newest part.
 */
using System.Collections.Generic;
using System.Linq;

public class DistinctCollector : ResponseHandler
{

    public List<KeyedPart> Items = new List<KeyedPart>();
    public DistinctCollector()
    {

    }

    internal override void HandleResponse(ResponseHeader header, KeyedPart response)
    {
        var existingPartial = Items.FirstOrDefault(x => x.Key == response.Key);

        if(existingPartial == null)
        {
            this.Items.Add(response);

            if (Items.Count >= response.PartCount)
            {
                this.UpdateStatus(DeviceReplyHandler.Success);
            }
        }
    }
}
