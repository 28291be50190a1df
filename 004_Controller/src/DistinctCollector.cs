using System.Collections.Generic;
using System.Linq;

public class DistinctCollector : ResponseHandler
{

    public List<mnpsnfkcas> Items = new List<mnpsnfkcas>();
    public DistinctCollector()
    {

    }

    /// <summary>
    /// Parts whose key is already in the list are ignored, so duplicates neither count toward
    /// completion nor replace the first copy.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header, mnpsnfkcas response)
    {
        var existingPartial = Items.FirstOrDefault(x => x.hhkwihvarz == response.hhkwihvarz);

        if(existingPartial == null)
        {
            this.Items.Add(response);

            // Completion uses the total from the newest part.
            if (Items.Count >= response.hhkwihvary)
            {
                this.UpdateStatus(unnshajbiv.Success);
            }
        }
    }
}
