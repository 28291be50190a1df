using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// PublishingExtensions' channel change unit: each device of the
/// network but the hubs is sent the pending network to join (DeviceCache.BuildZigbeeInfoActions).
/// </summary>
public static partial class PublishingExtensions
{
    public static CommandPublisher CreateZigbeeNetworkDiff(this Network network, Network oldNetwork)
    {
        var publisher = new CommandPublisher();
        // Hubs are excluded. Pendants send the address of their first emitter group as the brand
        // value, or 1 when they have none; all other devices send 0.
        var zigbeeDevices = new HashSet<Device>(network.ProvisionedZigbeeDevices.Where(d => d.DeviceType != Oblania.Controller.Controller.DeviceTypes.Hub));
        foreach (Device zigbeeDevice in zigbeeDevices)
        {
            ushort zigbeeDeviceBrand;
            if (zigbeeDevice.DeviceType == Oblania.Controller.Controller.DeviceTypes.Pendant)
            {
                Group defaultMasterGroup = zigbeeDevice.AllEmitterGroups.FirstOrDefault();
                zigbeeDeviceBrand = defaultMasterGroup != null ? defaultMasterGroup.LogicalAddress : (ushort)1;
            }
            else
            {
                zigbeeDeviceBrand = 0;
            }
            // Network parameters come from the old network, so devices receive the info while
            // still on their previous settings.
            publisher.Queue(zigbeeDevice, DeviceCache.BuildZigbeeInfoActions(DeviceExtensions.DeviceControlTarget(zigbeeDevice), DeviceExtensions.ToNetworkParams(oldNetwork), zigbeeDevice.LogicalAddress, zigbeeDeviceBrand, false));
        }
        return publisher;
    }
}
