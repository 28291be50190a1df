/*
 * Drives publishing, hub connection and the timestamp sync check for one installation location in
 * this partial view model. Publishing sets IsPublishing, sends the publish view model through the
 * messenger to be shown, and hands the devices to it. Connecting goes through the hub connection,
 * logs errors as events, and may switch to a remote lighting service and try again. Every path
 * then reaches LocationPublish, which for secure, sync-enabled locations fetches a snapshot and
 * turns its status into flags. ContinueWithoutSync and RetrySyncCheck clear those flags
 * afterwards, and ChangeChannelAsync builds a pending network and publishes it through the first
 * PublishAsync.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.UI.Reporting;

#endregion

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : ViewModelBase, IInstallationDetailCommands, IViewModel
    {
        /// <summary>
        /// Publishes every provisioned device that passes IsManagedDevice. Unlike the other
        /// overload, it does not save the location first, so callers such as ChangeChannelAsync
        /// save before calling it.
        /// </summary>
        public async Task PublishAsync(DeviceSet deviceSet, bool promptIfNeeded, bool acquireChanges)
        {
            // The HashSet keeps a device only once even if ProvisionedDevices lists it twice.
            var devices = new HashSet<Device>(this.location.ProvisionedDevices.Where(IsManagedDevice));
            if (devices.Count() > 0)
            {
                this.IsPublishing = true;
                this.publishViewModel.BeginPublish("Publishing");
                this.messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = this.publishViewModel });
                await this.publishViewModel.PublishDevicesAsync(deviceSet, devices, promptIfNeeded, false, false, false, null, acquireChanges);
            }
            else
            {
                // With no managed devices the publish view model is never shown. HandlePublish
                // gets a Success binding with an empty list, as if a publish had finished with
                // nothing to send.
                this.HandlePublish(new DeviceBinding(PublishStatus.Success, new List<Device>()));
            }
        }

        /// <summary>
        /// The caller chooses the devices. An empty set returns before IsPublishing is set, so
        /// nothing is shown. Otherwise the location is saved before publishing, and the last
        /// argument is always true.
        /// </summary>
        public async Task PublishAsync(
            DeviceSet deviceSet,
            ISet<Device> devices,
            bool promptIfNeeded,
            bool confirmIfNeeded,
            bool printIfNeeded,
            bool displayInstaller)
        {
            if (devices.Count() <= 0)
            {
                return;
            }

            this.IsPublishing = true;
            this.publishViewModel.BeginPublish("Publishing");
            this.messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = this.publishViewModel });
            await this.persistenceService.SaveLocationAsync(this.location, true);
            await this.publishViewModel.PublishDevicesAsync(deviceSet, devices, promptIfNeeded, false, printIfNeeded, confirmIfNeeded, null, true);
        }

        /// <summary>
        /// Connects to the hubs. On failure it offers remote access when every hub is unreachable,
        /// otherwise an Ignore/Try Again dialog. Each path ends by connecting again or by going on to
        /// the timestamp check (LocationPublish).
        /// </summary>
        private async Task CheckCommunicationAsync(bool enableAccess)
        {
            // succeeded starts true and only the catch blocks clear it. ZigbeeDongleDisconnected
            // can set it back to true.
            var succeeded = true;
            var errorMessage = "";
            var authenticationFailed = false;
            this.IsConnecting = true;
            var unreachableDevices = new List<Device>();

            try
            {
                await this.hubConnection.ConnectAsync(this.location, this.selectedIndex, false);
            }
            catch (ProvisioningException ex)
            {
                succeeded = false;
                // Errors are sorted in a fixed order. Any invalid-user-dongle error wins and logs
                // nothing. Only when every error is a dongle communication error are unreachable
                // devices collected. In every other case each error is logged and its text is
                // added to the message.
                if (ex.Errors.Any(IsInvalidUserDongleError))
                {
                    authenticationFailed = true;
                }
                else if (ex.Errors.All(IsDongleCommunicationError))
                {
                    foreach (var error in ex.Errors)
                    {
                        this.persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, error.Description, this.location, null);
                    }

                    // OfType keeps only DongleCommunicationError<Device> instances. An error that
                    // passes IsDongleCommunicationError but is another type adds no device.
                    unreachableDevices.AddRange(ex.Errors.OfType<DongleCommunicationError<Device>>().Select(GetDongleDevice));
                    errorMessage = DeviceEntityHelper.StringifyMissingN4s(this.location, unreachableDevices, 3);
                }
                else
                {
                    foreach (var error in ex.Errors)
                    {
                        this.persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, error.Description, this.location, null);
                        errorMessage = errorMessage + error.Source + " " + error.Message;
                    }
                }

                // A disconnected Zigbee dongle turns a provisioning failure into success and
                // clears the message, so no dialog appears and the flow goes on to
                // LocationPublish.
                if (this.ZigbeeDongleDisconnected)
                {
                    succeeded = true;
                    errorMessage = "";
                }
            }
            catch (Exception ex)
            {
                // Other exceptions leave unreachableDevices and errorMessage empty, so the generic
                // dialog shows an empty detail line.
                succeeded = false;
                this.persistenceService.CreateExceptionEvent(ex, this.location, "", null);
            }

            // The satellite cloud refresh runs after every connect attempt, whether it failed or
            // not.
            if (this.location.IsMultipanCapable)
            {
                this.multipanService.RefreshSatelliteClouds();
            }

            if (succeeded)
            {
                await this.LocationPublish(enableAccess);
                return;
            }

            // "Every hub unreachable" is a count check. Two SatelliteClouds and two unreachable
            // devices qualify. A location with no SatelliteClouds also matches when the list is
            // empty, for example after a non-provisioning exception.
            if (unreachableDevices.Count == this.location.ProvisionedDevices.OfType<SatelliteCloud>().Count()
                && this.CurrentLocation.RemoteAccessEnabled
                && !this.hubConnection.IsRemoteConnection)
            {
                var remoteDialog = await this.navigationService.ShowOperationErrorAsync(
                    "Could Not Connect To Network",
                    "We were unable to connect to any of your hubs",
                    "Would you like to connect remotely to your installation?",
                    "YES",
                    "NO");
                // The wait cursor is cleared while the user answers the dialog, then restored for
                // the work that follows.
                Mouse.OverrideCursor = null;
                var remoteResult = await remoteDialog.AwaitOperationAsync();
                Mouse.OverrideCursor = Cursors.Wait;
                // IsConnecting is cleared and FlagMessage is sent before either answer is acted
                // on.
                this.IsConnecting = false;
                this.messenger.Send(new MessageDefinitions.FlagMessage());

                // YES stops polling and replaces the lighting service. The new remote service is
                // handed to both the hub connection and the sidebar, then the whole check runs
                // again. NO falls through to the error dialog below.
                if (remoteResult == ConfirmationResult.Acknowledged)
                {
                    this.StopPolling();
                    this.lightingService = await SyncStatusService.CreateRemoteAsync(this.remoteSettings, this.location);
                    this.hubConnection.SetLightingService(this.lightingService);
                    this.sidebarService.LightingService = this.lightingService;
                    // Each retry re-enters the whole method. This code sets no limit on how many
                    // times it can repeat.
                    await this.CheckCommunicationAsync(enableAccess);
                    return;
                }
            }

            OperationErrorViewModel errorDialog;
            // An authentication failure gets fixed advice text. All other failures show the
            // collected errorMessage as the detail.
            if (authenticationFailed)
            {
                errorDialog = await this.navigationService.ShowOperationErrorAsync(
                    "Hub Authentication Failed",
                    "All hubs must be connected to the Internet when API Authentication is Enabled.",
                    "If you cannot connect the hubs to the Internet, ignore this error, factory reset all hubs, replace them back into the installation, then disable API Authentication on all hubs.",
                    "IGNORE",
                    "TRY AGAIN");
            }
            else
            {
                errorDialog = await this.navigationService.ShowOperationErrorAsync(
                    "Could Not Connect To Network",
                    "Please try again or some parts of your installation will not be available.",
                    errorMessage,
                    "IGNORE",
                    "TRY AGAIN");
            }

            Mouse.OverrideCursor = null;
            var result = await errorDialog.AwaitOperationAsync();
            Mouse.OverrideCursor = Cursors.Wait;
            this.IsConnecting = false;
            this.messenger.Send(new MessageDefinitions.FlagMessage());

            // In these dialogs Confirmed is the second button, TRY AGAIN, which connects again;
            // IGNORE goes on to the timestamp check without the connection.
            if (result == ConfirmationResult.Confirmed)
            {
                await this.CheckCommunicationAsync(enableAccess);
            }
            else
            {
                await this.LocationPublish(enableAccess);
            }
        }

        /// <summary>
        /// The flag passed in is CheckCommunicationAsync's enableAccess. The snapshot check runs
        /// only for secure installations whose sync is not disabled. Otherwise connecting ends
        /// here.
        /// </summary>
        private async Task LocationPublish(bool checkTimestamp)
        {
            Mouse.OverrideCursor = null;

            if (checkTimestamp && this.location.IsSecureInstallation && this.location.SyncStatus != LocationSyncStatus.SyncDisabled)
            {
                var syncConfirmationStatus = await this.FetchInstallationAsync();
                await this.SaveInstallationAsync(syncConfirmationStatus);
            }
            else
            {
                this.IsConnecting = false;
            }
        }

        /// <summary>
        /// IsConnecting is set again for the fetch. SaveInstallationAsync clears it only on a
        /// successful Confirmed or on Accepted.
        /// </summary>
        private async Task<InstallationSnapshot> FetchInstallationAsync()
        {
            this.IsConnecting = true;
            var snapshot = await this.hubConnection.SyncManager.GetSyncSnapshotAsync(this.location);
            return snapshot;
        }

        /// <summary>
        /// Logs the snapshot as a TimeStamp event, then maps its status onto the view model's
        /// flags. A null Device is logged with an empty name.
        /// </summary>
        private async Task SaveInstallationAsync(InstallationSnapshot snapshot)
        {
            var deviceName = snapshot.Device == null ? "" : snapshot.Device.Name;
            var message = string.Format(
                "Timestamp checking finished with status {0} on device {1}. Expected Timestamp: {2}. Received Timestamp: {3}. Computer: {4}",
                snapshot.Status,
                deviceName,
                snapshot.ExpectedTimestamp,
                snapshot.ReceivedTimestamp,
                Environment.MachineName);
            this.persistenceService.CreateEvent(Event.EventTypes.TimeStamp, message, this.location, null);

            // Failed, DeviceUnavailable, OutOfSync and a failed confirmation leave IsConnecting
            // true and raise a flag. That state waits for ContinueWithoutSync or RetrySyncCheck. A
            // status not listed here changes nothing.
            switch (snapshot.Status)
            {
                case InstallationSnapshot.SyncConfirmationStatus.Confirmed:
                    // Confirmed still needs ConfirmSyncAsync, called with false, to succeed. A
                    // false result is treated like Failed.
                    if (!await this.hubConnection.SyncManager.ConfirmSyncAsync(this.persistenceService, false))
                    {
                        this.SyncConfirmationError = true;
                    }
                    else
                    {
                        this.IsConnecting = false;
                    }
                    break;
                case InstallationSnapshot.SyncConfirmationStatus.OutOfSync:
                    // OutOfSync sets one of two flags, depending on whether the internet is
                    // available.
                    if (this.applicationService.IsInternetAvailable(false))
                    {
                        this.OutOfSyncWithNetworkConnection = true;
                    }
                    else
                    {
                        this.OutOfSyncWithoutNetworkConnection = true;
                    }
                    break;
                case InstallationSnapshot.SyncConfirmationStatus.Failed:
                    this.SyncConfirmationError = true;
                    break;
                case InstallationSnapshot.SyncConfirmationStatus.Accepted:
                    // Accepted ignores the result of ConfirmSyncAsync, called with true, and ends
                    // connecting either way.
                    await this.hubConnection.SyncManager.ConfirmSyncAsync(this.persistenceService, true);
                    this.IsConnecting = false;
                    break;
                case InstallationSnapshot.SyncConfirmationStatus.DeviceUnavailable:
                    this.SyncConfirmationError = true;
                    break;
            }
        }

        /// <summary>
        /// Logs one event for each raised condition, clears all three flags, and then sends a
        /// built-up Accepted snapshot through SaveInstallationAsync. After an OutOfSync, for
        /// example, this logs the mismatch event and a second event reading "finished with status
        /// Accepted" with an empty device name.
        /// </summary>
        public async Task ContinueWithoutSync()
        {
            if (this.SyncConfirmationError)
            {
                this.persistenceService.CreateEvent(
                    Event.EventTypes.TimeStamp,
                    "Couldn't communicate with timestamp device - Entered the installation on computer: " + Environment.MachineName,
                    this.location,
                    null);
            }

            if (this.OutOfSyncWithNetworkConnection || this.OutOfSyncWithoutNetworkConnection)
            {
                this.persistenceService.CreateEvent(
                    Event.EventTypes.TimeStamp,
                    "Timestamp mismatch - Entered the installation on computer " + Environment.MachineName,
                    this.location,
                    null);
            }

            this.OutOfSyncWithNetworkConnection = false;
            this.OutOfSyncWithoutNetworkConnection = false;
            this.SyncConfirmationError = false;
            await this.SaveInstallationAsync(new InstallationSnapshot { Status = InstallationSnapshot.SyncConfirmationStatus.Accepted });
        }

        /// <summary>
        /// Only SyncConfirmationError is cleared before fetching again. The two out-of-sync flags
        /// are not touched here.
        /// </summary>
        public async Task RetrySyncCheck()
        {
            this.IsConnecting = true;
            this.SyncConfirmationError = false;
            var snapshot = await this.FetchInstallationAsync();
            await this.SaveInstallationAsync(snapshot);
        }

        /// <summary>
        /// isRemoteAccessChanging is set true and this method never resets it.
        /// </summary>
        private async Task ChangeChannelAsync()
        {
            this.isRemoteAccessChanging = true;
            if (this.location.Type == InstallationTypes.SatelliteCloudInstallation)
            {
                this.activeNetwork = this.SelectedSatelliteCloud.Network;
            }
            else
            {
                // First() throws when no network is active. That happens before the try block, so
                // the exception reaches the caller instead of the error view.
                this.activeNetwork = this.location.Networks.Where(IsNetworkActive).First();
            }

            this.pendingNetwork = new Network(this.location, true, this.SelectedChannel);

            // For a multipan location with selected cloud "A" moving from channel 15 to 20, the
            // description reads "N4: A From Channel 15 to Channel 20". When isChangingChannel is
            // set, the conversion text comes first.
            var description = this.isChangingChannel ? "Converting Open To Secure Installation. " : "";
            description = description + (this.location.IsMultipanCapable ? "N4: " + this.SelectedSatelliteCloud.Name + " " : "");
            description = description + "From Channel " + this.activeNetwork.Channel + " to Channel " + this.pendingNetwork.Channel;
            this.persistenceService.CreateEvent(Event.EventTypes.ChangeChannel, description, this.location, null);
            this.pendingNetwork.ParentDevice = this.activeNetwork.ParentDevice;
            // The active network is marked FailedChangeChannel before the save, so the persisted
            // location carries that status. Nothing in this method sets it back.
            this.activeNetwork.Status = Network.NetworkStatus.FailedChangeChannel;

            try
            {
                await this.persistenceService.SaveLocationAsync(this.location, true);
                var deviceSet = DeviceSetFactory.ForChannelChange(this.activeNetwork, this.pendingNetwork);
                // The first overload is used with promptIfNeeded and acquireChanges both false. If
                // no device passes IsManagedDevice, HandlePublish reports success directly.
                await this.PublishAsync(deviceSet, false, false);
            }
            catch (Exception ex)
            {
                // A failure in saving, building the device set or publishing is not rethrown. It
                // shows a general error view and sends the exception through the messenger.
                this.messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = new GeneralErrorViewModel(this.messenger) });
                this.messenger.Send(new MessageDefinitions.ExceptionMessage { Error = ex });
            }
        }
    }
}
