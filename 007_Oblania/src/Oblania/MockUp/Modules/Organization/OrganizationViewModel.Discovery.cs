/*
 * Adds devices to a location: AddDevices chooses the network to search, and
 * BeginDeviceDiscoveryAsync runs one discovery on it. The network is the location's active
 * network, the only provisioned satellite cloud's network, or one picked in a selector dialog.
 * Discovery opens that network and finds devices up to a limit taken from discoveryRange, then
 * fills the discovery list. Failures are recorded as events and shown in an error dialog that can
 * start a new run. targetNetwork and discoveryRange must be set before BeginDeviceDiscoveryAsync
 * runs, since it reads both.
 */
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Oblania.MockUp.Modules.Organization
{
	public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
	{
		/// <summary>
		/// One discovery run on the target network, its devices provisioned (AddDevices starts it, its
		/// TRY AGAIN starts it anew without awaiting it).
		/// </summary>
		private async Task BeginDeviceDiscoveryAsync()
		{
			// These flags are set before the first await, so they already hold while the wait
			// message is being created.
			this.IsProvisioning = true;
			this.ShowFinishProvisioningPopup = false;
			this.isDiscovering = true;
			this.hasPendingDiscovery = true;
			this.UpdateShowAddDevicesPopup();
			WaitMessageViewModel waitMessageViewModel = await this._dialogService.CreateWaitMessageAsync("Please Wait", "Searching the open network for available devices. This will take approximately 30 seconds.");
			this._messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage
			{
				ViewModel = waitMessageViewModel
			});
			// One discovery event is recorded per run, retries included, before any network call,
			// so runs that fail are recorded too.
			this._persistenceService.CreateEvent(Event.EventTypes.DeviceDiscovery, "", this._location, null);
			string errorText = "";
			bool failed = false;
			try
			{
				// Clearing the list and raising the change keeps the previous run's results from
				// showing while this run is pending.
				this.DiscoveryListVM = null;
				this.RaisePropertyChanged(() => this.DiscoveryListVM);
				await this._appContext.ProvisioningService.OpenNetworkAsync(this.targetNetwork);
				// The device limit comes from discoveryRange, which AddDevices set from the
				// selector or from how many provisioned clouds it counted.
				IEnumerable<Device> devicesToAdd = await this._appContext.ProvisioningService.DiscoverDevicesAsync(this.targetNetwork, true, this.GetMaximumDevicesFor(this.discoveryRange), false);
				this.discoveredDevices = devicesToAdd;
				await this.UpdateDiscoveryListAsync(this.discoveredDevices);
				this._messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
				this.ShowFinishProvisioningPopup = true;
			}
			catch (ProvisioningException ex)
			{
				failed = true;
				// With three errors the text is the first error's condition and string plus "
				// Additional errors detected."; with none it stays empty, though every error still
				// gets its own event below.
				if (Enumerable.Any<ProvisioningError>(ex.Errors))
				{
					ProvisioningError error = Enumerable.First<ProvisioningError>(ex.Errors);
					errorText = error.ErrorCondition + " " + error.ErrorString;
					if (Enumerable.Count<ProvisioningError>(ex.Errors) > 1)
					{
						errorText += " Additional errors detected.";
					}
				}
				foreach (ProvisioningError error2 in ex.Errors)
				{
					this._persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, error2.EventMessage, this._location, null);
				}
			}
			catch (Exception ex2)
			{
				failed = true;
				AppLog.Logger.Error(ex2.Message);
				this._persistenceService.CreateExceptionEvent(ex2, this._location, "", null);
				// Users see this fixed message, while the exception's own message goes only to the
				// log and the exception event.
				errorText = "Something unexpected happened. Please try again and if this problem continues contact Oblania Support.";
			}
			if (failed)
			{
				this._messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
				OperationErrorViewModel errorMessageDialog = await this._dialogService.CreateOperationErrorAsync("Provisioning Failure", "Failed to discover devices.", errorText, "CANCEL", "TRY AGAIN");
				ConfirmationResult result = await errorMessageDialog.AwaitOperationAsync();
				// Any result other than Acknowledged starts a new run without awaiting it, so this
				// call goes on to CheckZigbeeDeviceLimit while the retry runs, and IsProvisioning
				// stays true.
				if (result != ConfirmationResult.Acknowledged)
				{
					this.BeginDeviceDiscoveryAsync();
				}
				else
				{
					this.IsProvisioning = false;
					this._messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
				}
			}
			// This runs after every run, whether it succeeded or failed.
			this.CheckZigbeeDeviceLimit();
		}

		private async void AddDevices(bool isTargeted)
		{
			// A fresh set on each call drops the devices provisioned in earlier calls.
			this.provisionedDevices = new HashSet<Device>();
			if (!this._location.IsMultipanCapable)
			{
				this.targetNetwork = this._location.ActiveNetwork;
				this.AddDeviceTargetName = "";
				this.UpdateZigbeeDeviceCount();
				await this.BeginDeviceDiscoveryAsync();
			}
			else
			{
				IEnumerable<SatelliteCloud> source = this._location.SatelliteClouds;
				// Only clouds that pass IsSatelliteProvisioned count as hubs.
				IEnumerable<SatelliteCloud> mActiveClouds = source.Where(IsSatelliteProvisioned);
				int mActiveCloudCount = Enumerable.Count<SatelliteCloud>(mActiveClouds);
				if (mActiveCloudCount > 0)
				{
					// Untargeted, one cloud gives SingleNetwork and two or more give AllNetworks;
					// targeted keeps the previous range.
					this.discoveryRange = isTargeted ? this.discoveryRange : ((mActiveCloudCount != 1) ? DiscoveryRange.AllNetworks : DiscoveryRange.SingleNetwork);
					if (mActiveCloudCount == 1)
					{
						if (!isTargeted)
						{
							SatelliteCloud satelliteCloud = Enumerable.First<SatelliteCloud>(mActiveClouds);
							this.AddDeviceTargetName = satelliteCloud.Name;
							this.targetNetwork = satelliteCloud.Network;
							this.UpdateZigbeeDeviceCount();
							await this.BeginDeviceDiscoveryAsync();
						}
						else
						{
							// With one cloud and a targeted request, no discovery runs and devices
							// are only reloaded.
							await this.ReloadDevicesAsync();
						}
					}
					else
					{
						N4SelectorViewModel result = await this._dialogService.CreateN4SelectorAsync(this._location, isTargeted, this.discoveryRange);
						ConfirmationResult dialogResult = await result.ShowDialogAsync();
						// Acknowledged here reloads devices; any other result takes the cloud and
						// range chosen in the selector.
						if (dialogResult == ConfirmationResult.Acknowledged)
						{
							this._messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
							await this.ReloadDevicesAsync();
						}
						else
						{
							this.targetNetwork = result.SelectedSatelliteCloud.Network;
							Device parentDevice = this.targetNetwork.ParentDevice;
							if (parentDevice != null)
							{
								this.AddDeviceTargetName = parentDevice.Name;
							}
							this.discoveryRange = (DiscoveryRange)result.DeviceDiscoveryRange;
							this.UpdateZigbeeDeviceCount();
							await this.BeginDeviceDiscoveryAsync();
						}
					}
				}
				else
				{
					// Reached when no satellite cloud is provisioned, so there is nothing to
					// search.
					GeneralErrorViewModel noHubViewModel = await this._dialogService.CreateGeneralErrorAsync("Cannot Add Devices", "There are no hubs in this installation. You must add at least one hub on the Add Hubs tab before you can add other devices.", "");
					this._messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage
					{
						ViewModel = noHubViewModel
					});
					await noHubViewModel.ConfirmAsync();
					this._messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
				}
			}
		}
	}
}
