using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
/// server side group membership methods for lamps
/// </summary>
public class LampService : IFieldMapper
{
    #region constructor

    /// <summary>
    /// create instance
    /// </summary>
    /// <param name="records"></param>
    internal LampService(IRecordCollection records)
    {
        this.records = records;
    }

    #endregion

    #region public methods

    /// <summary>
    /// Add a device to a group.
    /// Composite devices first get their channels programmed into the group.
    /// </summary>
    /// <param name="device">device to add</param>
    /// <param name="group">the group to add the device to</param>
    /// <returns>Task which blocks till the command is complete</returns>
    public async Task MapField(ChildDevice device, ItemGroup group)
    {
        // The device is saved before its connection is looked up, so the record exists for the
        // lookup that follows.
        await records.Save((Device)device, true, false);
        LampConnection link = records[(Device)device];

        if (device.Kind == DeviceKind.Composite)
        {
            List<ChildKey> slots = new List<ChildKey>();
            // Channels are programmed in ascending index order, whatever order ChildKeys has.
            slots.AddRange(device.ChildKeys.OrderBy(k => k.Index));

            List<ActionStep> commands = new List<ActionStep>();
            commands.AddRange(slots.Select(k => new ActionStep(LampProtocol.InterfaceType.Channel, (ushort)device.Address, (ushort)k.Index)));

            // Composite devices have their channels programmed into the group before the device
            // itself joins it; a failure here stops the join.
            LampResult outcome = link.ConfigureGroup((ChannelValue)DeviceProtocolHelpers.ToButtonMessage(device.Parent, false, 65535, 65535), group.Id, commands);
            await outcome.Completion.ConfigureAwait(false);

            if (ReplyStatus.Failed(outcome))
            {
                throw new ServiceException(new EntityErrorInfo<Device>(device.Parent, ResourceStrings.Get(28936), outcome.Status.ToString()));
            }
        }

        // Virtual devices stop after saving and channel setup and never get a join command.
        if (((Device)device).IsVirtual)
        {
            return;
        }

        LampReply reply;
        // Devices that meet the V1_2 pair check get the newer join command; all others get the
        // legacy one.
        if (DeviceVersionExtensions.DeviceMeetsV1_2Pair(device))
        {
            reply = link.JoinGroup((ChannelValue)DeviceProtocolHelpers.ToLightMessage(device), group.Id);
        }
        else
        {
            reply = link.JoinGroupLegacy((ChannelValue)DeviceProtocolHelpers.ToLightMessage(device), group.Id);
        }

        await reply.Completion.ConfigureAwait(false);

        if (ReplyStatus.Succeeded(reply))
        {
            LogManager.Default.Info(ResourceStrings.Get(29039), ((Device)device).Name, group.Id.ToString());
        }
        else
        {
            LogManager.Default.Info(ResourceStrings.Get(28993), ((Device)device).Name, group.Id.ToString());
            // The failure is logged first and then raised, so the caller sees an error while the
            // log keeps the device name and group id.
            throw new ServiceException(new EntityErrorInfo<Device>((Device)device, ResourceStrings.Get(28808), reply.Status.ToString()));
        }
    }

    /// <summary>
    /// Remove a device from all of its groups.
    /// For a device group every member device is removed from its groups.
    /// </summary>
    /// <param name="device">device to remove</param>
    [Obsolete("should use RemoveFromAllGroups in the lamp entity")]
    public void ClearMapping(Device device)
    {
        if (device is ChildDevice)
        {
            // Each group the device was removed from gets a fresh UTC modification time.
            foreach (ItemGroup group in RemoveFromAssocations(device as ChildDevice))
            {
                ((AccountInfo)group).LastModified = DateTime.UtcNow;
            }
        }
        else if (device is DeviceGroup)// is a group
        {
            foreach (ChildDevice child in (device as DeviceGroup).Children)// for all items in group
            {
                // The group is marked modified once per child, so a group with no children stays
                // unmarked.
                device.State = Device.DeviceState.Modified;
                foreach (ItemGroup group in RemoveFromAssocations(child))
                {
                    group.LastModified = DateTime.UtcNow;
                }
            }
        }
    }

