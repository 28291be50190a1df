/*
 * Manages the devices and groups that belong to one PAN: it creates virtual touchpads and lamps,
 * finds devices that are not yet provisioned, provisions or unprovisions them, and deletes groups.
 * Server changes go through a sync service. The provisioning paths then call RefreshAsync, so
 * device state is read from the ObjectRepository instance keyed by PANId only after that reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using com.oblania.API.Implementation.Entities;
using com.oblania.API.Implementation.source;

namespace com.oblania.API.Implementation
{
	internal partial class PAN : BaseObject<PANEntity>, IPAN
	{
		public async Task<IVirtualTouchpad> CreateVirtualTouchpadAsync(string name, CancellationToken token)
		{
			// With no serial given, an empty serial is passed and Utility.GetNextLogical picks the
			// logical number for this PAN.
			return await CreateVirtualTouchpadCommonAsync(name, Utility.GetNextLogical(PANId), token, string.Empty);
		}

		public async Task<IVirtualTouchpad> CreateVirtualTouchpadAsync(string name, string serial, int logical, CancellationToken token)
		{
			return await CreateVirtualTouchpadCommonAsync(name, logical, token, serial);
		}

		private async Task<IVirtualTouchpad> CreateVirtualTouchpadCommonAsync(string name, int logical, CancellationToken token, string serial)
		{
			token.ThrowIfCancellationRequested();
			VirtualTouchpad virtualTouchpad = await VirtualTouchpad.CreateAsync(name, serial, logical, PANId, _syncService, token);
			return virtualTouchpad;
		}

		public async Task DeleteVirtualTouchpadAsync(IVirtualTouchpad touchpad, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await (touchpad as VirtualTouchpad).DeleteAsync(token);
		}

		public async Task<ILamp> CreateLampAsync(string name, string serial, int logical, int channel, int numSubchannels, CancellationToken token)
		{
			DeviceEntity deviceEntity = new DeviceEntity();
			deviceEntity.IsProvisioned = true;
			deviceEntity.Name = name;
			deviceEntity.SerialNumber = serial;
			deviceEntity.PANId = PANId;
			deviceEntity.IsUserCreated = false;
			deviceEntity.Logical = logical;
			deviceEntity.Channel = channel;
			deviceEntity.NumSubchannels = numSubchannels;
			deviceEntity.Type = typeof(Lamp).Name;
			// The lamp is marked provisioned and not user-created. It gets its own N4SyncService
			// wrapping this PAN's sync service, and SyncAsync sends it to the server before it is
			// returned.
			Lamp lamp = new Lamp(deviceEntity, new N4SyncService((SyncServiceBase)_syncService));
			await lamp.SyncAsync(token);
			return lamp;
		}

		public async Task<IEnumerable<IDevice>> GetUnprovisionedDevicesAsync(bool forceSearch, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			// A search runs only on the first call or when forced. The fixed 16 second wait gives
			// devices time to answer before the refresh. Cancelling the token during the wait
			// throws instead of returning a list.
			if (forceSearch || !HasSearchedForDevices)
			{
				await SearchForDevicesAsync(true, token);
				await Task.Delay(16000, token);
			}
			await RefreshAsync(token);
			// Returns every repository device for this PAN whose IsProvisioned is false after the
			// refresh.
			return ObjectRepository.GetInstance(PANId).GetItems<Device>(device => !device.IsProvisioned);
		}

		public async Task ProvisionDevicesAsync(IEnumerable<IDevice> devices, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await XVisionDevicesAsync(true, devices, token);
		}

		public async Task UnprovisionDevicesAsync(IEnumerable<IDevice> devices, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			// Only Device items that are already provisioned are passed on. OfType drops other
			// IDevice types here, whereas provisioning throws InvalidOperationException for them.
			await XVisionDevicesAsync(false, devices.OfType<Device>().Where(device => device.IsProvisioned), token);
		}

		private async Task XVisionDevicesAsync(bool isProvisioning, IEnumerable<IDevice> devices, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			// Provisioning uses a new N4SyncService built from the shared service's settings,
			// while unprovisioning calls the shared _syncService directly.
			N4SyncService syncService = new N4SyncService(_syncService.ServerUrl, PANId, _syncService.UserCredentials, _syncService.HubCapabilities);
			List<Tuple<IDevice, ProvisionFailedException.ProvisioningErrorCode>> badDeviceCodes = new List<Tuple<IDevice, ProvisionFailedException.ProvisioningErrorCode>>();
			foreach (IDevice item in devices)
			{
				Device device = item as Device;
				if (device == null)
				{
					throw new InvalidOperationException();
				}
				// A device with no endpoints is skipped and is not reported as a failure.
				if (!device.Endpoints.OfType<IEndpoint>().Any())
				{
					continue;
				}
				SyncResult result = null;
				if (isProvisioning)
				{
					result = await syncService.ProvisionDeviceAsync(device, token);
				}
				else
				{
					result = await _syncService.UnprovisionDeviceAsync(this, device, token);
				}
				if (result.IsSuccess)
				{
					continue;
				}
				// Failures are collected rather than thrown, so the loop still processes the
				// remaining devices.
				badDeviceCodes.Add(new Tuple<IDevice, ProvisionFailedException.ProvisioningErrorCode>(device, ErrorCodeConverters.N4StatusToProvisioningErrorCode(result.Status)));
			}
			// The refresh runs before any exception is thrown, so successful changes are reflected
			// even when one ProvisionFailedException lists the failed devices with their converted
			// codes.
			await RefreshAsync(token);
			if (badDeviceCodes.Count > 0)
			{
				throw new ProvisionFailedException(badDeviceCodes);
			}
		}

		public async Task DeleteGroupAsync(IGroup groupToDelete, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			SyncResult res = await _syncService.DeleteGroupAsync(groupToDelete, token);
			if (!res.IsSuccess)
			{
				throw new GroupDeleteException(ErrorCodeConverters.N4StatusToGroupErrorCode(res.Status));
			}
			// The group is removed locally only after the server reports success.
			ObjectRepository.GetInstance(RepositoryId).RemoveItem<Group>(groupToDelete as Group);
		}
	}
}
