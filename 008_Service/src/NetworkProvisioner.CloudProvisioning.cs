/*
 * Finds satellite clouds that are not yet provisioned and provisions one of them onto a network,
 * using the gateway cast to CloudHub as the shared registry of satellite-cloud clients.
 * GetUnprovisionedSatelliteCloudsAsync must run first, because it attaches the ProvisioningInfo
 * that ProvisionSatelliteCloudAsync needs. Provisioning first addresses the device through two
 * controllers. It then sets or clears the network key and configures interface routing. Finally it
 * hands the device to the cloud-side provisioning and registers it again, calling
 * ResetSatelliteCloud and rethrowing if a step fails.
 */
using MessageInterface = CommandFactory;
using StatusCodes = EnumCodec;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

partial class NetworkProvisioner : ISatelliteProvisioning
{
    /// <summary>
    /// Returns what DeviceExtensions.ToDeviceParams gives for the device, with no further logic.
    /// </summary>
    private static DeviceAddress GetDeviceAddress(Device device)
    {
        return DeviceExtensions.ToDeviceParams(device);
    }

    /// <summary>
    /// Matches only button number 3, so a BtnNum of 2 gives false.
    /// </summary>
    private static bool IsButtonThree(KeypadButton button)
    {
        return button.BtnNum == 3;
    }

    /// <summary>
    /// Throws InvalidOperationException when pingOptions is null, before any discovery. An empty
    /// discovery result still runs the soft refresh and returns an empty list.
    /// </summary>
    public async Task<IEnumerable<SatelliteCloud>> GetUnprovisionedSatelliteCloudsAsync()
    {
        var otaNewSatelliteClouds = new List<SatelliteCloud>();
        if (pingOptions != null)
        {
            var dsDevDiscovery = gateway as CloudHub;
            foreach (var scInfo in await pingOptions.discoverNewNClouds())
            {
                // If it already exists, remove it first.
                var existingSc = dsDevDiscovery.findSatelliteCloudByMAC(scInfo.MACAddress);
                if (existingSc != null)
                    dsDevDiscovery.removeSatelliteCloudClient(existingSc);

                // Both addresses are zero because the device has none yet, and provisioning
                // assigns them later.
                var scInternalData = new DeviceAddress(0, 0)
                {
                    provisionedDeviceType = Oblania.Controller.Controller.DeviceTypes.SatelliteCloud,
                };
                var newSatelliteCloud = DeviceExtensions.CreateDevice(scInternalData, location, null, default(StatusCodes.DeviceFamilyType)) as SatelliteCloud;
                // The MAC serves as serial number and display name until provisioning gives the
                // device its real identity.
                newSatelliteCloud.SerialNumber = scInfo.MACAddress;
                newSatelliteCloud.Name = newSatelliteCloud.SerialNumber;
                dsDevDiscovery.addNewSatelliteCloudClient(newSatelliteCloud);
                // ProvisionSatelliteCloudAsync requires this ProvisioningInfo and rejects any
                // cloud that lacks it.
                newSatelliteCloud.ProvisioningInfo = scInfo;
                newSatelliteCloud.DeviceFamilyType = scInfo.deviceFamilyType;
                newSatelliteCloud.EmberVersion = scInfo.emberVersion;
                newSatelliteCloud.ImxVersion = scInfo.imxVersion;
                otaNewSatelliteClouds.Add(newSatelliteCloud);
            }
            // Runs once after the loop, so the hub data reflects every removal and addition from
            // this pass.
            await dsDevDiscovery.softRefreshDeviceAndSatelliteCloudData(false, true);
        }
        else
        {
            throw new InvalidOperationException("No SatelliteCloudDeviceService is set up! Use a OblaniaService with a MultiPANOblaniaControllerCollection!");
        }

        return otaNewSatelliteClouds;
    }

