using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// ICloudManager's members are the publisher's methods of the same job: a hub's network interface set
/// (SetNetworkInterfaceParameters), its telnet settings sent (SetTelnetState), remote access (the hubs bound to the
/// cloud's message broker, ConnectToMqttBrokerAsync), the hubs' networks synced (StateSyncAllSatellitesAsync, .2.cs)
/// and the hubs' data published (PublishDataToSatelliteClouds). The steps that publish calls are the methods of their
/// jobs beside it: the PAN's hub entry (SendDeviceLocationAsync), the location's groups, address sets and lamps
/// (BackupGroupsAsync), the keypads (DoAddSatelliteKeypads, .4.cs: their links and logic, their proxies and
/// buttons' groups) and the model written, saved and checked (PublishData, UpdateObjectsForHub).
/// </summary>
public partial class SatelliteCloudPublisher
{
    Task ICloudManager.SyncClouds()
    {
        return StateSyncAllSatellitesAsync();
    }

    Task ICloudManager.SyncCloudList(IEnumerable<SatelliteCloud> satelliteClouds)
    {
        return PublishDataToSatelliteClouds(satelliteClouds);
    }

    public Task ActivateCloud(SatelliteCloud satelliteCloud, bool save = false)
    {
        return SetNetworkInterfaceParameters(satelliteCloud, save);
    }

    public Task SetCloudState(SatelliteCloud satelliteCloud, bool enabled)
    {
        return SetTelnetState(satelliteCloud, enabled);
    }

    public Task SetCloudStates(IEnumerable<SatelliteCloud> satelliteClouds, bool enabled)
    {
        return ConnectToMqttBrokerAsync(satelliteClouds, enabled);
    }

    /// <summary>PrePublishData's first step: the PAN's hub entry (the hub's name, the location's title, the firmware update flag).</summary>
    private Task UnpublishNetworkAsync(DeviceGateway gateway, SatelliteCloud satelliteCloud)
    {
        return SendDeviceLocationAsync(gateway, satelliteCloud);
    }

    /// <summary>The location's groups, master groups, address sets and lamps in the hub's PAN; their ids.</summary>
    private async Task<IEnumerable<Guid>> PublishLocationAsync(Location location, SatelliteCloud satelliteCloud)
    {
        return await BackupGroupsAsync(location, satelliteCloud);
    }

    /// <summary>The keypads in the hub's PAN (their links and logic on the hub, their proxies and buttons' groups); their ids.</summary>
    private async Task<IEnumerable<Guid>> PublishKeypadsAsync(SatelliteCloud satelliteCloud, DeviceGateway gateway, CommandResult session, IEnumerable<Keypad> keypads)
    {
        return await DoAddSatelliteKeypads(satelliteCloud, gateway, keypads);
    }

    /// <summary>
    /// A hub's publish finished: its data model written, saved and read back (PublishData); the release's ids stay
    /// with the release, so nothing is checked against them.
    /// </summary>
    private Task PostPublishData(SatelliteCloud satelliteCloud)
    {
        return PublishData(satelliteCloud, null);
    }

    /// <summary>The keypads' links and logic on the hub, before their objects are made.</summary>
    private Task UnpublishKeypadsAsync(SatelliteCloud hub, IEnumerable<Keypad> keypads)
    {
        return DoUpdateKeypadLinks(hub, keypads);
    }

    /// <summary>A keypad's proxy and its buttons' groups and targets in the PAN; their ids.</summary>
    private Task<IEnumerable<Guid>> GetKeypadGuidsAsync(DeviceGateway gateway, Keypad keypad)
    {
        return ModifyLightingController(gateway, keypad);
    }

    /// <summary>The keypads' logic on a hub before 1.14B: each keypad linked, then each button's logic set and made active.</summary>
    private Task RemoveKeypadLinksAsync(SatelliteCloud hub, IEnumerable<Keypad> keypads)
    {
        return PublishButtonLogicAsync(hub, keypads);
    }

    /// <summary>The keypad's link on the hub (its logic's MQTT state action).</summary>
    private async Task LinkKeypadAsync(SatelliteCloud hub, Keypad keypad)
    {
        Tuple<InterfaceRecord, EnumCodec.TLogicAction, List<LogicEntry>> link = CreateKeypadLogicEntry(keypad);
        SatelliteResponse response = await publishContext[hub].SetLogicAsync(new ChannelAddress(DeviceExtensions.ToDeviceParams(hub)), link.Item1, link.Item2, link.Item3);
        await ResponseVerificationExtensions.VerifyDeviceAsync(response, hub);
    }

    /// <summary>PublishData's step: the hub's PAN written, saved, read back and given its objects (UpdateObjectsForHub).</summary>
    private Task PublishNetworkAsync(DeviceGateway gateway, CommandResult session, List<Guid> deviceIds)
    {
        return UpdateObjectsForHub(gateway, session, deviceIds);
    }

    /// <summary>PublishData's last step on hubs from 1.16.1: the hub's clear command (Group_disconnectFromSatelliteChannel).</summary>
    private Task ClearPublishedAsync(SatelliteCloud satelliteCloud)
    {
        return Group_disconnectFromSatelliteChannel(satelliteCloud);
    }

    /// <summary>BackupGroupsAsync's tests on the hub's PAN: a group not yet among its groups, a lamp on the hub's network.</summary>
    private sealed class GroupMemberFilter
    {
        public SatelliteCloud satelliteCloud;

        public DeviceGateway hub;

        public bool AllAddressesDiffer(Group group)
        {
            return hub.GroupRecords.All(record => record.LogicalAddress != group.LogicalAddress);
        }

        public bool IncludesLamp(Lamp lamp)
        {
            return lamp.IsProvisioned && lamp.ParentZigBeeDevice != null && lamp.ParentZigBeeDevice.NetworkId == satelliteCloud.NetworkId;
        }
    }

    /// <summary>BackupGroupsAsync's test of a master group: a group of the PAN already stands at its address.</summary>
    private sealed class MasterGroupFilter
    {
        public GroupMemberFilter parentFilter;

        public MasterGroup masterGroup;

        public bool HasMasterAddress(ControllerRecord record)
        {
            return record.LogicalAddress == masterGroup.LogicalAddress;
        }
    }
}
