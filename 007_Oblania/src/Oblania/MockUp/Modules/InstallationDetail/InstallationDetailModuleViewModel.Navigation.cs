/*
 * Handles the detail screen's navigation and its channel-change publish flow. PublishAsync picks
 * the active network, shows a publish view model through the messenger, saves the location and
 * publishes the network's supported lamp devices. The view model's StatusChanged event sends the
 * result to OnCommunicationCheckCompleted, which either changes the channel or shows an error. The
 * Show methods load a child view model and make it ContentViewModel.
 */
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Publish;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : ViewModelBase,
        IInstallationDetailCommands, IViewModel
    {
        #region Methods

        private async void OnCommunicationCheckCompleted(DeviceBinding checkReport)
        {
            // Only a successful check goes on to the channel change; any other status falls
            // through to the error dialog.
            if (checkReport.Status == PublishStatus.Success)
            {
                await ChangeChannelAsync();
                return;
            }

            GeneralErrorViewModel errorViewModel = await navigationService.ShowErrorAsync(
                "Error",
                "Cannot communicate with at least one device.",
                "Make sure all devices on this network can communicate before attempting a channel change.");

            // The same flag message is sent before and after the dialog is confirmed, bracketing
            // the time the error is open.
            messenger.Send(new MessageDefinitions.FlagMessage());
            await errorViewModel.ConfirmAsync();
            messenger.Send(new MessageDefinitions.FlagMessage());
        }

        private async Task PublishAsync()
        {
            // Satellite cloud installations use the selected cloud's network. Other types take the
            // first online network, and First throws if none is online.
            if (location.Type == InstallationTypes.SatelliteCloudInstallation)
                activeNetwork = SelectedSatelliteCloud.Network;
            else
                activeNetwork = location.Networks.Where(IsNetworkOnline).First();

            var viewModel = await navigationService.CreatePublishViewModelAsync(location, hubConnection, persistenceService);
            // The handler is attached before publishing starts, so the check result reaches
            // OnCommunicationCheckCompleted.
            viewModel.StatusChanged += OnCommunicationCheckCompleted;

            messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = viewModel });

            Mouse.OverrideCursor = null;
            viewModel.BeginPublish("Checking Communication...");

            // This query is lazy and is enumerated twice below, once for the device set and once
            // for the HashSet.
            IEnumerable<Device> devices = activeNetwork.ProvisionedZigbeeDevices.Where(IsSupportedLampDevice);

            await persistenceService.SaveLocationAsync(location, true);

            await viewModel.PublishDevicesAsync(DeviceSetFactory.FromDevices(devices), new HashSet<Device>(devices), false, true, true, false, null, false);
        }

        private async void ShowOrganization()
        {
            await HandleStepAsync(DetailTab.Organization);
        }

        private async void ShowSettings()
        {
            await HandleStepAsync(DetailTab.Settings);
        }

        private async void ShowOverview()
        {
            await HandleStepAsync(DetailTab.Overview);
        }

        private async void ShowRemote()
        {
            ActivateChildViewModels();
            await remoteViewModel.LoadAsync(sidebarMode);

            ContentViewModel = remoteViewModel;
            // IsReplacingRemote is true for both remote views and false for device settings.
            IsReplacingRemote = true;
        }

        private async void ShowRemoteReplacement()
        {
            ActivateChildViewModels();
            await remoteReplacementViewModel.LoadAsync();

            ContentViewModel = remoteReplacementViewModel;
            IsReplacingRemote = true;
        }

        private async Task ShowDeviceSettingsAsync()
        {
            // The device settings view model is created on the first visit and reused after that.
            if (deviceSettings == null)
                deviceSettings = await navigationService.CreateDeviceSettingsAsync(location, this, hubConnection);
            ActivateChildViewModels();
            await deviceSettings.ApplySelectedModeAsync();

            ContentViewModel = deviceSettings;
            IsReplacingRemote = false;
        }
        #endregion
    }
}
