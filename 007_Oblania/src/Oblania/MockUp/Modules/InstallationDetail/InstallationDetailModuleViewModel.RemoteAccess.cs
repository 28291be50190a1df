/*
 * Handles two actions on an installation's detail screen: switching remote access on or off for
 * its hubs, and deleting the installation. The toggle runs precondition checks in order, and a
 * failing check shows an error view instead of going on. Otherwise it asks for confirmation and
 * pushes the new state to every SatelliteCloud device, looping on failure until a save succeeds or
 * the user stops retrying. The location's RemoteAccessEnabled flag changes only after that loop.
 * Deletion asks for confirmation, logs an InstallationDeleted event, then takes one of two paths
 * depending on IsMultipanCapable.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : ViewModelBase, IInstallationDetailCommands, IViewModel
    {
        public async void OnRemoteAccessToggle(object o)
        {
            // needsFirmwareUpdate holds the current RemoteAccessEnabled value, so true means this
            // call disables remote access and false means it enables it. Every later branch and
            // the value written back at the end depend on it.
            var needsFirmwareUpdate = this.CurrentLocation.RemoteAccessEnabled;
            GeneralErrorViewModel log = null;

            // Only the first failing check produces an error view. The remote-connection check
            // applies only when disabling, and the API authentication check only when enabling.
            if (!this.location.IsMultipanCapable)
            {
                log = await this.navigationService.NotifyGeneralError("Operation Not Allowed", "N4 Hub Required", "This feature is only supported for N4-based installations.");
            }
            else if (!LocationRules.IsFirmwareUpToDate(this.location))
            {
                log =
                    await
                        this.navigationService.NotifyGeneralError("Firmware Update Required",
                            "Hub Firmware Update Required", "You must upgrade the firmware on your hub(s) to use this feature.");
            }
            else if (needsFirmwareUpdate && this.hubConnection.IsRemoteConnection)
            {
                log = await this.navigationService.NotifyGeneralError("Operation Not Allowed", "", "You can't disable remote access when you're connected remotely to an installation.");
            }

            // API Authentication is required to enable remote access
            else if (!needsFirmwareUpdate && this.location.ProvisionedHubs.Any(h => !h.APIAuthEnabled))
            {
                log = await this.navigationService.NotifyGeneralError("Operation Not Allowed", "API Authencation Required",
                    "You must enable API Authentication on the Device Settings tab for all hubs before enabling Remote Access.");
            }

            // Returning here skips the FlagMessage and cursor reset at the end of the method.
            if (log != null)
            {
                messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = log });
                return;
            }


                var result = await navigationService.NotifyDestructiveConfirmation("Change Remote Access",
                    needsFirmwareUpdate ? "Are you sure you want to disable remote access?" : "Are you sure you want to enable remote access?",
                    "Cancel", "Yes", false);

            var opError = await result.ConfirmAsync();

            // Any result other than Confirmed falls through to the final FlagMessage and cursor
            // reset without changing anything.
            if (opError == ConfirmationResult.Confirmed)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                bool didUpdate = false;
                bool missedConfirmation = false;

                // Each pass calls SaveRemoteAccessStatus once; a successful call breaks out before
                // the error dialog, while a ProvisioningException leads to the dialog.
                while (true)
                {
                    string missedIps = "";
                    try
                    {
                        await
                            this._networkingService.HubService.SaveRemoteAccessStatus(
                                this.location.ProvisionedDevices.OfType<SatelliteCloud>(), !needsFirmwareUpdate);

                        didUpdate = true;
                        break;
                    }
                    catch (ProvisioningException ex)
                    {
                        // One or more hubs failed to connect, but some may have updated
                        var realities = ex.Errors.OfType<DeviceResult<Device>>();

                        var failed = realities.Select(r => r.Value).ToArray();

                        if (failed.Any())
                        {
                            missedIps = DeviceEntityHelper.StringifyMissingN4s(this.location, failed, 3);
                        }

                        // More SatelliteCloud devices than failures means at least one hub took
                        // the change; for example, 3 devices with 1 failure gives 3 > 1, so
                        // missedConfirmation becomes true.
                        if (this.location.ProvisionedDevices.OfType<SatelliteCloud>().Count() > failed.Length)
                        {
                            missedConfirmation = true;
                        }
                    }
                    // Something failed, see if they want to try again
                    string errorTitle = "We had a problem communicating with one or more of your hubs";

                    // When no failed devices were reported, a generic hint replaces the empty
                    // detail text.
                    if (missedIps == "")
                    {
                        missedIps = "Make sure your hubs are powered on and connected to the network";
                    }

                    var notificationResult = await navigationService.NotifyOperationError("Could Not Communicate with Hub(s)", errorTitle, missedIps, "IGNORE", "TRY AGAIN");

                    // The wait cursor is cleared while the dialog waits for the user and set again
                    // afterwards.
                    Mouse.OverrideCursor = null;
                    var tryAgain = await notificationResult.AwaitOperationAsync();

                    Mouse.OverrideCursor = Cursors.Wait;
                    this.IsConnecting = false;
                    this.messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    // A Confirmed result retries after awaiting SaveChanges(false); any other
                    // result leaves the loop with didUpdate still false.
                    if (tryAgain == ConfirmationResult.Confirmed)
                    {
                        await _networkingService.SaveChanges(false);
                    }
                    else
                    {
                        break;
                    }
                }

                // A partial success flips the flag only when disabling; when enabling, the flag
                // changes only after a save call completes without an exception.
                if (didUpdate || (missedConfirmation && needsFirmwareUpdate))
                {
                    this.CurrentLocation.RemoteAccessEnabled = (bool) !needsFirmwareUpdate;
                    RaisePropertyChanged(() => this.ChangeRemoteAccessCommandText);
                }
            }
            this.messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
            Mouse.OverrideCursor = null;
        }

        public async void OnObliterate(object obj)
        {
            var result = await navigationService.NotifyOperationError(title: "Delete this installation?",
                            reason: "Are you sure you want to delete the entire installation?",
                            detail: "This step cannot be undone." ,
                            okayTitle: "DELETE",
                            retryTitle: "CANCEL");

            var opError = await result.AwaitOperationAsync();

            // Deletion starts only on Acknowledged; any other outcome just sends a FlagMessage.
            if (opError == ConfirmationResult.Acknowledged)
            {
                StartInstallationDeletion();
            }
            else
            {
                messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
            }
        }

        public async void StartInstallationDeletion()
        {
            // The event is recorded before any device work begins on either path.
            this.persistenceService.CreateEvent(Oblania.Data.Entities.Event.EventTypes.InstallationDeleted, 
                "User started the deletion process.", 
                this.location, 
                null);

            // Multipan-capable installations go through CheckCommunicationAsync; others go
            // straight to DeprovisionDevicesAsync with false.
            if (this.location.IsMultipanCapable)
            {
                await this.CheckCommunicationAsync();
            }
            else
            {
                await this.DeprovisionDevicesAsync(false);
            }
        }
    }
}
