/*
 * Matches a location's stored devices against what a controller discovers on each network, and
 * sends a power-cycle reset to stored devices that were not found. It connects and runs discovery
 * once. Then, for each network of the location, it fetches the discovery results for that
 * network's address and drops every stored device whose long address matches a discovered one. It
 * then reconnects and resets the devices left over. Each controller call is waited on with
 * WaitForComplete before the next is sent.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using com.oblania.API.Interfaces;
using Oblania.Controller;
using Oblania.Controller.Response;
using Oblania.Controller.Controller;
using LampKind = Oblania.Data.Entities.LampType;

public class NetworkDeviceSynchronizer : IDialogService
{
    public NetworkDeviceSynchronizer()
    {

    }
    public void SyncNetworkDevices(IKController kController, Location dbloc)
    {
        GenericHandler optionsHandler = kController.sendConnect((byte)12, 0, null, null, null, null, 200, null, 0, false);
        // Each send returns a handler, and waiting on it keeps connect, discovery and the result
        // fetch in strict order.
        optionsHandler.WaitForComplete();


        GenericHandler discoHandler = kController.sendDiscovery((byte)12, 0, null, null, null, null, 200, null, 0);
        discoHandler.WaitForComplete();

        IEnumerable<Network> networks = dbloc.Networks;
        foreach (Network n in networks)
        {
            MetaDeviceDescriptors discoResults1 = kController.sendDiscoveryGetResult(AddressFactory.FromNetwork(n), (byte)12, 0, null, null, null, null, 200);

            discoResults1.WaitForComplete();
            List<DongleSession> mds = discoResults1.allDevices;
            // Only this network's own devices: those on other networks are reset in their own
            // network's pass, with that network's address.
            HashSet<Device> oldIds = new HashSet<Device>(n.Devices);
            // When no stored device matches, FirstOrDefault yields null, and removing null from
            // the set changes nothing.
            foreach (DongleSession m in mds)
            {
                // Find the existing device and remove it.
                oldIds.Remove(oldIds.FirstOrDefault(d => d.LongAddress == m.longAddress));
            }


            GenericHandler connectHandler = kController.sendConnect((byte)12, 0, null, null, null, null, 200, null, 0, false);
            connectHandler.WaitForComplete();

            foreach (Device d in oldIds)
            {

                // Lamps of lamp type USB_DEVICE, and devices of type UsbDevice, are never reset.
                if (d.DeviceType != DeviceTypes.Lamp || ((Oblania.Data.Entities.Lamp)d).LampType != LampKind.USB_DEVICE)
                {
                    if (d.DeviceType != DeviceTypes.UsbDevice)
                    {
                        GenericHandler resetPowerCycleHandler = kController.sendResetPowerCycle(AddressFactory.FromDevice(d), AddressFactory.FromNetwork(n), 0, 0, 0, null, null, null, null, false, true);
                        resetPowerCycleHandler.WaitForComplete();
                    }
                }
            }
        }
    }
}

/// <summary>
/// The device-side service the screens are handed (registered by the Bootstrapper as
/// NetworkDeviceSynchronizer).
/// </summary>
public interface IDialogService
{
}
