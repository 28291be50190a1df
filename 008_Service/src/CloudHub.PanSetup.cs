using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>The networks SatelliteCloudPublisher syncs the PANs of: those of the hubs whose link is connected.</summary>
public partial class CloudHub
{
    public IEnumerable<Network> xpmgdksghb
    {
        get { return AllNetworks; }
    }
}
