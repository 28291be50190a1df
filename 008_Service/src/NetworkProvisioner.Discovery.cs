/*
 * Refreshes device discovery for a network and assigns devices to networks through the gateway.
 * RefreshDiscovery cancels any active sync for the network and starts the gateway. It verifies or
 * re-summarizes the network, applies groups to the given lamps and satellites, then places the
 * eligible provisioned Zigbee devices. GetNetworkDevices queries a network and resolves its
 * devices, and RefreshAllNetworks runs that query for every gateway network at once.
 * AssignDeviceToNetwork checks compatibility, sends the assignment, attaches the device locally
 * and then marks it Provisioned.
 */
using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    #region LocationDiscoveryFunctions

    public async Task RefreshDiscovery(IEnumerable<Device> devices, Network network, bool forceRejoin)
    {
        // An in-flight sync for the same network is cancelled before rediscovery starts;
        // activeSyncs may be null.
        if (activeSyncs != null && activeSyncs.ContainsKey(network))
        {
            activeSyncs[network].Cancel();
        }

        await gateway.EnsureRunning(network, true);
        var location = network.Location;
        // Without forceRejoin, previously discovered devices are cleared before discovery runs
        // again.
        if (!forceRejoin)
            this.location.FlushDiscoveredDevices();

        var controller = gateway.GetController(network, ReadMode.Cached);

        var isRegistered = await IsNetworkReady(network);
        if (isRegistered && network.HasNonControllerDevices())
        {
            await ResponseVerificationExtensions.VerifyLocationAsync(controller.GetGatewayMessages(), network.Location);
        }

        // Secure installations fetch the summary when the network is not provisioned; other
        // installations fetch it when the network is not registered.
        if (((LocationMetaData)network.Location).IsSecureInstallation
            ? !await IsNetworkProvisioned(network)
            : !isRegistered)
        {
            await GetNetworkSummary(network, true);
        }

        // With a null or empty device list, the method returns after the network checks and skips
        // group application and placement.
        if (devices == null || devices.Count() <= 0) return;
        var p = cloudClient.Groups;

        await p.ApplyToLampsAsync(
            devices.OfType<Lamp>().Where(x => x.Network == network),
            devices.OfType<Satellite>().Where(x => x.Network == network));

        // Each provisioned Zigbee device that passes DeviceCommunication.CanBeAdded is placed one
        // at a time, in sequence.
        foreach (var deviceToProcess in network.ProvisionedZigbeeDevices.Where(DeviceCommunication.CanBeAdded))
        {
            await PlaceLocationDevice(location, deviceToProcess, devices);
        }
    }

    public async Task<IEnumerable<Device>> GetNetworkDevices(Network network, bool forceRefresh, int mode = 500, bool includeHidden = true)
    {
        await gateway.EnsureRunning(network, true);
        var response = await QueryNetworkAsync(network, forceRefresh, mode);
        var currentDevices = new List<Device>();

        // Devices are resolved on SUCCESS, and also when device states came back under another
        // status; otherwise the result is an empty list.
        if (response.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.SUCCESS || response.DevicesState.Count > 0)
        {
            currentDevices = DeviceExtensions.ResolveDevices(response, network.Location, includeHidden);
            // Devices with no Network get this network, and devices that already have one keep it.
            currentDevices.Where(x => x.Network == null).ToList().ForEach(x => x.Network = network);
        }

        return currentDevices;
    }

    private async Task<IEnumerable<Device>> GetNetworkDevicesAsync(Network network)
    {
        return await GetNetworkDevices(network, false, RetryLimit, true);
    }

    public async Task RefreshAllNetworks()
    {
        // Every network is queried concurrently, and the returned device lists are discarded.
        await Task.WhenAll(gateway.AllNetworks.Select(GetNetworkDevicesAsync));
    }

    #endregion LocationDiscoveryFunctions

    #region DeviceCommunication

    public async Task AssignDeviceToNetwork(Device device, Network network)
    {
        if (!DeviceCompatibility.IsCompatible(device, location))
        {
            throw new ProvisioningException(new IncompatibleDevice<Device>(device, "", -1));
        }

        await gateway.EnsureRunning(network, true);

        // A logical address of zero counts as unassigned, so one is allocated before the gateway
        // call.
        if (device.LogicalAddress == 0)
        {
            DeviceEntityHelper.AssignLogical(network.Location, device);
        }

        await AssignDeviceToNetworkAsync(network, device);

        if (device is Lamp)
        {
            DeviceEntityHelper.AttachNewLamp(network.Location, device as Lamp, network);
        }
        else
        {
            DeviceEntityHelper.AttachNewDevice(network.Location, device, network);
        }

        // Status changes only after the attach step, so an exception thrown earlier leaves the
        // status as it was.
        device.Status = Device.DeviceStatus.Provisioned;
    }

    #endregion DeviceCommunication
}
