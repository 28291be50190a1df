using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

public class ParentHubDetail : Detail
{
    private readonly AppContext appContext;

    #region CTOR

    public ParentHubDetail(AppContext sn) : base("Parent Hub:") 
    {
        appContext = sn;
    }

    #endregion

    #region Overridables

    public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> items)
    {
        // Value is cleared first so that a false result never leaves an earlier hub name on
        // display.
        Value = "";

        if (items != null)
        {
            // Any item that is not a device rules the detail out. An empty collection passes this
            // check but then fails below, because zero networks are found.
            if (items.Where(item => !(item is DeviceTreeItem)).Any())
            {
                return false;
            }
            else if (items.Count() == 1 &&
                      items.FirstOrDefault() != null &&
                      items.FirstOrDefault() is SatelliteCloudTreeItem)
            {
                return false;
            }

            // Distinct collapses devices that share a network. A selection spanning two networks
            // gives a count of 2, so no hub is shown.
            var subnets = items.Select(item => (item as DeviceTreeItem).Device.Network).Distinct();
            if (subnets.Count() == 1 &&
                subnets.FirstOrDefault() != null &&
                subnets.FirstOrDefault().ParentDevice is SatelliteCloud)
            {
                var sc = subnets.FirstOrDefault().ParentDevice as SatelliteCloud;
                bool available = appContext.ShowAlcyone(sc);
                if (available == true)
                {
                    Value = sc.Name;
                }
                else
                {
                    // The hub is still named when unavailable, so the user can tell which hub is
                    // down.
                    Value = sc.Name + " - Unavailable!";
                }
                return true;
            }
        }

        return false;
    }

    #endregion
}
