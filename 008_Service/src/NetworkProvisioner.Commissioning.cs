/*
 * Runs the provisioning steps that bring a device onto a network: joining it, storing address maps
 * on controllers, erasing event rules, and setting lamp triac mode and group membership. Each step
 * sends a request through the gateway, chosen by network or device, and awaits the response. A
 * failed response makes the step throw ProvisioningException carrying a MessageFailure. Several
 * sends are wrapped in RetryRunner.RunAsync with arguments 3 and 0. TurnOnLampAllowDimming hands
 * off to SetLampTriacAsync, which writes only when the lamp's chip version qualifies and its triac
 * bits differ.
 */
using TriacMode = Oblania.Data.Entities.TriacType;
using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#region Added for Coroutines
using System.Windows;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
#endregion

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    #region Device Auto Provisioning Methods

    /// <summary>
    /// Queries the network parameters for the device, then sends the route request; the device is
    /// marked Online only if the route response succeeds.
    /// </summary>
    private async Task JoinDeviceToNetwork(Oblania.Data.Entities.Network network, Device device)
    {
        var request = new DeviceRouteRequest { TargetNetwork = network, Device = device, Owner = this };
        var response = gateway[request.TargetNetwork].QueryNetworkParams(DeviceExtensions.ToDeviceParams(request.Device));
        // Awaited so the route request is sent only after the parameter query has completed.
        await response.Task;

        var respond = await RetryRunner.RunAsync(gateway[request.TargetNetwork], request.SendRouteRequest, 3, 0);

        if (respond.WasNotSuccessful())
        {
            throw new ProvisioningException(new MessageFailure<Device>(request.Device, "ProvisioningJoinDeviceToNetwork", respond.Status.ToString()));
        }
        request.Device.Status = Device.DeviceStatus.Online;
    }

    #endregion

    #region Control Device Provisioning Methods
    /// <summary>
    /// Sends a null address list for a single control device. On failure it records
    /// LastFailedMessage and LastFailureStatus on the device before throwing.
    /// </summary>
    private async Task StoreControlDeviceProvisioningZBMACsToNetwork(Device device)
    {
        var controller = gateway[device];
        var m_ControlDevice = controller.GetControlDevice();
        var respond = await RetryRunner.RunAsync(controller, () => controller.StoreAddressMap(DeviceExtensions.DeviceControlTarget(device), null), 3, 0);
        if (respond.WasNotSuccessful())
        {
            device.LastFailedMessage = "ProvisioningStoreZBMACs";
            device.LastFailureStatus = respond.Status;
            // {0:X} and {1:X} print the device and control device addresses in hexadecimal.
            throw new ProvisioningException(new MessageFailure<Device>(device, "Store ZBMacs Error " + string.Format("Device: {0:X} Control Device: {1:X}", device.LongAddress, m_ControlDevice.tvtiittqqf), respond.Status.ToString()));
        }
    }

    #region Satellite Cloud specific Provisioning ZBmacs Methods

    private async Task StoreSatelliteCloudZBMacsToNetwork(SatelliteCloud device)
    {
        var controller = gateway.GetControllerForNetwork(device.Network, ReadMode.Live);
        // The query is lazy. ToList runs inside the lambda, so each call of the lambda reads
        // ProvisionedDevices as it is at that moment.
        var addresses = location.ProvisionedDevices
            .Where(candidate => candidate.NetworkId == device.NetworkId)
            .Select(GetDeviceAddress);
        var respond = await RetryRunner.RunAsync(controller, () => controller.StoreAddressMap(DeviceExtensions.SatelliteCloudControlTarget(device), addresses.ToList()), 3, 0);
        if (respond.WasNotSuccessful())
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "Store ZBMacs to N4 Error " + string.Format("Device: {0:X}", device.LongAddress), respond.ToString()));
        }
    }

    #endregion
    #endregion
    #region Support Interfaces

    /// <summary>
    /// A single attempt, not wrapped in RetryRunner, so one failed response throws at once.
    /// </summary>
    private async Task EventRuleEraseAllAsync(Device deviceToCommission)
    {
        var response = gateway[deviceToCommission].EraseAllEventRules(DeviceExtensions.DeviceControlTarget(deviceToCommission));
        await response.Task;
        if (response.WasNotSuccessful())
        {
            throw new ProvisioningException(new MessageFailure<Device>(deviceToCommission, "EventRuleEraseAll", response.Status.ToString()));
        }
    }

    private async Task TurnOnLampAllowDimming(Lamp lamp)
    {
        // Lamps outside the chip version range are skipped entirely, and their TriacSetting is
        // left unchanged.
        if (DeviceRequirementExtensions.LampMeetsChipVersionRange(lamp))
        {
            // TriacSetting is assigned before the write is attempted.
            lamp.TriacSetting = TriacMode.LeadingEdge;
            await SetLampTriacAsync(lamp, lamp.TriacSetting);
        }
    }

    /// <summary>
    /// Reads the lamp's current state and, if its triac bits differ from the requested mode,
    /// sets a known lamp state, writes the new triac setting and publishes the state again.
    /// </summary>
    /// <param name="lamp"></param>
    /// <param name="triac"></param>
    /// <returns></returns>
    private async Task SetLampTriacAsync(Lamp lamp, TriacMode triac)
    {
        // The chip version check is repeated so that direct callers of this method also skip lamps
        // that don't qualify.
        if (DeviceRequirementExtensions.LampMeetsChipVersionRange(lamp))
        {
            var currentState = gateway[lamp].GetTriacControl(DeviceExtensions.LampControlTarget(lamp));
            await ResponseVerificationExtensions.VerifyDeviceAsync(currentState, lamp);

            // Only the top four bits are compared. For example, a reading of 0x3000ABCD masks to
            // 0x30000000, and the lower 28 bits are ignored.
            if ((currentState.Value & 0xF0000000u) != TriacMask(triac))
            {
                // Puts the lamp in a fixed state before the triac write: the TriacDefaults origin
                // colour point, brightness 50, value 75 and power On.
                Point survey = ColorSettings.TriacDefaults.OriginPoint;
                var position = new Coordinates((ushort)survey.X, (ushort)survey.Y);
                var state = new ServiceLampState(position, new Brightness(50), new ShortValue(75), new PowerStateRecord(StatusCodes.PowerState.On));
                var respond = gateway[lamp].SendLampState(
                    DeviceExtensions.LampControlTarget(lamp),
                    state,
                    null,
                    StatusCodes.SetLampStateOptions.ResetOnOffState |
                        StatusCodes.SetLampStateOptions.SetTargetLumen |
                        StatusCodes.SetLampStateOptions.SetOnOffState |
                        StatusCodes.SetLampStateOptions.SetReportingBindings,
                    0,
                    0,
                    65535,
                    null,
                    false,
                    0);
                await ResponseVerificationExtensions.VerifyDeviceAsync(respond, lamp);

                await Task.Delay(1000); // Allow report handling to take place

                // The mask value is written as the whole triac control value.
                var value = TriacMask(triac);
                var respond2 = gateway[lamp].SetTriacControl(DeviceExtensions.LampControlTarget(lamp), value);
                await ResponseVerificationExtensions.VerifyDeviceAsync(respond2, lamp);

                // Sends the same fixed state again after the triac change.
                var respond3 = gateway[lamp].ResendLampState(DeviceExtensions.LampControlTarget(lamp), 0, 0, state, 0, true);
                await respond3;
            }
        }
    }

    /// <summary>
    /// Assigns the lamp to each given group and to every ancestor of those groups.
    /// </summary>
    private async Task AddLampToGroupsAsync(Lamp lamp, IEnumerable<Group> groups)
    {
        var allGroups = new List<Group>();
        foreach (var group in groups)
        {
            allGroups.AddRange(group.Ancestors);
        }
        allGroups.AddRange(groups);

        // Distinct sends a shared ancestor only once. If A and B both have ancestor R, the list is
        // R, R, A, B and the lamp is sent to R, A and B.
        foreach (var group in allGroups.Distinct())
        {
            // Calls run one after another, so an exception stops the remaining assignments.
            await cloudClient.Lamps.SetLampGroup(lamp, group);
        }
    }

    #endregion
}
