/*
 * Builds lamp-state requests through DeviceProtocolHelpers and sends them on channels taken from
 * the shared _records collection, then waits on each request's Completion. FetchPages flushes
 * pending records first, sends a fixed full-level state to chosen devices and non-empty groups,
 * and reports the requests that failed. SendMessage sends one state to every channel, the Transfer
 * overloads target one device or one group, and Schedule pairs a lamp state with a master
 * brightness command. TryOpen and Acknowledge save the device record before sending Identify or
 * RequestState, and skip virtual devices.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

/// <summary>
/// Manages sending messages to lights
/// </summary>
public class LampController : IRemoteOperations
{
    /// <summary>
    /// The only state the controller keeps: it is indexed by a device or group to get the channel
    /// to send on, and enumerated to reach every channel.
    /// </summary>
    IRecordCollection _records;

    public LampController(IRecordCollection records)
    {
        // Stored as given and used by every method below.
        _records = records;
    }

    /// <summary>
    /// Sends a full-level state request to the selected lights and groups and reports those that did not succeed.
    /// </summary>
    /// <param name="selectedDevices">List of devices to update</param>
    /// <param name="selectedCollections">Optional:  List of collections to update</param>
    public async Task<IEnumerable<DeviceResult<Device>>> FetchPages(
        IEnumerable<ChildDevice> selectedDevices,
        IEnumerable<DeviceGroup> selectedCollections = null)
    {
        //Make sure pending records are written first
        await _records.Flush(false, true, false, 2, false);

        // Holds only failures, so an empty result means every request that was sent succeeded.
        List<DeviceResult<Device>> trackStates = new List<DeviceResult<Device>>();

        // Pairs each pending request with the device or group it was sent for, so a failure can be
        // reported against the right item.
        var multiCaster = new HashSet<Tuple<PendingMessage, Device>>();

        foreach (ChildDevice selectedDevice in selectedDevices)
        {
            // The channel is looked up with the child device cast to Device, the same key that
            // appears in the failure report.
            LampChannel channel = _records[(Device)selectedDevice];

            // Every device gets the same state: the default colour point, 100 percent brightness,
            // level 75 and power on.
            var state = new LampOptions(
                DeviceProtocolHelpers.CreateFixedPoint(ColorConstants.DefaultPoint.X, ColorConstants.DefaultPoint.Y),
                DeviceProtocolHelpers.ToPercentWord(100.0),
                DeviceProtocolHelpers.ToLevelPercentWordFromInt(75),
                DeviceProtocolHelpers.CreatePowerState(true));
            // A master message with target 65535 and USE_TARGET is attached to each device
            // request, unlike the Transfer and SendMessage paths, which pass null.
            var options = new MasterMessage(new MasterCommand(new MasterTarget(65535), LampProtocol.SetMasterOptions.USE_TARGET, 0, 0));

            // Devices are addressed with ToLightMessage, while groups below use ToButtonMessage.
            // All requests carry ACK_REQ, so each one can report a success or failure status.
            var task = channel.SetLampState(
                (ChannelValue)DeviceProtocolHelpers.ToLightMessage(selectedDevice),
                state,
                options,
                LampProtocol.SetLampStateOptions.CHANGE_MODE_IF_OFF | LampProtocol.SetLampStateOptions.INTERRUPT_OFF_PULSE | LampProtocol.SetLampStateOptions.STORE_AS_LAST | LampProtocol.SetLampStateOptions.ACK_REQ,
                0,
                0,
                65535,
                null,
                false,
                0);

            multiCaster.Add(new Tuple<PendingMessage, Device>(task, (Device)selectedDevice));
        }

        //Now the groups
        if (selectedCollections != null)
        {
            // Groups are only visited when a collection was passed, because the parameter defaults
            // to null.
            foreach (DeviceGroup selectedCollection in selectedCollections)
            {
                // A group with no lamps sends nothing and does not appear among the failures.
                if (selectedCollection.Lamps.Count() > 0)
                {
                    var state = new LampOptions(
                        DeviceProtocolHelpers.ToFixedPoint(ColorConstants.DefaultPoint),
                        DeviceProtocolHelpers.ToPercentWord(100.0),
                        DeviceProtocolHelpers.ToLevelPercentWordFromInt(75),
                        DeviceProtocolHelpers.CreatePowerState(true));
                    var options = new MasterMessage(new MasterCommand(new MasterTarget(65535), LampProtocol.SetMasterOptions.USE_TARGET, 0, 0));

                    // The group's own entry in _records supplies the channel, and the group is
                    // addressed through ToButtonMessage with true, 65535 and 65535.
                    var res = _records[(Device)selectedCollection].SetLampState(
                        (ChannelValue)DeviceProtocolHelpers.ToButtonMessage(selectedCollection, true, 65535, 65535),
                        state,
                        options,
                        LampProtocol.SetLampStateOptions.CHANGE_MODE_IF_OFF | LampProtocol.SetLampStateOptions.INTERRUPT_OFF_PULSE | LampProtocol.SetLampStateOptions.STORE_AS_LAST | LampProtocol.SetLampStateOptions.ACK_REQ,
                        0,
                        0,
                        65535,
                        null,
                        false,
                        0);

                    // Recorded under the group, so a failed group send is reported as one result.
                    multiCaster.Add(new Tuple<PendingMessage, Device>(res, (Device)selectedCollection));
                }
            }
        }

        //Await our requests
        if (multiCaster.Count() > 0)
        {
            // Waits for every request before any status is read. The check above skips the wait
            // when nothing was sent.
            await Task.WhenAll(multiCaster.Select(a => a.Item1.Completion));
        }

        //Pass through the list and collect the failures
        foreach (var sendToDevice in multiCaster)
        {
            // Each request is judged on its own, so one failure does not hide the others.
            if (!MessageResults.Succeeded(sendToDevice.Item1))
            {
                // The error result carries the device or group, a resource string looked up by its
                // numeric id, and the request's own status.
                trackStates.Add(new DeviceErrorResult<Device>(sendToDevice.Item2, ResourceStrings.GetString(29236), sendToDevice.Item1.Status));
            }
        }

        return trackStates;
    }

    /// <summary>
    /// Sends the given state to every lamp channel.
    /// </summary>
    /// <param name="latDelay"></param>
    /// <param name="fadeDuration"></param>
    /// <param name="startDelay">Start delay, in seconds</param>
    public async Task SendMessage(
        ConnectionKind color,
        ConnectionKind targetColor = null,
        bool latDelay = false,
        ushort fadeDuration = 0,
        uint startDelay = 0,
        bool includeAll = true)
    {
        // Collects one request per channel, so the method finishes only when all of them have
        // completed.
        List<PendingMessage> ul = new List<PendingMessage>();

        // A state is built only when targetColor is null. Otherwise the list stays empty and
        // WhenAll completes at once without sending anything.
        if (targetColor == null)
        {
            var state = new LampOptions(
                DeviceProtocolHelpers.CreateFixedPoint(color.X, color.Y),
                DeviceProtocolHelpers.ToPercentWord(color.Brightness),
                DeviceProtocolHelpers.ToLevelPercentWordFromInt(color.Level),
                DeviceProtocolHelpers.CreatePowerState(color.IsOn));

            LampProtocol.SetLampStateOptions flags;
            // With includeAll false, ACK_REQ is left out of the flags while the other three stay.
            if (includeAll)
            {
                flags = LampProtocol.SetLampStateOptions.CHANGE_MODE_IF_OFF | LampProtocol.SetLampStateOptions.INTERRUPT_OFF_PULSE | LampProtocol.SetLampStateOptions.STORE_AS_LAST | LampProtocol.SetLampStateOptions.ACK_REQ;
            }
            else
            {
                flags = LampProtocol.SetLampStateOptions.CHANGE_MODE_IF_OFF | LampProtocol.SetLampStateOptions.INTERRUPT_OFF_PULSE | LampProtocol.SetLampStateOptions.STORE_AS_LAST;
            }

            foreach (LampChannel channel in _records)
            {
                // Every channel gets the same state with an empty filter. startDelay is given in
                // seconds and multiplied by 1000, for example 3 becomes 3000.
                ul.Add(channel.SetLampState((ChannelValue)DeviceProtocolHelpers.CreateEmptyFilter(), state, null, flags, startDelay * 1000, 0, 65535, null, latDelay, fadeDuration));
            }
        }

        await Task.WhenAll(ul.Select(a => a.Completion));
    }

    /// <summary>
    /// Sets the target device's colour point, brightness, level and power.
    /// </summary>
    /// <param name="targetDevice">target device</param>
    /// <param name="startDelay">Start delay, in seconds</param>
    public Task Transfer(
        Device targetDevice,
        ConnectionKind color,
        ConnectionKind targetColor = null,
        bool latDelay = false,
        ushort fadeDuration = 0,
        uint startDelay = 0)
    {
        var multiResults = new List<PendingMessage>();

        if (targetColor == null)
        {
            var state = new LampOptions(
                DeviceProtocolHelpers.CreateFixedPoint(color.X, color.Y),
                DeviceProtocolHelpers.ToPercentWord(color.Brightness),
                DeviceProtocolHelpers.ToLevelPercentWordFromInt(color.Level),
                DeviceProtocolHelpers.CreatePowerState(color.IsOn));

            // One request goes to the device's channel, filtered by ToDeviceMessage, with
            // startDelay scaled by 1000 as in SendMessage.
            multiResults.Add(_records[targetDevice].SetLampState(
                (ChannelValue)DeviceProtocolHelpers.ToDeviceMessage(targetDevice),
                state,
                null,
                LampProtocol.SetLampStateOptions.CHANGE_MODE_IF_OFF | LampProtocol.SetLampStateOptions.INTERRUPT_OFF_PULSE | LampProtocol.SetLampStateOptions.STORE_AS_LAST | LampProtocol.SetLampStateOptions.ACK_REQ,
                startDelay * 1000,
                0,
                65535,
                null,
                latDelay,
                fadeDuration));
        }

        return Task.WhenAll(multiResults.Select(a => a.Completion));
    }

    /// <summary>
    /// Sets the colour point, brightness and level of every lamp in the group. A colour that is off sends zero brightness.
    /// </summary>
    /// <param name="targetCollection">target group</param>
    /// <param name="startDelay">Start delay, in seconds</param>
    public Task Transfer(
        ItemGroup targetCollection,
        ConnectionKind color,
        ConnectionKind targetColor = null,
        bool latDelay = false,
        ushort fadeDuration = 0,
        uint startDelay = 0)
    {
        // Starts empty, so if targetColor is set, WhenAll below receives no tasks and completes
        // immediately.
        IEnumerable<PendingMessage> multiResults = new List<PendingMessage>();

        // Runs before anything is sent. Because this method is not async, an exception from it
        // reaches the caller directly rather than as a faulted task.
        AddressValidator.Validate(color, targetCollection);

        if (targetColor == null)
        {
            // A colour that is off is sent as zero brightness while the power state stays on. For
            // example, brightness 60 with IsOn false sends 0.
            double brightness = color.Brightness;
            if (!color.IsOn)
            {
                brightness = 0.0;
            }

            var state = new LampOptions(
                DeviceProtocolHelpers.CreateFixedPoint(color.X, color.Y),
                DeviceProtocolHelpers.ToPercentWord(brightness),
                DeviceProtocolHelpers.ToLevelPercentWordFromInt(color.Level),
                DeviceProtocolHelpers.CreatePowerState(true));

            // One request is made for each channel the group maps to, all filtered by the group's
            // name and sharing the same state object.
            multiResults = EnumerableExtensions.SelectEach(_records[targetCollection], channel =>
                channel.SetLampState(
                    (ChannelValue)DeviceProtocolHelpers.CreateNameFilter(targetCollection),
                    state,
                    null,
                    LampProtocol.SetLampStateOptions.CHANGE_MODE_IF_OFF | LampProtocol.SetLampStateOptions.INTERRUPT_OFF_PULSE | LampProtocol.SetLampStateOptions.STORE_AS_LAST | LampProtocol.SetLampStateOptions.ACK_REQ,
                    startDelay * 1000,
                    0,
                    65535,
                    null,
                    latDelay,
                    fadeDuration));
        }

        return Task.WhenAll(multiResults.Select(a => a.Completion));
    }

    /// <summary>
    /// Sets the target group's brightness
    /// </summary>
    /// <param name="targetCollection">target group</param>
    /// <param name="brightness">brightness in percent</param>
    /// <param name="isOn">when false, zero brightness is sent</param>
    public Task Transfer(
        ItemGroup targetCollection,
        double brightness,
        bool isOn,
        bool latDelay = false,
        ushort fadeDuration = 0,
        uint startDelay = 0)
    {
        IEnumerable<PendingMessage> multiResults = new List<PendingMessage>();

        // An exception while the requests are being built is returned as the task's fault, so the
        // caller sees the brightness change fail.
        try
        {
            // Only Brightness and PowerState are set, so colour point and level keep whatever the
            // parameterless constructor gives.
            var state = new LampOptions();
            if (isOn)
            {
                // When isOn is false, zero percent is sent instead, and power is still sent as on.
                state.Brightness = DeviceProtocolHelpers.ToPercentWord(brightness);
            }
            else
            {
                state.Brightness = DeviceProtocolHelpers.ToPercentWord(0.0);
            }
            state.PowerState = DeviceProtocolHelpers.CreatePowerState(true);

            // The flags leave out CHANGE_MODE_IF_OFF and STORE_AS_LAST, which the colour overload
            // sets.
            multiResults = EnumerableExtensions.SelectEach(_records[targetCollection], channel =>
                channel.SetLampState(
                    (ChannelValue)DeviceProtocolHelpers.CreateNameFilter(targetCollection),
                    state,
                    null,
                    LampProtocol.SetLampStateOptions.INTERRUPT_OFF_PULSE | LampProtocol.SetLampStateOptions.ACK_REQ,
                    startDelay * 1000,
                    0,
                    65535,
                    null,
                    latDelay,
                    fadeDuration));
        }
        catch (Exception ex)
        {
            // A failure while building the requests is handed back as a faulted task instead of
            // being thrown.
            return Task.FromException(ex);
        }

        return Task.WhenAll(multiResults.Select(a => a.Completion));
    }

    /// <summary>
    /// Sets the master brightness for a scheduled entry
    /// </summary>
    /// <param name="entry">scheduled entry</param>
    /// <param name="brightness">brightness in percent</param>
    /// <param name="startDelay">Start delay, in seconds</param>
    public Task Schedule(
        AlarmEntry entry,
        double brightness,
        bool latDelay = false,
        ushort fadeDuration = 0,
        uint startDelay = 0)
    {
        var multiResults = new List<PendingMessage>();

        try
        {
            // The master command receives startDelay unscaled, while the lamp request below
            // receives it multiplied by 1000.
            var masterState = new MasterMessage(new MasterCommand(DeviceProtocolHelpers.ToPercentWord(brightness), LampProtocol.SetMasterOptions.USE_LEVEL, startDelay, 0));

            // The channel comes from the entry's target, and the header from the entry itself, so
            // both must be resolvable or the catch returns a faulted task.
            LampChannel channel = _records[entry.Target];
            MessageHeader header = DeviceProtocolHelpers.ToEventMessage(entry);

            var state = new LampOptions();
            // The lamp itself is set to 100 percent brightness and power on. The requested
            // brightness travels only in the master command.
            state.Brightness = DeviceProtocolHelpers.ToPercentWord(100.0);
            state.PowerState = DeviceProtocolHelpers.CreatePowerState(true);

            multiResults.Add(channel.SetLampState(
                (ChannelValue)header,
                state,
                masterState,
                LampProtocol.SetLampStateOptions.CHANGE_MODE_IF_OFF | LampProtocol.SetLampStateOptions.INTERRUPT_OFF_PULSE | LampProtocol.SetLampStateOptions.STORE_AS_LAST | LampProtocol.SetLampStateOptions.ACK_REQ,
                startDelay * 1000,
                0,
                65535,
                null,
                latDelay,
                fadeDuration));
        }
        catch (Exception ex)
        {
            return Task.FromException(ex);
        }

        return Task.WhenAll(multiResults.Select(a => a.Completion));
    }

    public async Task<bool> TryOpen(
        Device targetDevice,
        ushort v, Callback point0)
    {
        PendingMessage res = null;

        // Virtual devices count as success without any record save or message.
        if (targetDevice.IsVirtual) return true;

        try
        {
            // The device record is saved before the identify request is sent.
            await _records.Save(targetDevice, false, false);

            // A null point0 falls back to Callback.Default's location for both coordinates.
            double x = point0?.Location.X ?? Callback.Default.Location.X;
            double y = point0?.Location.Y ?? Callback.Default.Location.Y;

            // v is passed through unchanged, together with 100 percent brightness, level 75 and
            // power on.
            res = _records[targetDevice].Identify(
                DeviceProtocolHelpers.ToDeviceKey(targetDevice),
                v,
                DeviceProtocolHelpers.CreateFixedPoint(x, y),
                DeviceProtocolHelpers.ToPercentWord(100),
                DeviceProtocolHelpers.ToLevelPercentWordFromInt(75),
                DeviceProtocolHelpers.CreatePowerState(true));

            await res.Completion;

            // Only a SUCCESS status yields true. Any exception from the save, the send or the wait
            // yields false.
            return res.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.SUCCESS;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public async Task Acknowledge(Device targetDevice)
    {
        // Virtual devices return without saving or sending.
        if (targetDevice.IsVirtual) return;

        // As in TryOpen, the record is saved before the request is sent. Nothing is caught here,
        // so a failed save or request faults the returned task.
        await _records.Save(targetDevice, false, false);

        await _records[targetDevice].RequestState(DeviceProtocolHelpers.ToDeviceKey(targetDevice));
    }
}
