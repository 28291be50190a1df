/*
 * Deletes an installation in stages through a publish view model. CheckCommunicationAsync
 * test-publishes the supported lamps. Its StatusChanged event calls OnDeletionCheckCompleted,
 * which moves on to DeprovisionDevicesAsync(true) either on success or once the user confirms the
 * error dialog. DeprovisionDevicesAsync publishes a deprovision set and finishes in its own
 * StatusChanged handler. That handler records an event for each device, then continues with
 * DeprovisionHubsAsync or CompleteInstallationDeletionAsync.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Extensions;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.Utils;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Modules.Publish;
using Oblania.Types;
using NodaTime;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : GalaSoft.MvvmLight.ViewModelBase, IInstallationDetailCommands, IViewModel
    {
        

        public async Task CheckCommunicationAsync()
        {

            var publishViewModel = await navigationService.CreatePublishViewModelAsync(location, hubConnection, persistenceService);
            // The handler is attached before BeginPublish and PublishDevicesAsync run, so the
            // status of this publish reaches OnDeletionCheckCompleted.
            publishViewModel.StatusChanged += OnDeletionCheckCompleted;

            messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = publishViewModel });

            Mouse.OverrideCursor = null;


            publishViewModel.BeginPublish("Checking Communication...");

            // Only provisioned devices passing IsSupportedLamp are checked. The same query
            // supplies both the publish set and the HashSet.
            var devices = location.ProvisionedDevices.Where(IsSupportedLamp);


            // The location is saved before publishing in both flows in this class.
            await persistenceService.SaveLocationAsync(location, true);

            await publishViewModel.PublishDevicesAsync(DeviceSetFactory.CreateForPublish(devices), new HashSet<Device>(devices), false, true, true, true, null, false);

        }
            
        public async Task DeprovisionDevicesAsync(bool deprovisionHubs)
        {

            // Virtual devices are only marked Deprovisioned here. The publish below covers just
            // the devices passing IsLocalNonLegacyDevice.
            foreach (var device in location.ProvisionedDevices.Where(IsVirtualDevice))
            {
                device.Status = Device.DeviceStatus.Deprovisioned;
            }

            var devicesToDeprovision = location.ProvisionedDevices.Where(IsLocalNonLegacyDevice);

            var publishViewModel = await navigationService.CreatePublishViewModelAsync(location, hubConnection, persistenceService);
            publishViewModel.StatusChanged += async result => {

                // Every targeted device not listed in FailedDevices counts as deprovisioned. For
                // example, 5 targeted with 2 failed leaves 3 to finalize and remove.
                var deprovisionedDevices = devicesToDeprovision.Except(result.FailedDevices);

                // The controller is finalized only when at least one device succeeded, with a wait
                // view shown while FinalizeAsync runs.
                if (deprovisionedDevices.Any()) {
                    messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = new WaitMessageViewModel("Please Wait", "Finalizing deprovisioning...") });

                    await hubConnection.Controller.FinalizeAsync();

                    messenger.Send(new MessageDefinitions.FlagMessage());
                }

                // Failed devices get a DeviceDeprovisioned event carrying the failure text. They
                // are not deprovisioned or removed.
                foreach (var device in result.FailedDevices) {
                    persistenceService.CreateEvent(Event.EventTypes.DeviceDeprovisioned, "Deprovision Failed!", (LocationMetaData) location, device);
                }

                // Each succeeded device gets an event with an empty message, is deprovisioned, and
                // is announced through DeviceRemovedMessage tagged with this view model.
                foreach (var device in deprovisionedDevices) {
                    persistenceService.CreateEvent(Event.EventTypes.DeviceDeprovisioned, "", (LocationMetaData) location, device);

                    device.Deprovision();
                    messenger.Send(new MessageDefinitions.DeviceRemovedMessage() { Tag = this, Device = device });
                }

                // deprovisionHubs picks between deprovisioning the hubs next and ending the
                // deletion.
                if (deprovisionHubs) {
                    await DeprovisionHubsAsync();
                } else {
                    await CompleteInstallationDeletionAsync();
                }
            };

            messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = publishViewModel });

            Mouse.OverrideCursor = null;

            publishViewModel.BeginPublish("Deprovisioning...");

            await persistenceService.SaveLocationAsync(location, true);

            await publishViewModel.PublishDevicesAsync(DeviceSetFactory.CreateForDeprovision(devicesToDeprovision), new HashSet<Device>(devicesToDeprovision), false, true, true, true, null, false);

        }

        /// <summary>
        /// This is an async void event handler, so exceptions from the awaited calls are not
        /// returned to the publisher. A successful check continues straight into deprovisioning
        /// with hubs.
        /// </summary>
        private async void OnDeletionCheckCompleted(DeviceBinding result) {

            if (result.Status == PublishStatus.Success) {
                await DeprovisionDevicesAsync(true);
                return;
            }
          
            var dialog = await navigationService.CreateErrorDialogAsync("Communication Error", "Cannot communicate with at least one device.",
                "You may not be able to communicate with this device in the future if you select IGNORE. No changes will be made if you select CANCEL", "CANCEL", "IGNORE");

            messenger.Send(new MessageDefinitions.FlagMessage());

            var choice = await dialog.AwaitOperationAsync();

            messenger.Send(new MessageDefinitions.FlagMessage());

            // Only a Confirmed choice continues with deprovisioning. Any other result ends the
            // flow here without further changes.
            if (choice == ConfirmationResult.Confirmed) {
                await DeprovisionDevicesAsync(true);
            }
        }
    }
}
