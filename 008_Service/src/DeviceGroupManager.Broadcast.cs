using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// The diagnostics' broadcast check (the connection's Broadcast): the device's members of the broadcast group
/// (the address given, 0xFFFF) cleared, then set to the logical addresses whose acknowledgements it reports.
/// </summary>
public partial class DeviceGroupManager : IBroadcastOperations
{
    public Task ClearBroadcastStatusBitsAsync(Device device, ushort address)
    {
        return SetDeviceChannel(device, address);
    }

    public Task SetBroadcastAckAddressesAsync(Device device, ushort address, List<ushort> logicalAddresses)
    {
        return SetDeviceChannelList(device, address, logicalAddresses);
    }
}
