using Oblania.Data.Entities;
using System.Collections.Generic;

/// <summary>
/// The registry's parts CloudController reads: the cloud session it
/// provisions through, the hubs whose link is not connected (what a reset leaves unregistered) and
/// a hub's link status.
/// </summary>
public partial class CloudHub
{
    public ControllerSession dmpaskhsjm
    {
        get { return Hub; }
    }

    public IEnumerable<SatelliteCloud> dmpaskhsjq
    {
        get { return DisconnectedClouds; }
    }

    public LinkStateCodes.N4StatusCode wuaeashjla(SatelliteCloud cloud)
    {
        return GetStatus(cloud);
    }
}
