/*
 * Removes, evicts and re-addresses devices through the shared module. ConnectDeviceAsync saves a
 * device and rejects it when dependents exist; it then either drives a DeviceRegistry directly or
 * hands the device to Unjoin. EvictPagesAsync sends a state command to each device, drops
 * successful ones from the tree, then commits each distinct connection once and waits. FlushAsync
 * commits every active connection in the same way. ValidatePageAsync rewrites an address only when
 * CheckContextAsync reports a mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal partial class CacheLoader : IPublisherService
{
    private async Task ConnectDeviceAsync(DeviceItem device)
    {
        var context = new ConnectContext();
        context.Device = device;
        await module.Save(context.Device, true, false);

        // The dependency check runs only when the device has an address, so an unaddressed device
        // always proceeds.
        if (context.Device.Address != null && context.Device.Network.Devices.Any(context.IsDependent))
            throw new InvalidOperationException(ResourceStrings.Get(31077));

        DeviceConnection handle = module.Find(context.Device, AccessModes.Managed);

        if (module is DeviceRegistry)
        {
            // The direct-mode response is connected to the device before the managed state command
            // is sent on the connection looked up above.
            CommandResponse response = await module.Find(context.Device, AccessModes.Direct).SendCommand(12, 0, null, null, null, null, 200, null, 0, true);
            await SessionExtensions.ConnectAsync(response, context.Device);

            DeviceOperation status = await handle.SendStateCommand(DeviceProtocolHelpers.ToDeviceKey(context.Device), true, 0, null, null, null, null, true);
            // On failure this throws before RemoveEntry, so the registry entry and device state
            // stay as they were.
            if (!status.Succeeded)
                throw new DeviceException(new DeviceError<Device>(context.Device, ResourceStrings.Get(30869)));

            (module as DeviceRegistry).RemoveEntry(context.Device);
            context.Device.Reset();
        }
        else
        {
            // Any module that is not a DeviceRegistry is handled by Unjoin with a one-item list.
            var errors = new List<Device>();
            errors.Add(context.Device);
            await Unjoin(errors);
        }
    }

    private async Task EvictPagesAsync(IEnumerable<Device> devices)
    {
        var handlesById = new Dictionary<AddressRecord, DeviceConnection>();
        var errors = new List<DeviceResult<Device>>();

        foreach (var device in devices)
        {
            await module.Save(device, false, false);

            // A device still absent after saving gets an error with an empty message, and no
            // command is sent to it.
            if (!module.Contains(device))
            {
                errors.Add(new DeviceError<Device>(device, ""));
                continue;
            }

            DeviceResult<Device> currentError = null;
            DeviceConnection handle = module[device];
            // Keypads on a DeviceRegistry use the direct-mode connection instead of the module's
            // indexed one.
            if (device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Keypad && module is DeviceRegistry)
                handle = (module as DeviceRegistry).Find(device, AccessModes.Direct);

            PendingCommand report = await TaskRunner.RetryAsync<PendingCommand>(handle, () => handle.SendStateCommand(
                DeviceProtocolHelpers.ToDeviceKey(device),
                true,
                30,
                DeviceProtocolHelpers.CreateFixedPoint(Callback.Defaults.WhitePoint.X, Callback.Defaults.WhitePoint.Y),
                DeviceProtocolHelpers.ToPercentWord(100d),
                DeviceProtocolHelpers.ToLevelPercentWordFromInt(75),
                DeviceProtocolHelpers.CreatePowerState(true),
                true), 3, 0);

            if (CommandResults.IsSuccessful(report))
            {
                LogManager.Default.Info(ResourceStrings.Get(30913) + device.Name + ResourceStrings.Get(30766) + report.Status.oblaniaStatus + ResourceStrings.Get(25953) + report.Status.innerStatus, new object[0]);
                device.State = Device.DeviceState.Removed;
                // For a group, each child is passed to MarkNodeClosed before the group leaves the
                // tree.
                if (device is DeviceGroup)
                {
                    List<ChildDevice> children = (device as DeviceGroup).Children.ToList();
                    children.ForEach(MarkNodeClosed);
                }
                clientContext.Tree.Remove(device);
                // Connections are keyed by address, so devices sharing one address trigger a
                // single commit, and the first handle seen is kept.
                if (!handlesById.ContainsKey(device.Address))
                    handlesById.Add(device.Address, handle);
            }
            else
            {
                LogManager.Default.Info(ResourceStrings.Get(30763) + device.Name + ResourceStrings.Get(30766) + report.Status.oblaniaStatus + ResourceStrings.Get(25953) + report.Status.innerStatus, new object[0]);
                currentError = new DeviceStatusError<Device>(device, ResourceStrings.Get(30778), report.Status.ToString());
                errors.Add(currentError);
            }
        }

        var reports = new HashSet<DeviceOperation>();
        foreach (DeviceConnection handle in handlesById.Values)
        {
            DeviceOperation operation = handle.Commit();
            reports.Add(operation);
        }

        // Commits start only after every device has been processed, and all of them are awaited
        // together before the fixed delay.
        await Task.WhenAll(reports.Select<DeviceOperation, Task>(GetJobTask));
        await Task.Delay(connectTimeoutMs);

        // Errors are thrown only after the commits and the delay, so successful evictions stand
        // even when other devices failed.
        if (errors.Any())
            throw new DeviceException(errors);
    }

    private async Task FlushAsync()
    {
        var reports = new HashSet<DeviceOperation>();
        IEnumerable<AddressRecord> deviceIds = module.ActiveKeys;
        foreach (AddressRecord id in deviceIds)
        {
            DeviceConnection handle = module[id];
            DeviceOperation operation = handle.Commit();
            reports.Add(operation);
        }

        // The commit operations are awaited through GetJobCompletion here, not GetJobTask as in
        // eviction.
        await Task.WhenAll(reports.Select<DeviceOperation, Task>(GetJobCompletion));
        await Task.Delay(connectTimeoutMs);
    }

    private async Task ValidatePageAsync(Device device, AddressRecord deviceId, bool requireSync)
    {
        DeviceConnection handle = LookupPage(device);
        DeviceAddress2 address = DeviceProtocolHelpers.ToDeviceAddress(deviceId);

        // A true result from CheckContextAsync means the address already matches, and the method
        // returns without changes.
        bool needsUpdate = !await CheckContextAsync(handle, deviceId);
        if (!needsUpdate)
            return;

        // With requireSync set, the old address is released before the new one is assigned.
        if (requireSync)
            await SessionExtensions.ConnectAsync(handle.ReleaseAddress(address), deviceId.Network);

        await SessionExtensions.ConnectAsync(handle.AssignAddress(address), deviceId.Network);

        // For a SingleItemSource, tracking is keyed by the network's address, otherwise by the
        // device's. A fixed 20-second wait follows.
        BeginTrackedOperation(module is SingleItemSource ? deviceId.Network.Address : device.Address);
        await Task.Delay(20000);
    }
}
