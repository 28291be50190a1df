/*
 * Sends lamp commands through per-device controllers looked up in an injected registry. The
 * setting methods turn a LightContent or a level into a ServiceLampState, plus an option mask and
 * sometimes a master action. Each one sends that state to its targets, which may be a single
 * device, every controller in the registry, or the controllers the registry gives for a group. It
 * collects the returned handlers and waits on their tasks together. ApplyToLampsAsync first resets
 * the registry, then drives lamps and satellites to white at full brightness and reports the
 * failures. CheckStatusAsync and PingDeviceAsync skip virtual devices and call SetPowerAsync
 * before they contact the device.
 */
using StatusCodes = EnumCodec;
using ActionWrapper = NestedStatePayload;
using Oblania.Data.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Services;
using Oblania.Controller.Response;
using System;


/// <summary>
/// Implements ILightControl. Every call goes through the registry given to the constructor; the
/// class keeps no other state.
/// </summary>
public class LightingService2 : ILightControl
{
    /// <summary>
    /// Source of controllers, indexed by lamp, satellite, device or group, and also enumerable as a
    /// whole.
    /// </summary>
    private IDeviceRegistry registry;
    public LightingService2(IDeviceRegistry deviceRegistry)
    {
        registry = deviceRegistry;
    }

    #region V2 Lighting methods

    public async Task<IEnumerable<DeviceResult<Device>>> ApplyToLampsAsync(IEnumerable<Lamp> lamps, IEnumerable<Satellite> satellites = null)
    {
        // The reset is awaited before any lamp call, so every lamp command below is issued after
        // it finishes. The arguments are passed as they stand.
        await registry.ResetAllAsync(false, true, false, 2, false);

        List<DeviceResult<Device>> failedDevices = new List<DeviceResult<Device>>();
        // A HashSet of Tuple compares both items by value, so an identical handler and device pair
        // is stored only once.
        HashSet<Tuple<GenericHandler, Device>> activeCalls = new HashSet<Tuple<GenericHandler, Device>>();
        foreach (Lamp lamp in lamps)
        {
            DeviceController controller = registry[lamp];

            // Default target state: the white default chromaticity, intensity 100.0, white
            // spectrum 75 and power on.
            ServiceLampState set = new ServiceLampState(
                DeviceExtensions.CreateChromaticity(ColorDefaults.White.X, ColorDefaults.White.Y),
                DeviceExtensions.ToIntensity(100.0),
                DeviceExtensions.ToWhiteSpectrumFromInt(75),
                DeviceExtensions.CreatePowerState(true)
                );
            // 65535 is the largest ushort, so the master brightness is set to its maximum.
            ActionWrapper masterAdjustment = new ActionWrapper(new LampMasterAction(new Brightness((ushort)65535), StatusCodes.SetMasterOptions.Brightness, 0, 0));

            GenericHandler result = controller.SetLampState(
                DeviceExtensions.LampControlTarget(lamp),
                set,
                masterAdjustment,
                StatusCodes.SetLampStateOptions.OfflineState
                | StatusCodes.SetLampStateOptions.OnlineState
                | StatusCodes.SetLampStateOptions.MasterState
                | StatusCodes.SetLampStateOptions.BacklightState,
                0,
                0,
                65535,
                null,
                false,
                0);

            // Each handler is paired with its lamp so that a failure can be reported against the
            // device that caused it.
            activeCalls.Add(new Tuple<GenericHandler, Device>(result, lamp));
        }

        // Satellites are optional. With null, only the lamps are driven.
        if (satellites != null)
        {
            foreach (Satellite satellite in satellites)
            {
                // Satellites with no provisioned lamps are skipped, get no call, and so never
                // appear in the failure list.
                if (satellite.ProvisionedLamps.Count() > 0)
                {
                    // Same state as for lamps, but the chromaticity is built from
                    // ColorDefaults.White directly and not from its X and Y.
                    ServiceLampState set = new ServiceLampState(
                        DeviceExtensions.ToChromaticity(ColorDefaults.White),
                        DeviceExtensions.ToIntensity(100.0),
                        DeviceExtensions.ToWhiteSpectrumFromInt(75),
                        DeviceExtensions.CreatePowerState(true)
                        );
                    ActionWrapper masterAdjustment = new ActionWrapper(new LampMasterAction(new Brightness((ushort)65535), StatusCodes.SetMasterOptions.Brightness, 0, 0));

                    GenericHandler result = registry[satellite]
                        .SetLampState(
                        DeviceExtensions.SatelliteControlTarget(satellite, true, 65535, 65535),
                        set,
                        masterAdjustment,
                        StatusCodes.SetLampStateOptions.OfflineState
                        | StatusCodes.SetLampStateOptions.OnlineState
                        | StatusCodes.SetLampStateOptions.MasterState
                        | StatusCodes.SetLampStateOptions.BacklightState,
                        0,
                        0,
                        65535,
                        null,
                        false,
                        0);

                    activeCalls.Add(new Tuple<GenericHandler, Device>(result, satellite));
                }
            }
        }

        if (activeCalls.Count > 0)
        {
            // If any task faults, awaiting WhenAll rethrows, so the failure loop below is not
            // reached for that run.
            await Task.WhenAll(activeCalls.Select(a => a.Item1.Task));
        }

        foreach (var a in activeCalls)
        {
            // A call whose task completed but did not succeed becomes a FailureResult carrying the
            // device and the handler's status.
            if (!a.Item1.WasSuccessful())
            {
                failedDevices.Add(new FailureResult<Device>(a.Item2, "Error setting lamp to default color", a.Item1.Status));
            }
        }

        // An empty list means every issued call reported success.
        return failedDevices;
    }