    /// <summary>
    /// Get all the groups of a device
    /// </summary>
    /// <param name="device">device to request groups from</param>
    /// <param name="group">group whose id is queried</param>
    /// <returns>Hashset of ushorts containing the groups</returns>
    public async Task<HashSet<ushort>> GetMappedIds(Device device, ItemGroup group)
    {
        return await GetMappedIds(device, group.Id);
    }

    /// <summary>
    /// Get all the groups of a device
    /// </summary>
    /// <param name="device">device to request groups from</param>
    /// <param name="slotId">id to query</param>
    /// <returns>Hashset of ushorts containing the groups</returns>
    public async Task<HashSet<ushort>> GetMappedIds(Device device, ushort slotId)
    {
        HashSet<ushort> hset = new HashSet<ushort>();
        // The slot id goes to the controller with the query; the returned ids are whatever groups
        // it reports back.
        GroupQueryReply get = records[device].QueryGroups(DeviceProtocolHelpers.ToDeviceKey(device), slotId);
        await get.Completion;

        // Only an exact Success status counts here; any other controller status raises a
        // ServiceException before any ids are read.
        if (get.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
            throw new ServiceException(new EntityErrorInfo<Device>(device, ResourceStrings.Get(28821), get.Status.ToString()));

        // Only the first Count entries of each block hold ids. Repeats across blocks collapse in
        // the set, so blocks of 2 and 3 ids sharing one give 4 groups.
        foreach (IdBlock block in get.Blocks)
            for (uint index = 0; index < block.Count; index++)
            {
                hset.Add(block.Ids[index]);
            }
        return hset;
    }

    /// <summary>
    /// Remove a device from a group, retrying the command
    /// </summary>
    /// <param name="device">device to remove</param>
    /// <param name="slotId">group to remove it from</param>
    /// <returns>Task which blocks till the command is complete</returns>
    public async Task SetMapping(Device device, ushort slotId)
    {
        // The removal is sent up to 3 times with a 0 delay argument; only the final result is
        // checked.
        LampResult result = await TaskRunner.Retry(records[device], () => records[device].RemoveFromGroup((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device), slotId), 3, 0);

        if (ReplyStatus.Failed(result))
        {
            throw new ServiceException(new EntityErrorInfo<Device>(device, ResourceStrings.Get(28896), result.Status.ToString()));
        }
    }

    /// <summary>
    /// assign a list of groups to a device
    /// </summary>
    /// <param name="device">device to send to</param>
    /// <param name="slotId">id sent with the command</param>
    /// <param name="groups">List of groups</param>
    /// <returns>Task which blocks till the command is complete</returns>
    public async Task ApplyMapping(Device device, ushort slotId, List<ushort> groups)
    {
        // The group list is passed as given; an empty list is sent unchanged.
        LampResult status = await records[device].AssignGroups((ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(device), slotId, groups);

        if (ReplyStatus.Failed(status))
        {
            throw new ServiceException(new EntityErrorInfo<Device>(device, ResourceStrings.Get(28869), status.Status.ToString()));
        }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Removes the device from all of its groups and returns those groups.
    /// </summary>
    /// <param name="device">device to remove</param>
    /// <returns>The list of affected groups</returns>
    [Obsolete]
    private List<ItemGroup> RemoveFromAssocations(ChildDevice device)
    {
        // The groups are copied to a list first because removing children may change the device's
        // Groups while looping.
        List<ItemGroup> affectedGroups = ((Device)device).Groups.ToList();
        foreach (ItemGroup affectedGroup in affectedGroups)
        {
            affectedGroup.RemoveChildren(device.ChildKeys);
        }

        return affectedGroups;
    }

    #endregion

    #region private members

    /// <summary>
    /// records used to reach the devices
    /// </summary>
    private IRecordCollection records;

    #endregion
}
