/*
 * Provisions devices onto networks and groups through a gateway that maps networks and devices to
 * controllers. Satellite assignment asks the network's controller for an address, stores the
 * returned short address, then requests the network assignment. Group assignment first prepares
 * the device on the gateway, then dispatches by device type to a group helper. Cloud
 * deprovisioning refuses networks still holding other device kinds, then either broadcasts and
 * unjoins through a cloud hub or falls back to the legacy unjoin path.
 */
using Controller = Oblania.Controller.Controller;
using LampKind = Oblania.Data.Entities.LampType;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    public async Task AssignSatelliteToNetworkAsync(Satellite satellite, Network network)
    {
        var address = DeviceExtensions.ToDeviceParams(satellite);
        // If the satellite yields no device parameters, the method returns silently without
        // contacting any controller.
        if (ReferenceEquals(address, null))
        {
            return;
        }

        var controller = gateway[network];
        var operation = controller.RequestAddress(address);
        // A failed address request ends the method quietly, with no exception and no network
        // assignment.
        if (!await operation.SucceededAsync())
        {
            return;
        }

        // The short address must be written before the channel request is built, because that
        // request is built from this same address object.
        address.ShortAddress = (ushort)operation.Response.Payload.ShortAddress;
        var batch = new List<DeviceAddress>();
        var request = new ChannelAddress(address, address.Channel, address.Endpoint);
        var response = await controller.AssignNetworkAsync(request, batch);
        // The call's result is itself awaited, so the method waits for the assignment to complete
        // and not only for it to be issued.
        await response;
    }

    public async Task AddDeviceToGroupsAsync(Device device, IEnumerable<Group> groups)
    {
        await gateway.PrepareDeviceAsync(device, true, false);

        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                var lamp = device as Lamp;
                // Linear lamps leave their groups untouched.
                if (lamp.LampType == LampKind.Linear)
                {
                    break;
                }
                await RemoveLampGroupsAsync(lamp, groups);
                break;

            case Controller.DeviceTypes.DistributedController:
                var distributedController = device as DistributedController;
                // Only the first group is used; an empty sequence passes null to the helper.
                await AttachControllerToGroupAsync(distributedController, groups.FirstOrDefault());
                break;

            case Controller.DeviceTypes.Keypad:
                var keypad = device as Keypad;
                await BindKeypadToGroupAsync(keypad, groups.FirstOrDefault());
                break;

            case Controller.DeviceTypes.Satellite:
                var satellite = device as Satellite;
                await ReplaceSatelliteGroupsAsync(satellite, groups);
                break;

            case Controller.DeviceTypes.SatelliteCloud:
                var cloud = device as SatelliteCloud;
                // For clouds the groups argument is ignored and the cloud is reset instead.
                await ResetCloudAsync(cloud);
                break;

            default:
                // Any other device type throws, but only after the device has already been
                // prepared.
                throw new NotSupportedException();
        }
    }

    public async Task DeprovisionSatelliteCloudAsync(SatelliteCloud cloud)
    {
        await gateway.PrepareDeviceAsync(cloud, true, false);

        // A cloud with no network skips this check; otherwise any provisioned device on its
        // network that is neither a cloud nor a hub blocks deprovisioning.
        if (cloud.Network != null
            && cloud.Location.ProvisionedDevices.Any(d => d.NetworkId == cloud.NetworkId
                                                          && d.DeviceType != Controller.DeviceTypes.SatelliteCloud
                                                          && d.DeviceType != Controller.DeviceTypes.Hub))
        {
            throw new InvalidOperationException("DeprovisionSatelliteCloudAsync should not be called on networks still containing devices other than N4s or N1s!");
        }

        var controller = gateway.GetController(cloud, ReadMode.Live);

        if (gateway is CloudHub)
        {
            var response = await gateway.GetController(cloud, ReadMode.Cached)
                .BroadcastCommandAsync(12, 0, null, null, null, null, 200, null, 0, true);
            await ResponseVerificationExtensions.VerifyDeviceAsync(response, cloud);

            GenericHandler result = await controller.SendDeviceCommand(DeviceExtensions.ToDeviceParams(cloud), true, 0, null, null, null, null, true);
            // A failed serial send throws before the cloud is removed from the hub or
            // deprovisioned, leaving both in place.
            if (!result.MessageSentOverSerial)
            {
                throw new ProvisioningException(new DongleCommunicationError<Device>(cloud, "SerialMessageSendFail when doing provisioningUnjoin"));
            }

            (gateway as CloudHub).RemoveCloud(cloud);
            cloud.Deprovision();
        }
        else
        {
            // Gateways that are not cloud hubs unjoin the cloud through the legacy path as a
            // one-item list.
            await UnjoinDevicesLegacy(new List<Device> { cloud });
        }
    }
}