    /// <summary>
    /// Only the no-overlay path sends anything. With an overlayState, calls stays empty and the
    /// awaited WhenAll finishes at once.
    /// </summary>
    public async Task SetLightContentAsync(LightContent state, LightContent overlayState = null, bool includeWhite = false, ushort fadeTime = 0, uint keepAliveTime = 0, bool enableBacklight = true)
    {
        List<GenericHandler> calls = new List<GenericHandler>();

        if (overlayState == null)
        {
            ServiceLampState set = new ServiceLampState(
                DeviceExtensions.CreateChromaticity(state.XValue, state.YValue),
                DeviceExtensions.ToIntensity(state.Intensity),
                DeviceExtensions.ToWhiteSpectrumFromInt(state.WhiteSpectrum),
                DeviceExtensions.CreatePowerState(state.IsOn)
                );
            // The backlight option is added only when enableBacklight is true. The other three
            // options are always set.
            StatusCodes.SetLampStateOptions offlineOnlineChannelMask;
            if (enableBacklight)
            {
                offlineOnlineChannelMask = StatusCodes.SetLampStateOptions.OfflineState
                    | StatusCodes.SetLampStateOptions.OnlineState
                    | StatusCodes.SetLampStateOptions.MasterState
                    | StatusCodes.SetLampStateOptions.BacklightState;
            }
            else
            {
                offlineOnlineChannelMask = StatusCodes.SetLampStateOptions.OfflineState
                    | StatusCodes.SetLampStateOptions.OnlineState
                    | StatusCodes.SetLampStateOptions.MasterState;
            }

            // The broadcast address is sent through every controller in the registry, so each
            // controller gets one call.
            foreach (DeviceController controller in registry)
            {
                // keepAliveTime is multiplied by 1000 in uint arithmetic, so 5 becomes 5000.
                // Unless checked arithmetic is enabled, values above 4,294,967 wrap around.
                calls.Add(controller.SetLampState(
                    DeviceExtensions.CreateBroadcastAddress(),
                    set,
                    null,
                    offlineOnlineChannelMask,
                    keepAliveTime * 1000,
                    0,
                    65535,
                    null,
                    includeWhite,
                    fadeTime
                    ));
            }
        }

        await Task.WhenAll(calls.Select(i => i.Task));
    }

