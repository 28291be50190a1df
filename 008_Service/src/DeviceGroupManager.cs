using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data;
using Oblania.Controller.Response;
using Oblania.UI.Reporting;
using ActionDevice = InterfaceRecord;
using LampKind = Oblania.Data.Entities.LampType;

public partial class DeviceGroupManager : ILampService
{
    private IDeviceRegistry _deviceRegistry;

    internal DeviceGroupManager(IDeviceRegistry deviceRegistry)
    {
        _deviceRegistry = deviceRegistry;
    }

    /// <summary>
    /// Wrapper that will add an endpoint to group and account for whether it is native or not as well as satellite.
    /// </summary>
    /// <param name="lamp"></param>
    /// <param name="group"></param>
    /// <returns></returns>
    public async Task SetLampGroup(Lamp lamp, Group group)
    {
        // The lamp is powered through the registry before any group message is sent; the
        // controller is then looked up for this lamp.
        await _deviceRegistry.SetPowerAsync(lamp, true, false);
        var controller = _deviceRegistry[lamp];

        // Native lamps also need each emitter added to the group through the satellite, before the
        // lamp-level endpoint is added below.
        if (lamp.LampType == LampKind.Native)
        {
            List<Emitter> provisionedEmitters = new List<Emitter>();

            // Emitters are sorted by SubChannel so the endpoint list goes out in ascending
            // sub-channel order, e.g. channel 5 with emitters 2, 0, 1 becomes (5,0), (5,1), (5,2).
            provisionedEmitters.AddRange(lamp.Emitters.OrderBy(api => api.SubChannel));
            List<ActionDevice> endpoints = new List<ActionDevice>(provisionedEmitters.Select(api => new ActionDevice(StatusCodes.InterfaceType.Native, (ushort)lamp.Channel, (ushort)api.SubChannel)));

            // ushort.MaxValue is passed for both address fields of the satellite target instead of
            // a specific lamp address.
            var responseAdd = controller.SendToHostAddEndpointsToGroup(DeviceExtensions.SatelliteControlTarget(lamp.Satellite, false, ushort.MaxValue, ushort.MaxValue), group.LogicalAddress, endpoints);
            await responseAdd.Task.ConfigureAwait(false);
            if (responseAdd.WasNotSuccessful())
            {
                throw new ProvisioningException(new MessageFailure<Device>(lamp.Satellite, "AddLocalAddressesToGroup", responseAdd.Status.ToString()));
            }
        }

        // Repeaters never get a lamp-level group entry; a native repeater only has its emitters
        // added above.
        if (!lamp.IsRepeater)
        {
            GenericHandler response;
            // Lamps that pass the feature 1.2 check get the host-routed message; all others fall
            // back to the direct add.
            if (DeviceRequirementExtensions.DeviceSupportsLinearOrSatelliteFeature1_2(lamp))
            {
                response = controller.SendToHostAddEndpointToGroup(DeviceExtensions.LampControlTarget(lamp), group.LogicalAddress);
            }
            else
            {
                response = controller.AddEndpointToGroup(DeviceExtensions.LampControlTarget(lamp), group.LogicalAddress);
            }

            await response.Task.ConfigureAwait(false);
            if (response.WasSuccessful())
            {
                AppLog.Instance.Info("AddingLampToGroup: {0} was added to Group {1}", lamp.Name, group.LogicalAddress.ToString());
            }
            else
            {
                AppLog.Instance.Info("AddingLampToGroup: FAILED {0} was not added to Group {1}", lamp.Name, group.LogicalAddress.ToString());
                // The failure is logged before the exception, so the log shows which lamp and
                // group were involved even if the caller swallows the error.
                throw new ProvisioningException(new MessageFailure<Device>(lamp, "AddEndpointToGroup", response.Status.ToString()));
            }
        }
    }

