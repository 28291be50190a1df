/*
 * Handles the installation detail screen's device commands and its refresh sequence. Each command
 * handler forwards to one other member of the class, and two of the can-execute checks share the
 * same device-control access test. RefreshAsync stops at a sync or software-upgrade dialog when
 * either is needed. Otherwise it prepares the Zigbee dongle for locations that are not multipan
 * capable, checks communication, validates settings and wires message and event handlers. It ends
 * by opening the Organization tab. The static predicates test a Device, Network, Keypad or
 * provisioning error, and most of them switch on runtime type or status.
 */
namespace Oblania.MockUp.Modules.InstallationDetail
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using Oblania.Controller;
    using Oblania.Data.Entities;
    using Oblania.MockUp.Common;
    using Oblania.MockUp.Modules.ZigbeePrompt;
    using Oblania.UI.Reporting;
    using Controller = Oblania.Controller.Controller;
    using LampKind = Oblania.Data.Entities.LampType;

    /// <summary>
    /// Provisioning Detail ViewModel
    /// </summary>
    public partial class InstallationDetailModuleViewModel :
        ViewModelBase,
        IInstallationDetailCommands,
        IViewModel
    {
        /// <summary>
        /// Each command handler takes the command parameter and forwards to one member of the
        /// class; only the release handler passes that parameter on.
        /// </summary>
        private void OnRefreshDevicesRequested(object item)
        {
            this.ShowFileWriteError();
        }

        private void OnRefreshNetworksRequested(object item)
        {
            this.ClearFileWriteError();
        }

        private void OnSyncRequested(object item)
        {
            this.OpenSupportPage();
        }

        private void OnReleaseRequested(object item)
        {
            this.OnRemoteAccessToggle(item);
        }

        private void OnUnassignRequested(object item)
        {
            this.HideIntegrationWarning();
        }

        private void OnRebootRequested(object item)
        {
            this.SetupDemoModeAsync();
        }

        /// <summary>
        /// Reboot and cloud enabling share the EvaluateDeviceControlAccess gate, while firmware
        /// update is gated by CanExecuteAlways.
        /// </summary>
        private bool CanExecuteReboot(object item)
        {
            return this.EvaluateDeviceControlAccess();
        }

        private void OnUpdateFirmwareRequested(object item)
        {
            // Runs the same communication check that RefreshAsync awaits with true, but here the
            // returned task is not awaited.
            this.CheckCommunicationAsync(true);
        }

        private bool CanExecuteUpdateFirmware(object item)
        {
            return this.CanExecuteAlways();
        }

        private void OnEnableCloudRequested(object item)
        {
            this.ProcessReplaceRetry();
        }

        private bool CanExecuteEnableCloud(object item)
        {
            return this.EvaluateDeviceControlAccess();
        }

        /// <summary>
        /// Passed as the dismiss action of the sync-required dialog in RefreshAsync; it calls
        /// NotifyCompleted before broadcasting a FlagMessage.
        /// </summary>
        private void RefreshAndBroadcastChange()
        {
            this.NotifyCompleted();
            this.messenger.Send(new MessageDefinitions.FlagMessage());
        }

        /// <summary>
        /// The dismiss action of the software-upgrade dialog, with the same two steps in the same
        /// order.
        /// </summary>
        private void RefreshAndBroadcastSoftwareUpgrade()
        {
            this.NotifyCompleted();
            this.messenger.Send(new MessageDefinitions.FlagMessage());
        }

        /// <summary>
        /// Filters on the DeviceType value alone, so a device of type N4 passes and only the USB
        /// and Unknown types are rejected.
        /// </summary>
        private static bool IsManagedDevice(Device device)
        {
            return device.DeviceType != Controller.DeviceTypes.UsbDevice
                && device.DeviceType != Controller.DeviceTypes.Unknown;
        }

        private static bool IsSatelliteCloud(Device device)
        {
            return device is SatelliteCloud;
        }

        private static bool IsNotN4Device(Device device)
        {
            return device.DeviceType != Controller.DeviceTypes.N4;
        }

        /// <summary>
        /// The substring match on "InvalidUser" is ordinal and case-sensitive. The as-cast cannot
        /// yield null here because the is-test has already passed.
        /// </summary>
        private static bool IsInvalidUserDongleError(ProvisioningError message)
        {
            return message is DongleCommunicationError<Device> &&
                (message as DongleCommunicationError<Device>).ErrorString.Contains("InvalidUser");
        }

        private static bool IsDongleCommunicationError(ProvisioningError message)
        {
            return message is DongleCommunicationError<Device>;
        }

        private static Device GetDongleDevice(DongleCommunicationError<Device> message)
        {
            return message.Device;
        }

        private static bool IsApiAuthDisabled(SatelliteCloud device)
        {
            return !device.APIAuthEnabled;
        }

        private static Device GetWrappedDevice(DeviceResult<Device> item)
        {
            return item.Value;
        }

        /// <summary>
        /// Plain string equality against the location's required version, so two null values also
        /// count as a match.
        /// </summary>
        private bool MatchesRequiredLampFirmware(string lampVersion)
        {
            return lampVersion == this.location.RequiredLampFwVersion;
        }

        private static bool IsSatelliteProvisioned(Satellite satellite)
        {
            return satellite.Status == Device.DeviceStatus.Provisioned;
        }

        private static bool IsSatelliteReady(Satellite satellite)
        {
            return satellite.Status == Device.DeviceStatus.Provisioned;
        }

        private static bool IsKeypadProvisionedWithThirdPartyIO(Keypad keypad)
        {
            return keypad.Status == Device.DeviceStatus.Provisioned && keypad.HasThirdPartyIO;
        }

        /// <summary>
        /// Non-lamp devices pass unless they are USB devices, and a Lamp passes only when its
        /// LampType is not Linear. For example, a Keypad passes, a Linear Lamp fails, and any other
        /// Lamp passes.
        /// </summary>
        private static bool IsSupportedLamp(Device device)
        {
            return !(device is UsbDevice)
                && (!(device is Lamp) || (device as Lamp).LampType != LampKind.Linear);
        }

        private static bool IsVirtualDevice(Device device)
        {
            return device.IsVirtual;
        }

        /// <summary>
        /// Applies the same lamp and USB rule as IsSupportedLamp and also rejects SatelliteCloud
        /// instances.
        /// </summary>
        private static bool IsLocalNonLegacyDevice(Device device)
        {
            return !(device is SatelliteCloud)
                && !(device is UsbDevice)
                && (!(device is Lamp) || (device as Lamp).LampType != LampKind.Linear);
        }

        /// <summary>
        /// A SatelliteCloud counts as empty when every device on its Network is itself a cloud or a
        /// USB device, including a network with no devices. Any other device type returns false
        /// without reading Network.
        /// </summary>
        private static bool IsEmptySatelliteCloud(Device device)
        {
            if (device is SatelliteCloud)
            {
                return !device.Network.Devices.Any(IsNonCloudNonUsbDevice);
            }

            return false;
        }

        private static bool IsNonCloudNonUsbDevice(Device device)
        {
            return !(device is SatelliteCloud) && !(device is UsbDevice);
        }

        private static bool IsNotUsbDevice(Device device)
        {
            return !(device is UsbDevice);
        }

        /// <summary>
        /// The FlagMessage goes out before NotifyLocationSelected runs.
        /// </summary>
        private void RefreshNetworkAndNotify()
        {
            this.messenger.Send(new MessageDefinitions.FlagMessage());
            this.NotifyLocationSelected();
        }

        /// <summary>
        /// IsNetworkActive and IsNetworkOnline apply the identical Active status test.
        /// </summary>
        private static bool IsNetworkActive(Network network)
        {
            return network.Status == Network.NetworkStatus.Active;
        }

        private static bool IsNetworkOnline(Network network)
        {
            return network.Status == Network.NetworkStatus.Active;
        }

        private static bool IsSupportedLampDevice(Device device)
        {
            return !(device is UsbDevice)
                && (!(device is Lamp) || (device as Lamp).LampType != LampKind.Linear);
        }

        private void BroadcastRefresh()
        {
            this.messenger.Send(new MessageDefinitions.FlagMessage());
        }

        private static bool IsNotSatelliteCloud(Device device)
        {
            return !(device is SatelliteCloud);
        }

        private static DateTime GetDeviceCreatedAt(Device device)
        {
            return device.CreatedAt;
        }

        private void RefreshStatusAsync2()
        {
            this.CheckCommunicationAsync(false);
        }

        /// <summary>
        /// Each gate that shows a dialog returns before any messages are registered or dongle work
        /// starts.
        /// </summary>
        public async Task RefreshAsync()
        {
            // Set before the gates, so it is already true when either early return leaves the
            // method.
            this.isBusy = true;

            // Sync is tested first, so when a sync and an upgrade are both required, only the sync
            // dialog is shown.
            if (this.location.SyncStatus == LocationSyncStatus.SyncDownRequired)
            {
                Action syncRequiredAction = this.RefreshAndBroadcastChange;

                GeneralErrorViewModel errorViewModel = new GeneralErrorViewModel(
                    this.messenger,
                        "Sync Required",
                        "You must sync this installation before continuing. Please make sure you have an Internet connection and successfully sync.",
                        string.Empty,
                        syncRequiredAction);

                // Pop The Error Message
                this.messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = errorViewModel });

                return;
            }

            if (this.location.SoftwareUpgradeRequired)
            {
                Action upgradeRequiredAction = this.RefreshAndBroadcastSoftwareUpgrade;

                GeneralErrorViewModel errorViewModel = new GeneralErrorViewModel(
                    this.messenger,
                        "Software Upgrade Required",
                        "You must upgrade to the latest version of Design Studio to edit this installation.",
                        string.Empty,
                        upgradeRequiredAction);

                this.messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = errorViewModel });

                return;
            }

            this.RegisterMessages();
            // Cleared on every refresh before communication is checked again.
            this.IsOutOfRangeOfInstallation = false; // Reset

            // For locations that are not multipan capable, multipan is suspended and a new
            // DongleSession is started before the Zigbee prompt is created for the same
            // multipanSupport instance.
            if (!this.location.IsMultipanCapable)
            {
                this.multipanSupport.SuspendMultipan();
                this.multipanSupport.StartSession(new DongleSession());

                var zigbeePrompt = await this.navigationService.StartZigbeeAsync(this.multipanSupport);

                this.zigbeePromptViewModel = zigbeePrompt;

                // Show the zigbee prompt
                this.messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = this.zigbeePromptViewModel });

                // The prompt is already visible while the dongle is polled. The disconnect and
                // connecting handlers are attached only after this poll completes, so events
                // raised during polling do not reach them.
                await this.zigbeePromptViewModel.PollDongleAsync();

                this.messenger.Send(new MessageDefinitions.FlagMessage());

                // add event handler here
                this.multipanSupport.DongleRemoved += this.OnDongleDisconnected;
                this.multipanSupport.DongleDisconnected += this.OnDongleDisconnected;
                this.multipanSupport.Connecting += this.OnConnecting;
            }

            // This first check passes true. A second check with false runs further down, but only
            // for installations that are not secure and that LocationRules says require a secure
            // bridge.
            await this.CheckCommunicationAsync(true);

            // Settings are validated after communication has been checked, and before the
            // location-change handler and the publish handler are attached.
            LocationRules.ValidateSettings(this.location);

            // Register For Location Change Event
            this.messenger.Register<MessageDefinitions.LocationChangedMessage>(this, this.ReleaseDevice);

            this.publishViewModel.ReplaceCompleted += this.HandlePublish;

            this.CheckFirmwarePropagation();

            this.sidebarService.Refresh();

            if (this.location.IsSecureInstallation == false
                  && LocationRules.RequiresSecureBridge(this.location))
            {
                await this.CheckCommunicationAsync(false);
            }

            // Bindings are notified only after all the checks, so CurrentLocation and HeaderString
            // are re-read once the state is final.
            this.RaisePropertyChanged<Location>(() => this.CurrentLocation);
            this.RaisePropertyChanged<string>(() => this.HeaderString);

            // Ends by moving to the Organization tab, awaited so that RefreshAsync completes only
            // after that step finishes.
            await this.HandleStepAsync(DetailTab.Organization);
        }
    }
}
