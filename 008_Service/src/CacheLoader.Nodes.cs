/*
 * Handles single-device work for the cache loader: sending a group's member list to a device with
 * retries, refreshing a device, resetting or setting a child node's level, and assigning group
 * attributes to nodes. DeviceEnumerationState carries the key device, its sender and the member
 * query into the retry callback. AddNodeAttributesAsync runs these steps in order: attach, save,
 * assign attributes, then reset the level. A failed device request becomes a
 * RequestFailedException that carries the device.
 */
using LampProtocol = EnumCodec;
using Oblania.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

internal partial class CacheLoader : IPublisherService
{
    private sealed partial class DeviceEnumerationState
    {
        /// <summary>
        /// Filters contentGroup.Devices so that a device counts as a member when its GroupKey
        /// equals the key device's GroupKey.
        /// </summary>
        public bool MatchesKey(Device device)
        {
            return device.GroupKey == Key.GroupKey;
        }

        /// <summary>
        /// Passed to RunWithRetry as the command to send; ToList turns the member query into the
        /// list the device receives.
        /// </summary>
        public DeviceRequest SendCommand()
        {
            return Sender.SetGroupMembers(DeviceProtocolHelpers.ToShadeMessage(Key), Members.ToList());
        }
    }

    private async Task ResolveGroupAsync(DeviceItem lamp)
    {
        var state = new DeviceEnumerationState();
        state.Key = lamp;
        state.Sender = module.GetSender(state.Key.Address, AccessModes.Exclusive);
        new DeviceChannel(state.Key.Serial, 0ul);
        // Members must be set before the retry runs, because SendCommand reads it.
        state.Members = contentGroup.Devices.Where(state.MatchesKey).Select(ToResourceDescriptor);

        var result = await TaskRunner.RunWithRetry<DeviceRequest>(state.Sender, state.SendCommand, 3, 0);

        // A failed final result raises an error whose message includes the key device's Id and the
        // result text.
        if (CommandResults.HasFailed(result))
        {
            throw new RequestFailedException(new DeviceError<Device>(state.Key,
                ResourceStrings.Get(17697) + string.Format(ResourceStrings.Get(17671), state.Key.Id),
                result.ToString()));
        }
    }

    private async Task RefreshResourceAsync(Device lamp)
    {
        var response = module[lamp].Refresh(DeviceProtocolHelpers.ToDeviceMessage(lamp));
        await response.Completion;

        // Status is read only after Completion has been awaited, so the check sees the finished
        // outcome.
        if (CommandResults.HasFailed(response))
        {
            throw new RequestFailedException(new DeviceError<Device>(lamp, ResourceStrings.Get(17689), response.Status.ToString()));
        }
    }

    private async Task ClearNodeAsync(ChildDevice lamp)
    {
        // SetNodeLevelAsync repeats this check, so both entry points return without sending
        // anything when it fails.
        if (!DeviceVersionExtensions.HubHasNoConflicts(lamp))
        {
            return;
        }

        // The default level is stored on the node before the send, so lamp.Level changes even when
        // the device already reports that level.
        lamp.Level = Level.Default;
        await SetNodeLevelAsync(lamp, lamp.Level);
    }

    private async Task SetNodeLevelAsync(ChildDevice lamp, Level mode)
    {
        if (!DeviceVersionExtensions.HubHasNoConflicts(lamp))
        {
            return;
        }

        var flags = module[lamp].GetStatus(DeviceProtocolHelpers.ToLightMessage(lamp));
        await SessionExtensions.ConnectAsync(flags, lamp);

        // Only the top four bits of the status flags are compared with LevelToMask(mode); when
        // they already match, no commands are sent.
        if ((flags.Flags & 0xF0000000u) == LevelToMask(mode))
        {
            return;
        }

        Point mousPosition = Callback.Defaults.LocatePoint;
        ushort x = (ushort)mousPosition.X;
        Point screenCoordinates = Callback.Defaults.LocatePoint;
        // Each coordinate is cast to ushort, which drops any fractional part.
        var position = new DeviceFilter(x, (ushort)screenCoordinates.Y);

        var targetState = new LampOptions
        (
            position,
            new MasterTarget(50),
            new DeviceHandler(75),
            new CompletionCallback(LampProtocol.PowerState.On)
        );

        // These options set hue, intensity, mode and power, so the node is switched on with the
        // target state before its mode is changed.
        var setLampState = module[lamp].SetLampState
                (DeviceProtocolHelpers.ToLightMessage(lamp),
                 targetState,
                 null,
                 LampProtocol.SetLampStateOptions.SetHue | LampProtocol.SetLampStateOptions.SetIntensity | LampProtocol.SetLampStateOptions.SetMode | LampProtocol.SetLampStateOptions.SetPowerState,
                 0,
                 0,
                 ushort.MaxValue,
                 null,
                 false,
                 0);

        await SessionExtensions.ConnectAsync(setLampState, lamp);

        // Waits one second between the state command and the mode command.
        await Task.Delay(1000);

        uint level = LevelToMask(mode);

        var setLampMode = module[lamp].SetLampMode(DeviceProtocolHelpers.ToLightMessage(lamp), level);
        await SessionExtensions.ConnectAsync(setLampMode, lamp);

        // Publishes the same targetState and is awaited directly rather than through ConnectAsync.
        var publish = module[lamp].Publish(DeviceProtocolHelpers.ToLightMessage(lamp), 0, 0, targetState, LampProtocol.PublishOptions.StateGroupZero, true);
        await publish;
    }

    private async Task ApplyNodeAttributesAsync(ChildDevice lamp, IEnumerable<ItemGroup> groups)
    {
        // Only one level of subgroups is flattened; Distinct then assigns each group once. For
        // example, groups A and B that both have subgroup S give S, S, A, B, which becomes S, A,
        // B.
        List<ItemGroup> allGroups = new List<ItemGroup>();
        foreach (var group in groups)
        {
            allGroups.AddRange(group.SubGroups);
        }
        allGroups.AddRange(groups);

        foreach (var group in allGroups.Distinct())
        {
            await clientContext.Attributes.AssignAsync(lamp, group);
        }
    }

    private async Task ApplyDeviceAttributesAsync(DeviceGroup source, IEnumerable<ItemGroup> groups)
    {
        // A null or empty Children list makes no assignments.
        if (source.Children == null || !source.Children.Any())
        {
            return;
        }

        List<ItemGroup> allGroups = new List<ItemGroup>();
        foreach (var group in groups)
        {
            allGroups.AddRange(group.SubGroups);
        }
        allGroups.AddRange(groups);

        // Each distinct group is assigned to every child, so three groups and four children make
        // twelve calls.
        foreach (var group in allGroups.Distinct())
        {
            foreach (var member in source.Children)
            {
                await clientContext.Attributes.AssignAsync(member, group);
            }
        }
    }

    private async Task AddNodeAttributesAsync(ChildDevice lamp, IEnumerable<ItemGroup> groups)
    {
        // HoldOff nodes are rejected before any attachment or save happens.
        if (lamp.Kind == DeviceKind.HoldOff)
        {
            throw new Exception(ResourceStrings.Get(17767));
        }

        foreach (var group in groups)
        {
            AddressValidator.Attach(lamp, group);
        }

        // IsCustomized is true whenever Base.State is anything other than None.
        lamp.IsCustomized = lamp.Base.State != DeviceBase.ElementState.None;
        // The node is saved before attributes are assigned and before its level is reset.
        await clientContext.Nodes.SaveAsync(lamp);
        await ApplyNodeAttributesAsync(lamp, groups);
        await ClearNodeAsync(lamp);
    }
}
