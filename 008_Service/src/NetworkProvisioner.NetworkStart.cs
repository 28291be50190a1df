using CommandHandle = Oblania.Controller.Response.GenericHandler;
using StatusCodes = EnumCodec;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using System.Linq;
using System.Threading.Tasks;

partial class NetworkProvisioner
{
    #region Discovery

    /// <summary>
    /// Start the network and, if it holds devices other than the controller,
    /// run a network discovery.
    /// </summary>
    /// <param name="network">The network</param>
    /// <param name="includeDiscovery">Disconnect discovered buttons and keypads and shut down the satellite cloud?</param>
    private async Task<CommandResponse2> SynchronizeDevices(Network network, bool includeDiscovery = false)
    {
        var dispatcher = gateway.GetControllerForNetwork(network, ReadMode.Cached);
        CommandHandle start = null;
        CommandResponse2 discoveryResponse = null;

        if (!network.Location.IsSecureInstallation)
        {
            // An insecure network starts from the all-zero long address, with no satellite address
            // or network parameters.
            start = dispatcher.Start(new DeviceAddress { LongAddress = 0ul }, false, 0, null, null, null, null, false);
        }
        else
        {
            // Zero stands in as the satellite address when the network has no cloud, so secure
            // start still proceeds.
            ushort satelliteAddress = 0;
            var cloud = FindNetworkCloud(network);

            if (cloud != null)
            {
                satelliteAddress = cloud.LogicalAddress;
            }

            start = dispatcher.SecureProvision(new DeviceAddress { LongAddress = 0ul }, DeviceExtensions.ToNetworkParams(network), satelliteAddress, 0, 0, null, null, null, null, false, false);
        }

        // Both branches must finish before the status is checked; a failed start throws instead of
        // returning null.
        await start.Task;

        // if we failed to start, no need to keep going
        if (start.WasNotSuccessful())
        {
            throw new ProvisioningException(new MessageFailure("ProvisioningJoinDeviceToNetwork", start.Status.ToString()));
        }
        else if (!network.HasNonControllerDevices())
        {
            // Returns null here, not a response, when the controller is the only device; callers
            // must handle that.
            return discoveryResponse;
        }

        // Waits ConnectTimeoutMs after a successful start before discovering, so start and
        // discovery never overlap.
        await Task.Delay(ConnectTimeoutMs);

        // now that we successfully started the network...
        // let's discover!
        discoveryResponse = await dispatcher.Discover((byte)RetryLimit, 0, null, null, null, null, 1000, null, 16);
        await discoveryResponse.Task;

        if (discoveryResponse.WasNotSuccessful())
        {
            throw new ProvisioningException(new MessageFailure("Failed to perform network discovery.", discoveryResponse.Status.ToString()));
        }

        if (includeDiscovery)
        {
            // Only the devices found by this discovery are considered, so provisioned keypads that
            // did not answer stay connected.
            foreach (var address in discoveryResponse.Result)
            {
                // only buttons and keypads that are already provisioned get disconnected
                if (address.DeviceType == Oblania.Controller.Controller.DeviceTypes.BUTTON || address.DeviceType == Oblania.Controller.Controller.DeviceTypes.KEYPAD)
                {
                    // Matching uses the class-level location, not network.Location, and compares
                    // long addresses only.
                    var existingDevice = location.ProvisionedDevices.FirstOrDefault(device => device.LongAddress == address.LongAddress);

                    if (existingDevice != null)
                    {
                        await DisconnectDeviceAsync(existingDevice);
                    }
                }
            }

            // The cloud is looked up again after the disconnects, and shut down only when
            // includeDiscovery is true.
            var satCloud = FindNetworkCloud(network);

            if (satCloud != null)
            {
                await ShutdownCloudAsync(satCloud);
            }
        }

        return discoveryResponse;
    }

    /// <summary>
    /// Reestablish routes on the network.  This is useful for topology
    /// changes, such as when a secure network is rebooted or when off network devices 
    /// are added.
    /// </summary>
    /// <param name="network">The network</param>
    /// <param name="enableRoutes">True if this is secure quiet reestablish routes</param>
    /// <param name="routeIndex">The number of attempts to make to each device</param>
    private async Task<CommandResponse2> ReestablishRoutes(Network network, bool enableRoutes, int routeIndex)
    {
        // Routes are reset first; if that fails, reestablishing is skipped and the reset status is
        // returned as an already completed response.
        GenericHandler resetResponse = await gateway[network].ResetRoutes(routeIndex);

        if (resetResponse.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.SUCCESS)
        {
            AppLog.Instance.Debug("ReestablishRoutes Failed. Stopping discovery...");

            var failedResponse = new CommandResponse2();
            failedResponse.SignalComplete(resetResponse.Status);
            return failedResponse;
        }

        // The flag is passed as all ones when enabled, or zero when disabled.
        ushort secureQuiet = enableRoutes ? ushort.MaxValue : (ushort)0;

        // routeIndex is cast to byte, so values above 255 wrap, for example 300 becomes 44.
        CommandResponse2 response =
            gateway[network].ReestablishRoutes(
                (byte)routeIndex,
                secureQuiet,
                DeviceExtensions.CreateChromaticity(ColorSettings.RouteDefaults.Origin.X, ColorSettings.RouteDefaults.Origin.Y),
                DeviceExtensions.ToIntensity(50d),
                DeviceExtensions.ToWhiteSpectrumFromInt(75),
                DeviceExtensions.CreatePowerState(true),
                200,
                null);

        await response.Task;

        return response;
    }
    #endregion
}
