using System.Collections;
using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>The lamp control's controllers (ILightingService): those of the hubs' registry opened last,
/// and the hubs of that installation (DBRod).</summary>
public partial class InstallationConnection
{
    public DeviceController this[Device device] { get { return registry[device]; } }

    public IEnumerable<DeviceController> this[Group group] { get { return registry[group]; } }

    public IEnumerable<DeviceController> FindForGroup(Group group)
    {
        return registry.FindForGroup(group);
    }

    public IEnumerator<DeviceController> GetEnumerator()
    {
        return registry.GetEnumerator();
    }

    /// <summary>The hubs of the installation opened last; none before ConnectAsync.</summary>
    public IEnumerable<SatelliteCloud> DBRod
    {
        get { return Location == null ? new SatelliteCloud[0] : (IEnumerable<SatelliteCloud>)Location.SatelliteClouds; }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
