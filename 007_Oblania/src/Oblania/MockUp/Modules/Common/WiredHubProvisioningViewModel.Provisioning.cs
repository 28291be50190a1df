/*
 * Loads the hubs that the network service reports as unprovisioned into a tree, then provisions a
 * chosen hub against the current location. ProvisionHubAsync has to run first: it stores the
 * location, secure flag and network provider that both other methods read, resets the result list
 * and UI flags, then starts the load. Each loaded item takes its channel from
 * NextProvisioningCode. Provisioning failures are logged as events and shown as the item's remarks
 * instead of being passed to the caller.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Oblania.Data.Services;
using Oblania.Data.Entities;
using System.Collections.Generic;
using System.Linq.Expressions;
using NetworkProvisionViewModel = global::AppContext;

namespace Oblania.MockUp.Modules.Common
{
	public partial class WiredHubProvisioningViewModel : ViewModelBase, IViewModel
	{
		private async Task<bool> ProvisionSelectedNetwork(SatelliteCloudTreeItem cloudItem)
		{
			bool provisioned = false;
			SatelliteCloud cloud = cloudItem.Cloud;

			// Location is set only by ProvisionHubAsync, so calling this before it throws.
			if (location == null)
				throw new NullReferenceException();

			// Secure installations use the channel assigned to the item during loading; other
			// installations always use 25.
			Network network = IsSecureInstallation ?
				new Network(location, true, cloudItem.SelectedChannel) :
				new Network(location, false, 25);

			try
			{
				EnableProvisionButton = false;

				// The location is saved and the event logged only after the service call returns,
				// so a failed call skips both.
				await networkProv.NetworkService.ProvisionSatelliteCloudAsync(cloud, network, !provisioningSettings.ShouldLinkToCloud(false));
				await persistenceService.SaveLocationAsync(location, true);
				persistenceService.CreateEvent(Event.EventTypes.DeviceProvisioning, "Hub Provisioned", location, cloud);

				RaisePropertyChanged(() => ProvisionedHubCount);
				cloudItem.UpdateRemarks();

				messenger.Send(
					new MessageDefinitions.DeviceAddedMessage
					{
						Tag = this,
						Device = cloudItem.Device
					}
				);

				if (ProvisioningChanged != null)
					ProvisioningChanged();

				provisioned = true;
			}
			catch (ProvisioningException ex)
			{
				// We're only doing 1 per at this time
				if (ex.Errors.Count() > 1)
					throw new Exception("Only 1 error should come out of ProvisionSatelliteCloudAsync");

				// If Errors is empty, nothing is logged, the remarks stay as they were and the
				// method returns false.
				ProvisioningError errorItem = ex.Errors.FirstOrDefault();

				if (errorItem != null)
				{
					persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, errorItem.EventMessage,
						location, null);
					cloudItem.Remarks = errorItem.UserShortMessage;
				}
			}
			catch (Exception ex)
			{
				persistenceService.CreateExceptionEvent(ex, location, "", null);
				cloudItem.Remarks = "Unexpected Error";
			}

			// Raised on every path that doesn't throw, so the view re-reads EnableProvisionButton
			// after success or failure.
			RaisePropertyChanged(() => EnableProvisionButton);

			return provisioned;
		}

		private async Task GetUnprovisionedSatelliteCloudsAsync(int attempt)
		{
			// The attempt number is only checked here, and ProvisionHubAsync passes 0, so it
			// throws only when networkProv is null.
			if (networkProv == null ||
				attempt >= 10)
			{
				throw new NullReferenceException();
			}

			CanRefreshHubList = false;

			ShowTextMessage = "Loading available hubs";
			Mouse.OverrideCursor = Cursors.Wait;
			// Existing children are cleared first, so a reload replaces the list instead of adding
			// to it.
			hubTreeViewModel.RootNode.ClearChildren();

			bool result = true;
			string errorMessage = "";

			try
			{
				IEnumerable<SatelliteCloud> hubCollection =
					await networkProv.NetworkService.GetUnprovisionedSatelliteCloudsAsync();

				// Hubs are added in order of serial number.
				foreach (SatelliteCloud hubItem in hubCollection.OrderBy(GetSerialNumber))
				{
					SatelliteCloudTreeItem treeItem =
						await hubTreeLoader.CreateSatelliteCloudTreeItemAsync(hubItem,
						networkProv, hubTreeViewModel.RootNode, true, IsSecureInstallation, true, true);

					treeItem.SelectedChannel = NextProvisioningCode();

					treeItem.UpdateRemarks(location);
					hubTreeViewModel.AddNode(treeItem);
				}

			}
			catch (ProvisioningException ex)
			{
				result = false;
				if (ex.Errors.Count() > 1)
					throw new Exception("Only 1 error should come out of GetUnprovisionedSatelliteCloudsAsync");

				//* Get Error from ErrorPackage
				ProvisioningError errorItem = ex.Errors.FirstOrDefault();
				if (errorItem != null)
				{
					errorMessage = errorItem.UserShortMessage;
					persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, errorItem.EventMessage,
						location, null);
				}
			}
			catch (Exception ex)
			{
				result = false;
				persistenceService.CreateExceptionEvent(ex, location, "", null);
				errorMessage = "Unexpected Error";
			}

			ShowTextMessage = null;
			
			// An error message set below replaces the "no hubs" text. A ProvisioningException with
			// no errors leaves the message as an empty string.
			if (hubTreeViewModel.RootNode.Children.Count == 0)
			{
				ShowTextMessage = "No hubs found! Verify the hubs are powered on, and the hubs and PC are on the same network.";
			}
			if (!result)
			{
				ShowTextMessage = errorMessage;
				Mouse.OverrideCursor = null;
			}

			Mouse.OverrideCursor = null;
			CanRefreshHubList = true;
		}

		private static string GetSerialNumber(SatelliteCloud hub)
		{
			return hub.SerialNumber;
		}

		internal async Task ProvisionHubAsync(NetworkProvisionViewModel viewModel, Location location)
		{
			UpdateButtonStates();
			RaisePropertyChanged(() => ProvisionedHubCount);

			provisionResults = new List<int>();
			this.location = location;
			IsSecureInstallation = this.location.IsSecureInstallation;
			networkProv = viewModel;

			// Its return value is discarded here. Each loaded item makes its own call later.
			NextProvisioningCode();

			ShowHubProvisioningError = false;
			EnableProvisionButton = false;
			CanRefreshHubList = false;

			// Starts at attempt 0.
			await GetUnprovisionedSatelliteCloudsAsync(0);
		}
	}
}
