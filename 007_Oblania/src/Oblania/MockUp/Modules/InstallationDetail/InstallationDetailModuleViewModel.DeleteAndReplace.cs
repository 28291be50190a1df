/*
 * Runs installation deletion and the device-replace and channel-change commands for this view
 * model. Deletion shows a wait message and deprovisions the matching hubs concurrently. It then
 * records every failure as an event and finishes in CompleteInstallationDeletionAsync, which
 * chooses between success and an error dialog whose retry restarts deletion. The replace commands
 * reset the bound input and status properties, validate the two serial numbers, and hand off to
 * HandleStepAsync or ReplaceDeviceAsync.
 */
using System.Linq;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : GalaSoft.MvvmLight.ViewModelBase, IInstallationDetailCommands, IViewModel
    {
        private async System.Threading.Tasks.Task DeprovisionHubsAsync()
        {
            this.messenger.Send<MessageDefinitions.ViewModelMessage>(
                new MessageDefinitions.ViewModelMessage
                {
                    ViewModel = new Oblania.MockUp.Common.WaitMessageViewModel("Please Wait", "Deprovisioning Hubs...")
                }
            );
            // Only provisioned devices passing IsEmptySatelliteCloud are removed; the query is
            // deferred until the next line enumerates it.
            System.Collections.Generic.IEnumerable<Oblania.Data.Entities.Device> devices = this.location.ProvisionedDevices.Where(IsEmptySatelliteCloud);
            // ToList forces the Select, so every RemoveDeviceAsync call starts here and all of
            // them run concurrently before any is awaited.
            System.Collections.Generic.List<System.Threading.Tasks.Task> source = devices.Select<Oblania.Data.Entities.Device, System.Threading.Tasks.Task>(this.RemoveDeviceAsync).ToList<System.Threading.Tasks.Task>();
            // WhenAll rethrows only one failure, so it is swallowed here and each task's own state
            // is inspected below instead.
            try
            {
                await System.Threading.Tasks.Task.WhenAll(source);
            }
            catch
            {
            }
            foreach (System.Threading.Tasks.Task task in source)
            {
                // Tasks that completed normally are skipped; their success event and removal
                // message were already sent inside RemoveDeviceAsync.
                if (task.IsFaulted)
                {
                    System.AggregateException ex = task.Exception;
                    // A ProvisioningException produces one ErrorCondition event per unprocessed
                    // parameter and no exception event; an exception with no entries records
                    // nothing.
                    if (ex.InnerException is ProvisioningException)
                    {
                        foreach (ProvisioningError error in (ex.InnerException as ProvisioningException).UnProcessedParameters)
                        {
                            this.persistenceService.CreateEvent(Oblania.Data.Entities.Event.EventTypes.ErrorCondition, error.ErrorText, this.location, null);
                        }
                        continue;
                    }
                    // Any other inner exception is logged once as an exception event with an empty
                    // message.
                    if (ex.InnerException != null)
                    {
                        this.persistenceService.CreateExceptionEvent(ex.InnerException, this.location, "", null);
                    }
                }
            }
            // Sent only after every failure has been recorded; the deletion is completed after
            // that, whatever the outcome.
            this.messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
            await this.CompleteInstallationDeletionAsync();
        }

        /// <summary>
        /// The success event and DeviceRemovedMessage are sent only after DeprovisionAsync returns
        /// without throwing; a throw skips both and faults the task inspected by
        /// DeprovisionHubsAsync.
        /// </summary>
        private async System.Threading.Tasks.Task RemoveDeviceAsync(Oblania.Data.Entities.Device device)
        {
            await this.hubConnection.SatelliteCloudService.DeprovisionAsync(device as Oblania.Data.Entities.SatelliteCloud);
            this.persistenceService.CreateEvent(Oblania.Data.Entities.Event.EventTypes.DeviceDeprovisioned, "Hub Deprovisioned", this.location, device);
            this.messenger.Send<MessageDefinitions.DeviceRemovedMessage>(new MessageDefinitions.DeviceRemovedMessage
            {
                Tag = this,
                Device = device
            });
        }

        private async System.Threading.Tasks.Task CompleteInstallationDeletionAsync()
        {
            // Deletion counts as complete when no remaining provisioned device passes
            // IsNotUsbDevice, so leftover USB devices do not block success.
            if (!this.location.ProvisionedDevices.Any(IsNotUsbDevice))
            {
                // The location is deactivated and the event recorded before the success dialog is
                // awaited.
                this.location.IsActive = false;
                this.persistenceService.CreateEvent(Oblania.Data.Entities.Event.EventTypes.InstallationDeleted, "Installation Deleted", this.location, null);
                // RefreshNetworkAndNotify is handed to the success dialog; the flag and view-model
                // messages go out only after this await returns.
                Oblania.MockUp.Common.GeneralSuccessViewModel generalSuccessViewModel = await this.navigationService.InformUserSuccessAsync(
                    "Successful Deletion",
                    "All of your devices have been reset to their factory default.",
                    "Your lamps will be red for the next 30 seconds to confirm",
                    this.RefreshNetworkAndNotify
                );
                this.messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                this.messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage
                {
                    ViewModel = generalSuccessViewModel
                });
                return;
            }
            // The failure path reuses the InstallationDeleted event type, with text that marks it
            // as incomplete.
            this.persistenceService.CreateEvent(Oblania.Data.Entities.Event.EventTypes.InstallationDeleted, "Installation deletion did not complete.", this.location, null);
            Oblania.MockUp.Common.OperationErrorViewModel errorViewModel = await this.navigationService.InformUserErrorAsync(
                "Delete Installation",
                "Failed to reset all of your devices.",
                "Please make sure your devices are powered on and try again.",
                "CANCEL",
                "TRY AGAIN"
            );
            // Waits for the user's choice; anything other than Acknowledged runs StartInstallationDeletion
            // again.
            ConfirmationResult choice = await errorViewModel.AwaitOperationAsync();
            if (choice == ConfirmationResult.Acknowledged)
            {
                this.messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
            }
            else
            {
                this.StartInstallationDeletion();
            }
        }

        /// <summary>
        /// Clears the inputs and retry/failure flags left by an earlier attempt before entering the
        /// replace step; as async void it cannot be awaited by callers.
        /// </summary>
        private async void BeginReplaceDevice()
        {
            this.DeviceToReplace = "";
            this.ReplacementDevice = "";
            this.RequireReplaceRetry = false;
            this.ReplaceRepublishFail = false;
            this.ErrorText = "";
            this.PromptReplaceDevice = false;
            await this.HandleStepAsync(this.replaceDeviceState);
        }

        private async void ConfirmReplaceDevice()
        {
            this.ErrorText = "";
            this.HasError = false;
            // Checks run in order and the first failure wins: an empty device to replace, then an
            // empty replacement, then length; for example "AB12" for both fields passes the empty
            // checks and fails the 10-character rule.
            if (this.DeviceToReplace == null || this.DeviceToReplace == "")
            {
                this.ErrorText = "Please enter the device to be replaced";
                this.HasError = true;
                return;
            }
            if (this.ReplacementDevice == null || this.ReplacementDevice == "")
            {
                this.ErrorText = "Please enter the replacement device";
                this.HasError = true;
                return;
            }
            if (this.DeviceToReplace.Length != 10 || this.ReplacementDevice.Length != 10)
            {
                this.ErrorText = "Please enter valid serial numbers";
                this.HasError = true;
                return;
            }
            // Progress state is set before the await so the bound view shows the replacement
            // running while ReplaceDeviceAsync works.
            this.ReplacingText = "Replacing your device.";
            this.IsReplacingDevice = true;
            this.RequireReplaceRetry = false;
            await this.ReplaceDeviceAsync(this.DeviceToReplace, this.ReplacementDevice);
        }

        private async void ProcessReplaceRetry()
        {
            // Unlike BeginReplaceDevice, this reset leaves ErrorText, RequireReplaceRetry and
            // ReplaceRepublishFail unchanged.
            this.IsReplacingDevice = false;
            this.IsReplaceSuccessful = false;
            this.DeviceToReplace = "";
            this.ReplacementDevice = "";
            this.PromptReplaceDevice = false;
            await this.HandleStepAsync(this.replaceDeviceState);
        }

        private async void SkipChannelChange()
        {
            // Publishes without touching the location's security setting.
            this.PromptChangeChannel = false;
            await this.PublishAsync();
        }

        private async void ApplyChannelChange()
        {
            this.PromptChangeChannel = false;
            // The secure flag is set before publishing, and the network service is refreshed and
            // NetworkType re-raised afterwards so bindings read the updated value.
            this.CurrentLocation.IsSecureInstallation = true;
            await this.PublishAsync();
            this.networkService.Refresh();
            this.RaisePropertyChanged(() => this.NetworkType);
        }
    }
}