    public async Task ProvisionSatelliteCloudAsync(SatelliteCloud targetSatelliteCloud, Network targetNetwork, bool useDebugKeepApiAuthDisabled)
    {
        if (!DeviceCompatibility.IsCompatible(targetSatelliteCloud, location))
        {
            throw new ProvisioningException(new IncompatibleDevice<Device>(targetSatelliteCloud, "Provision hub failed.", -1));
        }

        await gateway.RefreshDeviceAsync(targetSatelliteCloud, isRemoteAccessEnabled: false);

        // Holds a failure from the cloud-side steps so that the reset runs before the exception is
        // thrown again.
        Exception lastException = null;
        var provisioningNetwork = targetSatelliteCloud.ProvisioningInfo;
        if (provisioningNetwork == null)
        {
            throw new InvalidOperationException("Use a satellite cloud discovered with GetUnprovisionedSatelliteCloudsAsync()!");
        }

        if (pingOptions == null)
        {
            throw new InvalidOperationException("No SatelliteCloudDeviceService is set up! Use a OblaniaService with a MultiPANOblaniaControllerCollection!");
        }

        var cscd = gateway as CloudHub;

        // The cached controller handles the serial and MAC reads and the key operations. The live
        // controller handles the logical address and routing.
        var controllerChannel = cscd.getController(targetSatelliteCloud, ReadMode.Cached);
        var scController = cscd.getController(targetSatelliteCloud, ReadMode.Live);
        var address = new DeviceAddress(0, 0);

        // Both reads go to address (0,0), because the device has no address yet.
        FrameResponse serialResult = (FrameResponse)await controllerChannel.getSerialAsync(address);
        AttachLinearResponse serialResultCheck = (AttachLinearResponse)await controllerChannel.getMacAsync(address);

        // If either read fails, the device is reset and the call throws, reporting the status of
        // the serial response.
        if(!serialResult.WasSuccessful() || !serialResultCheck.WasSuccessful())
        {
            //The network change and provision did not go as planned
            this.ResetSatelliteCloud(targetSatelliteCloud, targetNetwork);
            throw new ProvisioningException(new MessageFailure<Device>(targetSatelliteCloud, "SC provisioning - getSerial or getMAC failed!", serialResult.Status.oblaniaStatus.ToString()));
        }


        // Zero means no logical address is assigned yet. A nonzero value is kept, so provisioning
        // the device again reuses it.
        if (targetSatelliteCloud.LogicalAddress == 0)
        {
            // generate a new logical
            targetSatelliteCloud.LogicalAddress = location.GetNextLogical();
        }

        // The cached controller maps the logical address to the unique address from the serial
        // read. The live controller gets the logical address with unique 0 on the RF4CE interface.
        controllerChannel.setDeviceLongAddress(new DeviceAddress(targetSatelliteCloud.LogicalAddress, serialResult.UniqueAddress));
        scController.setDeviceLongAddress(new DeviceAddress(targetSatelliteCloud.LogicalAddress, 0), targetSatelliteCloud.LogicalAddress, StatusCodes.InterfaceType.RF4CE);

        // capture the mac address for future ops
        targetSatelliteCloud.LongAddress = serialResult.UniqueAddress;
        // Both controllers direct master-key requests to the same long address.
        controllerChannel.masterKeyRequestDevice = targetSatelliteCloud.LongAddress;
        scController.masterKeyRequestDevice = targetSatelliteCloud.LongAddress;

        await ResponseVerificationExtensions.VerifyDeviceAsync(scController.setLogicalAddressAsync(new DeviceAddress(targetSatelliteCloud.LogicalAddress, 0), targetSatelliteCloud.LogicalAddress), targetSatelliteCloud);

        // Secure installations receive the network key, and otherwise any key on the device is
        // cleared. This choice follows targetNetwork.Location, not the provisioner's own location.
        if (targetNetwork.Location.IsSecureInstallation)
        {
            await ResponseVerificationExtensions.VerifyDeviceAsync(controllerChannel.setDeviceKetranetKeyAsync(new DeviceAddress { uniqueAddress = 0 }, DeviceExtensions.ToNetworkParams(targetNetwork), targetSatelliteCloud.LogicalAddress, (ushort)0, (ushort)0, null, null, null, null, false, false), targetSatelliteCloud);
        }
        else
        {
            await ResponseVerificationExtensions.VerifyDeviceAsync(controllerChannel.clearDeviceKetranetKeyAsync(new DeviceAddress { uniqueAddress = 0 }, false, (ushort)0, null, null, null, null, false), targetSatelliteCloud);
        }

        await cloudClient.KeypadService.GetNumKeypadsAsync(targetSatelliteCloud);
        var ScCXs = cscd.getSatelliteCloudCX(targetSatelliteCloud);
        // Routing is configured only when the CX data lists at least one gateway. The mix source
        // is the device itself on channel 0,0 over RF4CE unicast.
        if (ScCXs.Gateways.Any())
        {
            await ScCXs.Gateways.First().QueryCloudCXCountAsync();
            await ScCXs.RefreshAsync();
            var scInternalData = DeviceExtensions.ToDeviceParams(targetSatelliteCloud);
            var mixSource = new ChannelAddress(scInternalData, 0, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.OBLANIA_INTERFACE_ZBEE_PRO_RF4CE_UNICAST);
            await ResponseVerificationExtensions.VerifyDeviceAsync(scController.SetInterfaceMixingAsync(mixSource, null), targetSatelliteCloud);
            await ResponseVerificationExtensions.VerifyDeviceAsync(scController.SetDefaultDestinationAsync(mixSource), targetSatelliteCloud);
            await ResponseVerificationExtensions.VerifyDeviceAsync(scController.SetDefaultSourceAsync(mixSource), targetSatelliteCloud);
            await ResponseVerificationExtensions.VerifyDeviceAsync(scController.SetInterfaceMixingAsync(mixSource, null), targetSatelliteCloud);
        }

        // The client leaves the hub before cloud provisioning and is added back only after
        // ProvisionAsync succeeds. If that call throws, it stays removed and the reset below runs.
        cscd.removeSatelliteCloudClient(targetSatelliteCloud);

        try
        {
            // A secure installation with the debug flag false gives true. If either condition
            // fails, the result is false.
            bool isApiAuthEnabled = targetNetwork.Location.IsSecureInstallation && !useDebugKeepApiAuthDisabled;
            // The final argument comes from the provisioner's own location, unlike the key and
            // ids, which come from targetNetwork.
            await ScCXs.ProvisionAsync(pingOptions.AccountId, targetNetwork.Location.Id, targetNetwork.Id, targetNetwork.Location.KetranetKey, isApiAuthEnabled, KetranetKeyFormatter.FormatKey(cloudClient.ApiKey), !location.IsSecureInstallation);
            targetSatelliteCloud.Network = targetNetwork;
            targetNetwork.ParentDevice = targetSatelliteCloud;
            targetSatelliteCloud.IsProvisioned = true;
            targetSatelliteCloud.APIAuthEnabled = isApiAuthEnabled;
            cscd.addNewSatelliteCloudClient(targetSatelliteCloud);
            await cscd.RefreshDeviceAsync(targetSatelliteCloud, isRemoteAccessEnabled: false);

            // Controllers at 1.14C or newer get their cloud state enabled. With an older
            // controller, remote access is turned off for the whole location.
            if (location.RemoteAccessEnabled)
            {
                if (targetSatelliteCloud.SatelliteCloudControllerAtLeast1_14C())
                {
                    await cloudClient.Clouds.SetCloudStates(new SatelliteCloud[] { targetSatelliteCloud }, true);
                }
                else
                {
                    location.RemoteAccessEnabled = false;
                }
            }
        }
        catch (Exception x)
        {
            lastException = x;
        }

        // An exception from any step in the try block, including the refresh or the remote-access
        // calls, resets the cloud and network and is then rethrown as the same object.
        if (lastException != null)
        {
            this.ResetSatelliteCloud(targetSatelliteCloud, targetNetwork);
            throw lastException;
        }
    }
}
