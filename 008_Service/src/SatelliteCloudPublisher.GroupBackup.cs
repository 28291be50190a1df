/*
 * Builds a backup copy of a location's groups, master groups, digital photosensor address sets and
 * lamps on a satellite cloud's primary network hub, and sends location details and group commands
 * to the cloud. BackupGroupsAsync first sets up a GroupMemberFilter from the cloud. It then makes
 * every create call through that filter's hub and gathers each returned record's Id into one set,
 * which it returns. The address-set and lamp steps run only when DeviceRequirementExtensions
 * reports that the location needs firmware updates. The two private group helpers take their
 * command from the cloud's entry in publishContext and pass it to VerifyDeviceAsync before
 * anything is read from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;

public partial class SatelliteCloudPublisher : ICloudManager
{
    /// <summary>
    /// Returns the Ids of the records handed back by the hub calls; because the result is a
    /// HashSet, an Id returned twice appears once.
    /// </summary>
    public async Task<ISet<Guid>> BackupGroupsAsync(Location location, SatelliteCloud satelliteCloud)
    {
        var groupFilter = new GroupMemberFilter();
        groupFilter.satelliteCloud = satelliteCloud;
        // The filter's satelliteCloud and hub are filled in before any of its predicates run in
        // the loops below.
        groupFilter.hub = GetPrimaryNetwork(groupFilter.satelliteCloud);

        var retVal = new HashSet<Guid>();

        foreach (var g in location.Groups.Where(groupFilter.AllAddressesDiffer))
        {
            // Each call gets a new default CancellationToken, which can never be cancelled, so
            // these hub calls always run to completion.
            var backupGroup = await groupFilter.hub.GetGroupAsync(g.Name, g.LogicalAddress, null, new CancellationToken());
            backupGroup.SourceId = g.Id;
            backupGroup.SubGroups = g.SubGroups
                .Select(GetGroupLogicalAddress)
                .ToArray();
            // Set to false for every group, so only groups that pass the photosensor check below
            // get a satellite channel.
            backupGroup.AutoSatelliteChannel = false;

            //first, let's check if this group even has a photosensor configuration
            var photosensorConfiguration = g.PhotosensorIntensityConfiguration;
            if (photosensorConfiguration != null && photosensorConfiguration.Satellite != null && photosensorConfiguration.Satellite.AnalogInputMasterGroup != null)
            {
                //next, let's see that it has analog master group
                int photoSensorSatellite_AMG_logicalAddress = photosensorConfiguration.Satellite.AnalogInputMasterGroup.LogicalAddress;
                // FirstPortNumber is lowered by one before it is stored, e.g. port 3 is saved as
                // 2.
                uint photoSensorSatellite_AMG_InputPort = photosensorConfiguration.FirstPortNumber - 1;

                //all good, save the input info
                backupGroup.AutoSatelliteChannel = true;
                backupGroup.AutoSatelliteChannel_MG_LogicalAddress = photoSensorSatellite_AMG_logicalAddress;
                backupGroup.AutoSatelliteChannel_Port = (int)photoSensorSatellite_AMG_InputPort;
            }

            retVal.Add(backupGroup.Id);
        }

        var allGroupsAndMasterGroups = new HashSet<ushort>();

        foreach (MasterGroup g in location.MasterGroups.Where(HasLogicalAddress))
        {
            var masterGroupFilter = new MasterGroupFilter();
            masterGroupFilter.parentFilter = groupFilter;
            masterGroupFilter.masterGroup = g;

            // A master group is skipped when any existing group record on the hub matches it
            // according to HasMasterAddress, which can also read the parent filter.
            if (groupFilter.hub.GroupRecords.Any(masterGroupFilter.HasMasterAddress))
                continue;

            // Only master group addresses go into this set, so when two master groups share a
            // logical address only the first one met gets a backup group.
            if (allGroupsAndMasterGroups.Contains(g.LogicalAddress))
                continue;

            allGroupsAndMasterGroups.Add(g.LogicalAddress);

            var backupGroup = await groupFilter.hub.GetGroupAsync("Internal_MasterGroup" + g.LogicalAddress, g.LogicalAddress, null, new CancellationToken());
            backupGroup.SourceId = g.Id;
            backupGroup.SubGroups = g.Groups.OfType<Group>()
                .Select(GetGroupAddress)
                .ToArray();
            backupGroup.AutoSatelliteChannel = false;

            retVal.Add(backupGroup.Id);
        }

        //digital photosensor port intensity values
        if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(groupFilter.satelliteCloud.Location))
        {
            // Each emitter or DMX-out fixture becomes a ChannelKey whose Addresses hold its
            // groups' logical addresses plus the addresses of each of those groups' master groups.
            var emitter_PhotoSensorPortConfigs = location.Emitters
                .Where(HasProvisionedLampGroups);
            var digitalPhotoSensorChecker = new List<ChannelKey>();

            foreach (var emittPhotoConfig in emitter_PhotoSensorPortConfigs)
            {
                var record = new ChannelKey(emittPhotoConfig);

                foreach (var g in emittPhotoConfig.Groups)
                {
                    record.Addresses.Add(g.LogicalAddress);

                    foreach (var mg in g.MasterGroups)
                    {
                        record.Addresses.Add(mg.LogicalAddress);
                    }
                }
                digitalPhotoSensorChecker.Add(record);
            }
            var DMXOutPhotoSensorPortConfigs = location.DmxOutFixtures
                .Where(HasSatelliteGroups);
            foreach (var item in DMXOutPhotoSensorPortConfigs)
            {
                var record = new ChannelKey(new Emitter());

                foreach (var g in item.Groups)
                {
                    record.Addresses.Add(g.LogicalAddress);

                    foreach (var mg in g.MasterGroups)
                    {
                        record.Addresses.Add(mg.LogicalAddress);
                    }
                }
                digitalPhotoSensorChecker.Add(record);
            }

            // HashSet<ushort>.CreateSetComparer compares sets by content and ignores order, so {4,
            // 9} and {9, 4} land in one group and cause a single CreateAddressSetAsync call.
            var digitalPhotosensors_GroupAndMastergroupItems = digitalPhotoSensorChecker
                .GroupBy(GetAddressSet, SelectAddressSetHolder, HashSet<ushort>.CreateSetComparer())
                .Select(GetGroupKey);

            foreach (var arrayOfGroupAddresses in digitalPhotosensors_GroupAndMastergroupItems)
            {
                var r = await groupFilter.hub.CreateAddressSetAsync(arrayOfGroupAddresses, new CancellationToken());

                retVal.Add(r.Id);
            }

            //do the lamps
            {
                var lamps = location.Lamps.Where(groupFilter.IncludesLamp);
                foreach (var item in lamps)
                {
                    var values = await groupFilter.hub.AddLampAsync(
                        item.Name,
                        item.SerialNumber,
                        item.ParentZigBeeDevice.LogicalAddress,
                        item.Channel,
                        item.Emitters.Count(),
                        new CancellationToken()
                    );

                    values.SourceId = item.Id;
                    values.FixtureName = item.LampType.ToString();
                    // Collects the direct parent groups of all of the lamp's emitters as address
                    // values; Distinct removes a group that two emitters share.
                    values.AddressableGroups = item.Emitters.SelectMany(GetDirectParentGroups).Select(GetGroupAddressValue).Distinct().ToArray();
                    retVal.Add(values.Id);
                }
            }
        }

        return retVal;
    }

    public async Task SendDeviceLocationAsync(DeviceGateway request, SatelliteCloud satelliteCloud)
    {
        request.DeviceName = satelliteCloud.Name;
        request.LocationTitle = satelliteCloud.Location.Title;
        // The firmware requirement is sent as 1 or 0, not as a boolean.
        request.RequiresFirmwareUpdate = DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(satelliteCloud.Location) ? 1 : 0;
        await request.SendAsync(new CancellationToken());
    }

    private async Task<uint> Group_GetCurrentAddressAssignedToAsync(SatelliteCloud workingSatelliteCloud)
    {
        var target = DeviceExtensions.SatelliteCloudControlTarget(workingSatelliteCloud);
        // The query uses the command factory that publishContext holds for this cloud.
        var command = publishContext[workingSatelliteCloud].CreateQueryCommand(target, 12, null);
        await ResponseVerificationExtensions.VerifyDeviceAsync(command, workingSatelliteCloud);

        var gg = command.ReturnedAddress;

        // If verification leaves ReturnedAddress empty, a ProvisioningException is thrown that
        // names the sent command and the reported status, so callers never receive a made-up
        // address.
        if (gg == null)
        {
            throw new ProvisioningException(new MessageFailure<Device>(workingSatelliteCloud, "Command: " + command.SentPacket.Frame.Command.ToString(), command.Status.oblaniaStatus.ToString()));
        }

        return gg.Value;
    }

    private async Task Group_disconnectFromSatelliteChannel(SatelliteCloud workingSatelliteCloud)
    {
        var target = DeviceExtensions.SatelliteCloudControlTarget(workingSatelliteCloud);
        // Sends a clear command to the same control target that the address query uses and returns
        // once VerifyDeviceAsync completes; nothing is read from the command.
        var command = publishContext[workingSatelliteCloud].CreateClearCommand(target);
        await ResponseVerificationExtensions.VerifyDeviceAsync(command, workingSatelliteCloud);
    }
}

/// <summary>
/// Keeps the IDeviceRegistry given to its constructor in a private field.
/// </summary>
public class ServiceHolder
{
    private IDeviceRegistry m_aux;

    public ServiceHolder(IDeviceRegistry aux)
    {
        m_aux = aux;
    }
}
