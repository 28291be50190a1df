using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// The hub's N4 data model as SatelliteCloudPublisher reads and fills it: the hub's cloud session (CommandResult)
/// holds the hub's networks (DeviceGateway: a PAN with the objects it holds and its telnet settings). No message or
/// record in the tree (004, 010) carries this model or its requests, so each request on it is refused by name
/// (NotSupportedException). The members carry the names the publisher calls them by, their types taken from that use
/// (README: written from their callers' use, guesses to recheck).
/// </summary>
public class DeviceGroupCollection
{
    /// <summary>The hub's networks (PANs) in its data model; the publisher takes the first.</summary>
    public IEnumerable<DeviceGateway> mnxgwystlh
    {
        get { throw DeviceGateway.Refused("The hub's networks in its N4 data model"); }
    }
}

public partial class CommandResult : DeviceGroupCollection
{
    /// <summary>The session read again from the hub (its refresh).</summary>
    public Task Refresh()
    {
        return RefreshAsync();
    }
}

/// <summary>A network (PAN) of the hub's N4 data model.</summary>
public class DeviceGateway
{
    /// <summary>The ids of the objects the PAN holds (checked after a publish).</summary>
    public IEnumerable<Guid> jsbbpbjlwb
    {
        get { throw Refused("The objects a PAN holds in the hub's N4 data model"); }
    }

    public bool TelnetEnabled { get; set; }

    public string TelnetUsername { get; set; }

    public string TelnetPassword { get; set; }

    public int TelnetPort { get; set; }

    /// <summary>The PAN's telnet settings written to the hub.</summary>
    public Task Configure()
    {
        throw Refused("A PAN's telnet settings written to the hub's N4 data model");
    }

    internal static NotSupportedException Refused(string request)
    {
        return new NotSupportedException(request + ": no message or record in the tree carries the hub's N4 data model.");
    }
}
