/*
 * Handles lost devices and cloud rescans of satellites. Discovery and unjoin both go through the
 * controller from GetDeviceState and turn an unsuccessful result into a ProvisioningException that
 * carries the device and the controller status. The satellite scan first runs linear discovery and
 * re-prepares the satellite, when it passes the version check. It then publishes the satellite's
 * provisioned lamps to the cloud, checks that it is online and detaches it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Oblania.Data;
using Oblania.Data.Entities;

using Oblania.Controller;
using Oblania.Controller.Response;

using Oblania.UI.Reporting;

using Oblania.Types;
using Oblania.Utils;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{

	public async Task<IEnumerable<Device>> discoverLostDevicesAsync(Device device)
	{
		var oblaniaController = this.GetDeviceState(device);
		var result = await oblaniaController.DiscoverLostDevices((byte)RetryLimit, 0, null, null, null, null, 200, null, 0);
		if(result.WasNotSuccessful())
			throw new ProvisioningException(new MessageFailure<Device>(device, "Discover lost devices failed!", result.Status.oblaniaStatus.ToString()));
		return DeviceExtensions.ResolveDevices(result, this.location, true);
	}

	public async Task unjoinLostDeviceAsync(Device device, Device lostDevice)
	{
		var oblaniaController = this.GetDeviceState(device);
		var result = await oblaniaController.SendDeviceCommand(DeviceExtensions.ToDeviceParams(lostDevice), true, 0, null, null, null, null, true);
		if(result.WasNotSuccessful())
			throw new ProvisioningException(new MessageFailure<Device>(lostDevice, "Lost device unjoin failed!", result.Status.oblaniaStatus.ToString()));
		// The device is deprovisioned only after the controller reports success, so a failed
		// unjoin throws above and leaves its state unchanged.
		lostDevice.Deprovision();
		return;
	}

	public async Task scanSatelliteCloudAsync(Satellite requestedSatellite)
	{
		// A satellite that fails this check skips discovery and re-preparation and goes straight
		// to the cloud steps below.
		if(DeviceRequirementExtensions.SatelliteEmberAndControllerAtLeast1_9B(requestedSatellite))
		{
			requestedSatellite.ClearCache();

			var requestedKeypadController = this.gateway[requestedSatellite];

			var status = await RetryRunner.RunAsync(requestedKeypadController, () =>
				this.gateway[requestedSatellite].RunLinearDiscovery(DeviceExtensions.SatelliteControlTarget(requestedSatellite, false, 65535, 65535)), 3, 0);

			await status.VerifyDeviceAsync(requestedSatellite);

			// There are up to four attempts, each preceded by a 30-second wait except under unit
			// tests. A success breaks out of the loop, and only the fourth failure (i == 3) is
			// rethrown.
			for(int i = 0; i < 4; i++)
			{
				requestedSatellite.ClearCache();
				
				if(!this.IsUnitTestRunning()){ await Task.Delay(30000); }
				try
				{
					await this.PrepareSatellite(requestedSatellite, true);
					break;
				}
				catch(ProvisioningException e)
				{
					//occasional transient fails. Retry a few times.
					if(i == 3) { throw e;}
				}
			}
		}

		requestedSatellite.ClearCache();

		// ProvisionedLamps is read twice here, building both the device set and the lamp messages.
		await this.cloudClient.Emitters.CollectLocationDevices(requestedSatellite.Location, new HashSet<Device>(requestedSatellite.ProvisionedLamps), PublishingExtensions.CreateLampMessages(requestedSatellite.ProvisionedLamps, true), null, false, false, false, false, null);
		await this.cloudClient.Devices.IsSatelliteOnline(requestedSatellite);
		await this.DetachSatellite(requestedSatellite);
	}

}
