/*
 * Deploys a group configuration to devices over a command session in two phases.
 * EvaluateWithContext assigns addresses to the targeted device, to every resolved group member and
 * to each context, then pushes the collected keys as links to each device group and context.
 * EvaluateBatch then clears group memberships and keypad programming and re-adds each group
 * member. Evaluate runs the phases in that order and skips the second if the first reports
 * failure. Each command is built, executed, and its oblaniaStatus compared with Success, and a
 * version check on each device picks between the current and legacy form of the group commands.
 */
using LampProtocol = EnumCodec;
using System.Collections.Generic;
using System.Linq;

internal class Deployer : IRuleEvaluator
{
    /// <summary>
    /// Link all devices first, then write the group assignments
    /// </summary>
    public bool Evaluate(CommandSession Session, IEnumerable<ItemGroup> Groups, IEnumerable<DeviceGroup> DeviceGroups, IEnumerable<CacheContext> Contexts, Device Targeted = null)
    {
        // Batch writes run only after addressing and linking succeed; a false here returns at once
        // without touching any memberships.
        if (!EvaluateWithContext(Session, Targeted, Groups, DeviceGroups, Contexts))
        {
            LogManager.Instance.Write(ResourceStrings.Get(29624), new object[0]);
            return false;
        }

        if (!EvaluateBatch(Session, Groups, DeviceGroups))
        {
            LogManager.Instance.Write(ResourceStrings.Get(29691), new object[0]);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Clear and rebuild the group memberships of all devices in the given groups
    /// </summary>
    public bool EvaluateBatch(CommandSession Session, IEnumerable<ItemGroup> Groups, IEnumerable<DeviceGroup> DeviceGroups)
    {
        // Starts true and is only ever set false, so every device and group is still attempted
        // after a failure and the method reports whether all commands succeeded.
        var result = true;

        //Collect the devices of every group member
        var Devices = new List<Device>();
        foreach (var group in Groups)
        {
            foreach (var child in group.Children)
            {
                // Uses the child's own node, not the resolved linked device used when addressing;
                // a device in several groups is added more than once and deduplicated below by
                // Distinct with Device's default equality.
                Devices.Add(child.Node);
            }
        }

        //Clear the group memberships of each device
        foreach (var device in Devices.Distinct())
        {
            Command cmd;
            // Devices that pass the version check get ClearGroups, others ClearGroupsLegacy; the
            // same split picks AddToGroup versus AddToGroupLegacy further down.
            if (DeviceVersionExtensions.DeviceMeetsV1_2Pair(device))
            {
                cmd = Session.ClearGroups(DeviceProtocolHelpers.ToDeviceMessage(device), 0);
            }
            else
            {
                cmd = Session.ClearGroupsLegacy(DeviceProtocolHelpers.ToDeviceMessage(device), 0);
            }
            cmd.Execute();
            if (cmd.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
            {
                LogManager.Instance.Write(string.Concat(ResourceStrings.Get(29481), device.Identifier, ResourceStrings.Get(24622)), new object[0]);
                result = false;
            }
        }

        //Clear the button programming of each device group
        foreach (var deviceGroup in DeviceGroups)
        {
            // Runs before any SetButtonActions call below, so the per-button actions written later
            // start from cleared keypad programming.
            var cmd = Session.ClearKeypad(DeviceProtocolHelpers.ToButtonMessage(deviceGroup, false, 65535, 65535));
            cmd.Execute();
            if (cmd.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
            {
                result = false;
                LogManager.Instance.Write(ResourceStrings.Get(29441) + deviceGroup.Name, new object[0]);
            }
        }

        //Write the members of each group
        foreach (var group in Groups)
        {
            LogManager.Instance.Write(ResourceStrings.Get(29557) + group.Name, new object[0]);

            var Children = new List<ChildKey>();
            // Sorts members by the address of their resolved linked device, then node index, then
            // slot; e.g. children with addresses 5, 3, 3 are written as the two address-3 members
            // first, ordered by Index, then the address-5 member.
            Children.AddRange(group.Children.OrderBy(x => DeviceProtocolHelpers.ResolveLinkedDevice(x).Address).ThenBy(x => x.Node.Index).ThenBy(x => x.Slot));

            foreach (var child in Children)
            {
                Command cmd;
                // Members of any kind other than Keypad, Lamp or Fixture fall through both
                // branches and no command is sent for them.
                if (child.Node.Kind == DeviceKind.Keypad)
                {
                    //Program the button, then add it to the group
                    var Steps = new List<ActionStep>
                    {
                        new ActionStep
                        {
                            Interface = LampProtocol.InterfaceType.Button,
                            Index = (ushort)child.Node.Index,
                            Slot = (ushort)child.Slot
                        }
                    };

                    // Writes a single button step carrying the node's index and slot that targets
                    // the group address; the button message is built from the node's device group
                    // with the flag false.
                    cmd = Session.SetButtonActions(DeviceProtocolHelpers.ToButtonMessage(child.Node.Group, false, 65535, 65535), group.Address, Steps);
                    cmd.Execute();
                    if (cmd.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
                    {
                        LogManager.Instance.Write(ResourceStrings.Get(29507) + child.Node.Name + ResourceStrings.Get(29373), new object[0]);
                        result = false;
                    }

                    // The add is sent even when the button action failed; both failures log the
                    // same message and clear result.
                    if (DeviceVersionExtensions.DeviceMeetsV1_2Pair(child.Node))
                    {
                        cmd = Session.AddToGroup(DeviceProtocolHelpers.ToButtonMessage(child.Node.Group, true, (ushort)child.Node.Index, (ushort)child.Slot), group.Address);
                    }
                    else
                    {
                        cmd = Session.AddToGroupLegacy(DeviceProtocolHelpers.ToButtonMessage(child.Node.Group, true, (ushort)child.Node.Index, (ushort)child.Slot), group.Address);
                    }
                    cmd.Execute();
                    if (cmd.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
                    {
                        LogManager.Instance.Write(ResourceStrings.Get(29507) + child.Node.Name + ResourceStrings.Get(29373), new object[0]);
                        result = false;
                    }
                }
                else if (child.Node.Kind == DeviceKind.Lamp || child.Node.Kind == DeviceKind.Fixture)
                {
                    //Add the lamp to the group
                    if (DeviceVersionExtensions.DeviceMeetsV1_2Pair(child.Node))
                    {
                        cmd = Session.AddToGroup(DeviceProtocolHelpers.ToLightMessage(child.Node), group.Address);
                    }
                    else
                    {
                        cmd = Session.AddToGroupLegacy(DeviceProtocolHelpers.ToLightMessage(child.Node), group.Address);
                    }
                    cmd.Execute();
                    if (cmd.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
                    {
                        LogManager.Instance.Write(ResourceStrings.Get(29507) + child.Node.Name + ResourceStrings.Get(29373), new object[0]);
                        result = false;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Address all targeted devices and link them to the device groups and contexts
    /// </summary>
    public bool EvaluateWithContext(CommandSession Session, Device Targeted, IEnumerable<ItemGroup> Groups, IEnumerable<DeviceGroup> DeviceGroups, IEnumerable<CacheContext> Contexts)
    {
        var result = true;

        //Collect the targeted device and the devices of every group member
        var Devices = new List<Device>();
        // A null Targeted is allowed; then only group members and contexts are addressed.
        if (Targeted != null)
        {
            Devices.Add(Targeted);
        }
        foreach (var group in Groups)
        {
            foreach (var child in group.Children)
            {
                // Unlike EvaluateBatch, each member is resolved to its linked device first, so
                // addressing reaches the device that ResolveLinkedDevice returns.
                Devices.Add(DeviceProtocolHelpers.ResolveLinkedDevice(child));
            }
        }

        //Assign the address of each device
        var Keys = new List<DeviceChannel>();
        foreach (var device in Devices.Distinct())
        {
            // Keys collects one channel per distinct device and one per context; the same full
            // list is pushed to every device group and context below.
            Keys.Add(DeviceProtocolHelpers.ToDeviceKey(device));
            var cmd = Session.SetAddress(DeviceProtocolHelpers.ToDeviceKey(device), device.Address);
            // The SetAddress status is not inspected, so only the link pushes decide the returned
            // result.
            cmd.Execute();
        }

        foreach (var context in Contexts)
        {
            Keys.Add(DeviceProtocolHelpers.ToDeviceKey(context));
            var cmd = Session.SetAddress(DeviceProtocolHelpers.ToDeviceKey(context), context.Address);
            cmd.Execute();
        }

        //Link the devices to each device group
        foreach (var deviceGroup in DeviceGroups)
        {
            // Once any push fails, result stays false and every remaining device group and context
            // is skipped, though the loops still iterate.
            if (result)
            {
                LogManager.Instance.Write(ResourceStrings.Get(29362) + deviceGroup.Name, new object[0]);
                var cmd = Session.PushLinks(DeviceProtocolHelpers.ToButtonMessage(deviceGroup, false, 65535, 65535), Keys);
                cmd.Execute();
                if (cmd.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
                {
                    LogManager.Instance.Write(ResourceStrings.Get(29335), new object[0]);
                    result = false;
                }
            }
        }

        //Link the devices to each context
        foreach (var context in Contexts)
        {
            if (result)
            {
                LogManager.Instance.Write(ResourceStrings.Get(29228) + context.Name, new object[0]);
                // Contexts are linked with a sensor message rather than a button message, but
                // receive the same Keys list.
                var cmd = Session.PushLinks(DeviceProtocolHelpers.ToSensorMessage(context), Keys);
                cmd.Execute();
                if (cmd.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
                {
                    LogManager.Instance.Write(ResourceStrings.Get(29335), new object[0]);
                    result = false;
                }
            }
        }

        return result;
    }
}