    /// <summary>
    /// Not async. The WhenAll task is returned directly, so an exception thrown while a call is
    /// being built reaches the caller at once instead of through the task.
    /// </summary>
    public Task SetDeviceContentAsync(Device device, LightContent set, LightContent overlayState = null, bool includeWhite = false, ushort fadeTime = 0, uint keepAliveTime = 0)
    {
        List<GenericHandler> calls = new List<GenericHandler>();
        if (overlayState == null)
        {
            ServiceLampState setState = new ServiceLampState(
                DeviceExtensions.CreateChromaticity(set.XValue, set.YValue),
                DeviceExtensions.ToIntensity(set.Intensity),
                DeviceExtensions.ToWhiteSpectrumFromInt(set.WhiteSpectrum),
                DeviceExtensions.CreatePowerState(set.IsOn)
                );

            // One call goes to the controller for this device, addressed with the device's own
            // control target.
            calls.Add(registry[device].SetLampState(
                DeviceExtensions.DeviceControlTarget(device),
                setState,
                null,
                StatusCodes.SetLampStateOptions.OfflineState
                | StatusCodes.SetLampStateOptions.OnlineState
                | StatusCodes.SetLampStateOptions.MasterState
                | StatusCodes.SetLampStateOptions.BacklightState,
                keepAliveTime * 1000,
                0,
                65535,
                null,
                includeWhite,
                fadeTime));
        }

        return Task.WhenAll(calls.Select(i => i.Task));
    }

    public Task SetGroupContentAsync(Group group, LightContent set, LightContent overlayState = null, bool includeWhite = false, ushort fadeTime = 0, uint keepAliveTime = 0)
    {
        IEnumerable<GenericHandler> calls = new List<GenericHandler>();

        // The group's current state is recorded before any command, even when an overlay makes the
        // method send nothing.
        DeviceEntityHelper.SetCurrentState(set, group);
        if (overlayState == null)
        {
            // An off state is sent as intensity 0 with power kept on. For example, IsOn false with
            // Intensity 80 sends intensity 0 and power true.
            double intensity = set.Intensity;
            if (!set.IsOn)
            {
                intensity = 0;
            }

            ServiceLampState setState = new ServiceLampState(
                DeviceExtensions.CreateChromaticity(set.XValue, set.YValue),
                DeviceExtensions.ToIntensity(intensity),
                DeviceExtensions.ToWhiteSpectrumFromInt(set.WhiteSpectrum),
                DeviceExtensions.CreatePowerState(true)
                );

            // The group address goes to each controller the registry returns for the group, giving
            // one handler per controller.
            calls = EnumerableExtensions.SelectToList<DeviceController, GenericHandler>(registry[group],
                controller => controller.SetLampState(DeviceExtensions.CreateGroupAddress(group),
                setState,
                null,
                StatusCodes.SetLampStateOptions.OfflineState
                | StatusCodes.SetLampStateOptions.OnlineState
                | StatusCodes.SetLampStateOptions.MasterState
                | StatusCodes.SetLampStateOptions.BacklightState,
                keepAliveTime * 1000,
                0,
                65535,
                null,
                includeWhite,
                fadeTime)
            );
        }

        return Task.WhenAll(calls.Select(i => i.Task));
    }

    public Task SetGroupLevelAsync(Group group, double set, bool on, bool includeWhite = false, ushort fadeTime = 0, uint keepAliveTime = 0)
    {
        IEnumerable<GenericHandler> calls = new List<GenericHandler>();

        // Any exception while building the calls is swallowed. calls then stays an empty list, and
        // the returned task completes successfully.
        try
        {
            // Only Intensity and IsOn are set. Chromaticity and white spectrum keep the defaults
            // of the parameterless constructor.
            ServiceLampState setState = new ServiceLampState();
            // When on is false the level is replaced by 0, so set 60 with on false sends intensity
            // 0 while power stays on.
            if (on)
                setState.Intensity = DeviceExtensions.ToIntensity(set);
            else
                setState.Intensity = DeviceExtensions.ToIntensity(0);
            setState.IsOn = DeviceExtensions.CreatePowerState(true);

            // Unlike the other setters, the mask holds only OnlineState and BacklightState.
            calls = EnumerableExtensions.SelectToList<DeviceController, GenericHandler>(registry[group],
                    controller => controller.SetLampState(DeviceExtensions.CreateGroupAddress(group),
                    setState,
                    null,
                    StatusCodes.SetLampStateOptions.OnlineState | StatusCodes.SetLampStateOptions.BacklightState,
                    keepAliveTime * 1000,
                    0,
                    65535,
                    null,
                    includeWhite,
                    fadeTime)
            );
        }
        catch (Exception)
        {
        }

        return Task.WhenAll(calls.Select(i => i.Task));
    }

