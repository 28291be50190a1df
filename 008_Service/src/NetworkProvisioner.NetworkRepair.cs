/*
 * Repairs provisioning after devices are lost. Each lost device is powered off and unprovisioned
 * from its network. The networks those devices left are then asked for fresh status, and all
 * failures are collected and thrown together as one ProvisioningException. Other helpers refresh
 * status on every gateway network, move a device to a network only when protocol validation fails,
 * and check that known networks answer. CloudHub gateways are checked network by network, while
 * others use a single online check. Several steps end with a fixed delay after their commands are
 * issued.
 */
using CommandHandle = Oblania.Controller.Response.GenericHandler;
using Controller = Oblania.Controller.Controller;
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;
using Oblania.Controller.Response;
using System.Threading.Tasks;
using Oblania.UI.Reporting;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{

    private async Task UnjoinLostDevicesFromNetworks(IEnumerable<Device> lostDevices)
    {
        // Keyed by network so each network's status is requested once, through the controller of
        // the first device successfully unjoined from it.
        Dictionary<Network, DeviceController> networkStatuses = new Dictionary<Network, DeviceController>();
        List<ProvisioningError> errorResults = new List<ProvisioningError>();

        foreach (var lostDevice in lostDevices)
        {
            await gateway.SetPowerAsync(lostDevice, false, false);

            // A device the gateway can't reach gets a communication error and is skipped, but the
            // loop still tries the remaining devices.
            if (!gateway.IsReady(lostDevice))
            {
                errorResults.Add(new DongleCommunicationError<Device>(lostDevice, ""));

                continue;
            }

            ProvisioningError unjoinHandler = null;
        
            var oblaniaInterface = gateway[lostDevice];

            // Addressable dongles are resolved through the CloudHub's cached lookup instead of the
            // gateway indexer.
            if(lostDevice.DeviceType == Controller.DeviceTypes.addressableDongle)
            {
                oblaniaInterface = (gateway as CloudHub).FindForDevice(lostDevice, ReadMode.Cached);
            }
            
            GenericHandler unjoinResult = await RetryRunner.RunWithRetriesAsync<CommandHandle>(
                oblaniaInterface, () => oblaniaInterface.UnprovisionDeviceFromNetwork(), 3, 0);
            
            if (unjoinResult.WasSuccessful())
            {
                AppLog.Instance.WriteLine(String.Format("SUCCESS:  device ({0}) {1} {2}", lostDevice.Name, unjoinResult.Status.oblaniaStatus, unjoinResult.Status.innerStatus));
                
                // After a successful unjoin the device is marked Provisioned, its satellite lamps
                // are marked offline and the cloud is notified.
                lostDevice.Status = Device.DeviceStatus.Provisioned;

                (lostDevice as Satellite)?.ProvisionedLamps.ToList().ForEach(MarkLampOffline);
                
                cloudClient.DeviceEvents.NotifyDeviceUnjoined(lostDevice);
                

                if (!networkStatuses.ContainsKey(lostDevice.Network))
                {
                    networkStatuses.Add(lostDevice.Network, oblaniaInterface);
                }
            }
            else
            {
                AppLog.Instance.WriteLine(String.Format("ERROR:  device ({0}) {1} {2}", lostDevice.Name, unjoinResult.Status.oblaniaStatus, unjoinResult.Status.innerStatus));
                
                unjoinHandler = new MessageFailure<Device>(lostDevice, "ProvisioningUnjoinDeviceFromNetwork", unjoinResult.Status.ToString());
                errorResults.Add(unjoinHandler);
            }


        }

        HashSet<GenericHandler> networkResults = new HashSet<GenericHandler>();
        foreach (var netStatus in networkStatuses.Values)
        {
            GenericHandler netHandler = netStatus.RequestStatus();
            networkResults.Add(netHandler);
        }

        // Every status request is awaited before the delay, so the affected networks have answered
        // before any error is raised.
        await Task.WhenAll(networkResults.Select(GetHandlerTask));

        // Wait a little
        await Task.Delay(ConnectTimeoutMs);




        // Errors are thrown only after all devices and networks are handled; for example, two
        // failed unjoins out of five devices give one exception holding two errors.
        if (errorResults.Any() == true)
        {
            throw new ProvisioningException(errorResults);
        }
    }

    private async Task RefreshNetworkStatuses()
    {
        HashSet<GenericHandler> networkResults = new HashSet<GenericHandler>();
        IEnumerable<Network> networks = gateway.AllNetworks;
        foreach (var network in networks)
        {
            DeviceController netStatus = gateway[network];
            GenericHandler netHandler = netStatus.RequestStatus();
            networkResults.Add(netHandler);
        }

        // Status requests go out to every network first and are then awaited together, followed by
        // the same connect delay.
        await Task.WhenAll(networkResults.Select(GetHandlerResultTask));

        await Task.Delay(ConnectTimeoutMs);
    }

    private async Task MoveDeviceToNetwork(Device device, Network network, bool reloadLocation)
    {
        DeviceController deviceState = GetDeviceState(device);
        NetworkParameters route = network.ToNetworkParams();

        // Nothing changes when the device already validates against the target network; only a
        // failed check leads to the move.
        bool failed = !await ValidateProtocolAsync(deviceState, network);
        if (failed)
        {
            // When asked to reload, the parameters are set and the location verified before the
            // commit below.
            if (reloadLocation)
            {
                await deviceState.SetNetworkParameters(route).VerifyLocationAsync(network.Location);
            }

            await deviceState.CommitNetworkParameters(route).VerifyLocationAsync(network.Location);

            // LightingScope gateways sync the location's active network; other gateways sync the
            // network the device already reports.
            StartNetworkSync(gateway is LightingScope ? network.Location.ActiveNetwork : device.Network);

            // Fixed 20-second wait after starting the sync before the move is treated as done.
            await Task.Delay(20000);
        }
    }

    private async Task RepairKnownNetworks()
    {
        ResetProvisioning();

        if (gateway is CloudHub)
        {
            // All networks are checked at once; a single false result fails the whole repair.
            bool[] results = await Task.WhenAll(gateway.AllNetworks.Select(CheckNetworkAsync));

            if(results.Any(Negate))
                throw new ProvisioningException(new MessageFailure("Lost device unjoin failed!", ""));

            return;
        }

        if (!await IsNetworkOnlineAsync(null))
            throw new ProvisioningException(new MessageFailure("Lost device unjoin failed!", ""));
    }

    private async Task<bool> CheckNetworkHandlersSucceeded(Network network)
    {
        DeviceController networkState = gateway.FindForNetwork(network, ReadMode.Cached);

        // Status and configuration are requested one after the other from the cached controller,
        // and both must succeed for true.
        GenericHandler statusHandler = await networkState.RequestStatus();
        GenericHandler configurationHandler = await networkState.RequestConfiguration();

        return statusHandler.WasSuccessful() && configurationHandler.WasSuccessful();
    }
}