    /// <summary>
    /// Deprecated - Remove a lamp, or all lamps of a satellite, from all of their groups
    /// </summary>
    /// <param name="device"></param>
    [Obsolete("should use RemoveFromAllGroups in the lamp entity")]
    public void ClearDeviceLinks(Device device)
    {
        if (device is Lamp)
        {
            // Only the groups reachable through the lamp's emitters are touched, and each group's
            // timestamp is refreshed afterwards.
            var groups = RemoveLampFromGroupsAndEmitters(device as Lamp);

            foreach (var g in groups)
            {
                g.UpdatedAt = DateTime.UtcNow;
            }
        }
        else if (device is Satellite)
        {
            var satellite = device as Satellite;
            foreach (var lamp in satellite.ProvisionedLamps)
            {
                var groups = RemoveLampFromGroupsAndEmitters(lamp);

                foreach (var g in groups)
                {
                    g.UpdatedAt = DateTime.UtcNow;
                }
            }
        }
    }

    /// <summary>
    /// Deprecated - use `RemoveFromAllGroups` in the Lamp entity instead.
    /// </summary>
    /// <param name="lamp"></param>
    /// <returns></returns>
    [Obsolete]
    private List<Group> RemoveLampFromGroupsAndEmitters(Lamp lamp)
    {
        // The groups are copied into a list first because removing emitters may change
        // AllEmitterGroups while it is being enumerated.
        var groups = lamp.AllEmitterGroups.ToList();
        foreach (var g in groups)
        {
            g.RemoveEmitters(lamp.Emitters);
        }

        return groups;
    }

    /// <summary>
    /// Wrapper to obtain all logical addresses for a group
    /// </summary>
    /// <param name="device">device to direct message to </param>
    /// <param name="group">the group to get the logicals addresses from</param>
    /// <returns></returns>
    public async Task<HashSet<ushort>> GetLogicalAddressesAsync(Device device, Group group)
    {
        return await GetLogicalAddressesForGroupAsync(device, group.LogicalAddress);
    }

    /// <summary>
    /// Wrapper to obtain all logical addresses for a group via it's logical address 
    /// </summary>
    /// <param name="device">device to direct message to</param>
    /// <param name="groupLogicalAddress">the group logical address</param>
    /// <returns></returns>
    public async Task<HashSet<ushort>> GetLogicalAddressesForGroupAsync(Device device, ushort groupLogicalAddress)
    {
        // A HashSet drops any address reported more than once across the responses.
        var set = new HashSet<ushort>();

        var response = _deviceRegistry[device].SendToHostGetLogicalAddressesFromGroup(DeviceExtensions.ToDeviceParams(device), groupLogicalAddress);
        await response.Task;
        if (response.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.Success)
        {
            foreach (var asset in response.Responses)
            {
                // Only the first addressesCount entries of each response are valid; later array
                // slots are ignored.
                for (uint i = 0; i < asset.addressesCount; i++)
                {
                    set.Add(asset.addresses[i]);
                }
            }
        }
        else
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "GetLogicalsFromGroup", response.Status.ToString()));
        }
        return set;
    }

    /// <summary>
    /// Wrapper to remove all endpoints from a group
    /// </summary>
    /// <param name="device">device to direct message to</param>
    /// <param name="groupLogicalAddress">the group to remove all devices from</param>
    /// <returns></returns>
    public async Task SetDeviceChannel(Device device, ushort groupLogicalAddress)
    {
        // The group clear is sent up to 3 times, as set by the count given to RetryRunner, and
        // only the last response is checked.
        var response = await RetryRunner.RunAsync<SatelliteResponse>(_deviceRegistry[device], () => _deviceRegistry[device].SendToHostGroupClear(DeviceExtensions.DeviceControlTarget(device), groupLogicalAddress), 3, 0);

        if (response.WasNotSuccessful())
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "RemoveAllLogicalsFromGroup", response.Status.ToString()));
        }
    }

    /// <summary>
    /// Wrapper to add a range of addresses to a group.
    /// </summary>
    /// <param name="device">device to direct message to</param>
    /// <param name="groupLogicalAddress">the group to add the logicals to</param>
    /// <param name="logicalAddresses">the logical addresses to add to the group</param>
    /// <returns></returns>
    public async Task SetDeviceChannelList(Device device, ushort groupLogicalAddress, List<ushort> logicalAddresses)
    {
        // An empty address list is still sent; no check is made here.
        var handler = await _deviceRegistry[device].AddEndpointsToGroupAsync(DeviceExtensions.DeviceControlTarget(device), groupLogicalAddress, logicalAddresses);
        if (handler.WasNotSuccessful())
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "AddLogicalsToGroup", handler.Status.ToString()));
        }
    }
}