    public Task SetDimmerLevelAsync(Dimmer dimmer, double set, bool includeWhite = false, ushort fadeTime = 0, uint keepAliveTime = 0)
    {
        List<GenericHandler> calls = new List<GenericHandler>();
        try
        {
            // The dimmer level travels in the master action with the Intensity option.
            // keepAliveTime goes to the action unscaled, but to SetLampState below multiplied by
            // 1000.
            ActionWrapper adjustment = new ActionWrapper(new LampMasterAction(DeviceExtensions.ToIntensity(set), StatusCodes.SetMasterOptions.Intensity, keepAliveTime, 0));

            // The base state is a fixed 100 intensity with power on, and the master adjustment
            // carries the actual level.
            calls.Add(registry[dimmer.Device]
                        .SetLampState(DeviceExtensions.DimmerControlTarget(dimmer),
                            new ServiceLampState() { Intensity = DeviceExtensions.ToIntensity(100), IsOn = DeviceExtensions.CreatePowerState(true) },
                            adjustment,
                            StatusCodes.SetLampStateOptions.OfflineState | StatusCodes.SetLampStateOptions.OnlineState | StatusCodes.SetLampStateOptions.MasterState | StatusCodes.SetLampStateOptions.BacklightState, keepAliveTime * 1000, 0, 65535, null, includeWhite, fadeTime));
        }
        catch
        {

        }

        return Task.WhenAll(calls.Select(i => i.Task));
    }

    public async Task<bool> CheckStatusAsync(Device device, ushort attempts, ColorSettings cs)
    {
        GenericHandler h = null;

        // Virtual devices are reported healthy without any device traffic.
        if (device.IsVirtual)
        {
            return true;
        }

        try
        {
            // Power is set before the ping is issued. Both flags are passed as false.
            await registry.SetPowerAsync(device, false, false);

            double defx, defy;
            // With no ColorSettings, the ping colour comes from ColorSettings.Default.
            if (cs == null)
            {
                defx = ColorSettings.Default.DefaultColor.X;
                defy = ColorSettings.Default.DefaultColor.Y;
            }
            else
            {
                defx = cs.DefaultColor.X;
                defy = cs.DefaultColor.Y;
            }

            // The ping carries the attempt count and a state of the default colour at intensity
            // 100, white spectrum 75, with power on.
            h = registry[device]
                .PingDevice(
                DeviceExtensions.ToDeviceParams(device),
                attempts,
                DeviceExtensions.CreateChromaticity(defx, defy),
                DeviceExtensions.ToIntensity(100),
                DeviceExtensions.ToWhiteSpectrumFromInt(75),
                DeviceExtensions.CreatePowerState(true));

            await h.Task;

            // Only an OK status yields true. Any other completed status yields false.
            return (h.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.OK);
        }
        catch (Exception)
        {
            // Any exception, whether from SetPowerAsync, the ping call or the awaited task, is
            // reported as false rather than thrown.
            return false;
        }
    }

    /// <summary>
    /// Unlike CheckStatusAsync, nothing is caught here, so failures propagate to the caller.
    /// </summary>
    public async Task PingDeviceAsync(Device device)
    {
        if (device.IsVirtual)
        {
            return;
        }

        // The notify call is issued only after the power call finishes.
        await registry.SetPowerAsync(device, false, false);
        await registry[device].NotifyDevice(DeviceExtensions.ToDeviceParams(device));
    }
    #endregion
}
