using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Oblania.Controller.Services;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Data.Sql.Linq;
using Oblania.MockUp.Common;
using Oblania.MockUp.Events;
using Oblania.MockUp.Messages.Common;
using Oblania.MockUp.Messages.InstallationDetail;
using Oblania.MockUp.Messages.MainWindow;
using Oblania.MockUp.Messages.Persistence;
using Oblania.MockUp.Messages.Policies;
using Oblania.MockUp.Messages.Publish;
using Oblania.MockUp.Messages.SubsystemSynchronization;
using Oblania.MockUp.Messages.UserManagement;
using Oblania.MockUp.Windows;
using Oblania.Sync.Configuration;
using Oblania.UI.Controls;
using Oblania.Utils;
using NodaTime;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Oblania.Controller;
using Oblania.Controller.Response;
using Oblania.UI;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : GalaSoft.MvvmLight.ViewModelBase, IInstallationDetailCommands, IViewModel
    {
        private async Task RemoveDeviceAsync(Device device)
        {
            // The replacement event is logged with "Success" before anything is saved or
            // published, so it is recorded even if the later publish fails.
            persistenceService.CreateEvent(Event.EventTypes.DeviceReplacement, "Success", location, null);
            // A set, so a lamp reached both directly and through its satellite is published only
            // once.
            var devices = new HashSet<Device>();
            devices.Add(device);
            #region RemoveRelatedDevices

            if (device is Satellite && (device as Satellite).ProvisionedLamps.Count() > 0)
            {
                devices.UnionWith((device as Satellite).ProvisionedLamps);
            }
            // An FT6 lamp drags in its satellite and every lamp provisioned on that satellite, so
            // they are republished together.
            if (device is Lamp && (device as Lamp).LampType == LampKind.FT6)
            {
                // No null check here: an FT6 lamp without a satellite throws at the next line.
                var satellite = (device as Lamp).Satellite;
                devices.Add(satellite);
                devices.UnionWith(satellite.ProvisionedLamps);
            }
            #endregion

            // Always true, since the removed device itself was added above; the publish branch
            // runs for every call.
            if (devices.Count() > 0)
            {
                BeginPublish();
                var deviceSet = new DeviceSet();
                // The location is saved before the device set is computed, so the computation sees
                // the saved state.
                await persistenceService.SaveLocationAsync(location, true);

                // Computing the set runs off the UI thread; it fills the deviceSet instance in
                // place.
                await Task.Run(() => ComputeDeviceSet(deviceSet));

                await publishViewModel.PublishDevicesAsync(deviceSet, devices, false, false, false, false, null, true);
            }

            // Sent whether or not a publish happened, so the group view refreshes in every case.
            messenger.Send(new MessageDefinitions.GroupUpdatedMessage { Group = location.RootGroup, Tag = this });
        }

        /// <summary>
        /// Async void: exceptions here are not observable by the caller.
        /// </summary>
        private async void HandlePublish(DeviceBinding result)
        {
            publishViewModel.EndPublish();
            bool succeeded = result.Status == PublishStatus.Success;
            messenger.Send(new MessageDefinitions.FlagMessage());
            NotifyResult(succeeded);
            // The replace step advances before the mode flags below are read.
            await HandleStepAsync(replaceDeviceState);

            // The modes are checked in a fixed order; only the first one set is handled.
            if (IsSettingUpDemoMode)
            {
                IsSettingUpDemoMode = false;
                if (succeeded)
                {
                    // A successful demo setup is counted only when more than one device is
                    // provisioned.
                    if (location.ProvisionedDevices.Count() > 1)
                        HadSuccessSettingUpDemo = true;
                }
                else
                {
                    HadErrorSettingUpDemo = true;
                }
            }
            else if (IsReplacingDevice)
            {
                if (succeeded)
                    MarkReplaceSuccessful();
                else
                    MarkRepublishFailed();
            }
            else if (isRemoteAccessChanging)
            {
                await ProcessReplaceResultAsync(succeeded, result);
            }
            else
            {
                Action onDone = BroadcastRefresh;
                if (succeeded)
                {
                    var viewModel = await navigationService.CancelAndSaveAsync("Success!", "Your publish was successful.", "The devices are now configured with the new settings.", onDone);
                    messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = viewModel });
                }
                else
                {
                    var viewModel = await navigationService.CancelAndRetryAsync("Failure!", "Your publish was not successful for all of your devices.",
                        "Any devices that were ignored could be left in a non-functional state. It is recommended that you fix any communication problems if necessary and then click the Publish button to be sure your devices are configured correctly.");
                    messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = viewModel });
                }
            }
        }
    }
}
