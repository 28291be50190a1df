/*
 * Sends provisioning requests, checks device firmware, converts the controller's protocol and
 * keeps a network alive with periodic pings. SendRouteRequest picks the secure or plain
 * provisioning call from the location's installation type. ConfigureHardwareItem refreshes a
 * device from the cloud client before checking its firmware. PingLoop runs until its token is
 * cancelled, then removes the network from activeSyncs.
 */
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    #region Helpers

    /// <summary>
    /// Sends the provisioning request for a device on the given network.
    /// </summary>
    /// <param name="targetNetwork">The network of the device</param>
    /// <param name="device">The device to provision</param>
    private GenericHandler SendRouteRequest(Network targetNetwork, Device device)
    {
        // Secure installations use SecureProvision with the network parameters and the
        // provisioning colour defaults at intensity 100; other installations use ProvisionDevice
        // with only the device parameters and logical address.
        if (targetNetwork.Location.IsSecureInstallation)
        {
            return gateway[targetNetwork].SecureProvision(
                DeviceExtensions.ToDeviceParams(device),
                DeviceExtensions.ToNetworkParams(targetNetwork),
                device.LogicalAddress,
                0,
                ushort.MaxValue,
                DeviceExtensions.CreateChromaticity(ColorSettings.ProvisionDefaults.Origin.X, ColorSettings.ProvisionDefaults.Origin.Y),
                DeviceExtensions.ToIntensity(100d),
                DeviceExtensions.ToWhiteSpectrumFromInt(75),
                DeviceExtensions.CreatePowerState(true),
                false,
                true);
        }

        return gateway[targetNetwork].ProvisionDevice(DeviceExtensions.ToDeviceParams(device), device.LogicalAddress);
    }

    async Task ConfigureHardwareItem(Device dbItem)
    {
        await cloudClient.Devices.RefreshAsync(dbItem);

        // The firmware check runs after the refresh, so it reads the refreshed device; a failing
        // device stops provisioning with the "Radio" label and its EmberVersion.
        if (!DeviceRequirementExtensions.DeviceSupportsRequiredFirmware(dbItem))
        {
            throw new ProvisioningException(new ReplacementDeviceFirmwareOutOfDate<Device>(dbItem, "Radio", dbItem.EmberVersion));
        }
    }

    private static bool MatchesNetworkDevice(Device device, Network targetNetwork)
    {
        // Both must hold: the device is a repeater and its NetworkId equals the network's Id.
        return device.DeviceType == Oblania.Controller.Controller.DeviceTypes.REPEATER && device.NetworkId == targetNetwork.Id;
    }

    private static async Task<NetworkResult> ConvertProtocol(DeviceController controller)
    {
        var request = new DeviceAddress { LongAddress = 0ul };
        var response = controller.RequestProtocolConversion(request);

        await response.Task;

        return response;
    }

    #endregion

    #region monitor

    async Task PingLoop(Network network, CancellationTokenSource cancellation)
    {
        var stopWatch = new Stopwatch();
        stopWatch.Start();

        while (true)
        {
            // Cancellation is checked only here. If cancellation hits during the delay, the delay
            // throws, the catch swallows it, and the next pass reaches this branch.
            if (cancellation.Token.IsCancellationRequested)
            {
                CancellationTokenSource removed;
                activeSyncs.TryRemove(network, out removed);
                AppLog.Instance.Debug("Pinger cancelled!");
                break;
            }

            AppLog.Instance.WriteDebug("Pinger Ping @ " + stopWatch.Elapsed.TotalMinutes + "! ");

            // The ping status is only logged, so a failed ping does not end the loop.
            GenericHandler response = await gateway.GetControllerForNetwork(network, ReadMode.Cached).Ping();
            AppLog.Instance.Debug(response.Status.oblaniaStatus.ToString());

            try
            {
                await Task.Delay(29000, cancellation.Token);
            }
            catch (Exception)
            {
                // squash
            }
        }
    }

    #endregion
}
