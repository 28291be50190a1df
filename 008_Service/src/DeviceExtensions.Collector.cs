using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;

public static partial class DeviceExtensions
{
    /// <summary>
    /// A publish's refused messages as the devices they went to (the location collector's results): a builder's target
    /// by its address (FilterDevices), a device's own message by the device's address.
    /// </summary>
    public static IEnumerable<DeviceResult<Device>> ResolveDeviceTargets(IEnumerable<DeviceResult<DmxMsgIndex>> refused, ISet<Device> devices)
    {
        var results = new HashSet<DeviceResult<Device>>();
        foreach (DeviceResult<DmxMsgIndex> failure in refused.Where(f => f != null && f.Value != null))
        {
            IEnumerable<Device> targets = failure.Value.Target != null
                ? FilterDevices(failure.Value.Target, devices)
                : devices.Where(d => failure.Value.Device != null && failure.Value.IsFor(d.ToDeviceParams()));
            results.UnionWith(targets.Select(d => new FailureResult<Device>(d, failure.ErrorCondition, failure.ErrorString) { Status = failure.Status }));
        }
        return results;
    }
}
