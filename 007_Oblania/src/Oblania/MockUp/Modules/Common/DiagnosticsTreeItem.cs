using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.Common {
    /// <summary>
    /// Tree entry for the diagnostics view. It cannot be renamed, its subheader always follows the
    /// device type, and it can ask for a publish, raise an alert, make the device identify itself
    /// or reset the satellite of a linear alert.
    /// </summary>
    public class DiagnosticsTreeItem : DeviceTreeItem {
        private HashSet<Device> _selectedDevices;
        private string _publishError;
        private bool _showFindMeButton;
        private ICommand _findMeCommand;
        private ICommand _alertClickedCommand;

        public event Action<DeviceItemViewModel> PublishRequested;
        public event Action<DiagnosticsItemViewModel> AlertRaised;

        private void FindMe(object obj) {
            // Find-me goes through the publish path: it creates a DeviceItemViewModel for this
            // item and hands it to PublishRequested subscribers.
            RequestPublish();
        }
        private void OnAlertClicked(object obj) {
            RaiseAlert();
        }

        /// <summary>
        /// Each call builds a new view model. With no subscribers the event is skipped and the view
        /// model is dropped.
        /// </summary>
        private async void RequestPublish() {
            DeviceItemViewModel viewModel = new DeviceItemViewModel(this._messenger, this);
            OnPublishRequested(viewModel);
        }

        private async void RaiseAlert() {
            DiagnosticsItemViewModel viewModel = new DiagnosticsItemViewModel(this._messenger, this);
            OnAlertRaised(viewModel);
        }

        private void OnPublishRequested(DeviceItemViewModel viewModel) {
            PublishRequested?.Invoke(viewModel);
        }

        private void OnAlertRaised(DiagnosticsItemViewModel viewModel) {
            AlertRaised?.Invoke(viewModel);
        }

        public HashSet<Device> SelectedDevices
        {
            get => _selectedDevices;
            set
            {
                _selectedDevices = value;
                RaisePropertyChanged(() => SelectedDevices);
            }
        }

        /// <summary>
        /// The setter ignores what it is given, so a base class or binding that assigns SubHeader
        /// cannot change the device type text.
        /// </summary>
        public override string SubHeader {
            get => Device.GetDeviceTypeText();
            set {
                return;
            }
        }

        public string PublishError {
            get => _publishError;
            set {
                // Raises PropertyChanged only when the text really changes, which avoids repeated
                // UI updates.
                if (value != this._publishError) {
                    this._publishError = value;
                    RaisePropertyChanged(() => this.PublishError);
                }
            }
        }

        public bool ShowFindMeButton {
            get => _showFindMeButton;
            set
            {
                if (this._showFindMeButton != value)
                {
                    this._showFindMeButton = value;
                    RaisePropertyChanged(() => this.ShowFindMeButton);
                }
            }
        }

        public ICommand FindMeCommand => _findMeCommand;

        public ICommand AlertClickedCommand => _alertClickedCommand;

        /// <summary>The open installation's connection, as the base item was handed it.</summary>
        private AppContext Context { get; }

        public DiagnosticsTreeItem(IMessenger messenger, Device device, AppContext appContext, FilterableTreeItem parent,
                        bool registerForUpdates = true)
                    : base(messenger, device, appContext, parent, registerForUpdates, 30) {
            // Starts as an empty set, so SelectedDevices is never null until a caller assigns one.
            _selectedDevices = new HashSet<Device>();
            Context = appContext;
            IsEditable = false;
            // The find-me button starts visible when the location is multipan capable, the device
            // is a lamp, or it is a satellite with at least one emitter group.
            this._showFindMeButton = device.Location.IsMultipanCapable || device is Lamp || (device is Satellite && (device as Satellite).AllEmitterGroups.Count() > 0);

        }

        public override async Task RefreshAsync() {
            await base.RefreshAsync();
            // The commands exist only after the first RefreshAsync; until then FindMeCommand and
            // AlertClickedCommand return null. Each refresh replaces them with new instances.
            _findMeCommand = new RelayCommand(FindMe);
            _alertClickedCommand = new RelayCommand(OnAlertClicked);
        }

        public static string DiagnosticItemsCategory => "DiagnosticItems";

        /// <summary>
        /// Asks the conjure manager to make the physical device show where it is.
        /// </summary>
        public async Task IdentifyAsync() {
            await Context.ConjureManager.IndicateLocation(this.Device);
        }

        /// <summary>
        /// Resets the satellite of a linear alert (the item's satellite, or the satellite a linear
        /// hangs on): its linears discovered and counted again and its lamps published again.
        /// </summary>
        public async Task ResetAsync() {
            await Context.SystemController.ProvisionFakeDevice(Device as Satellite ?? ((Lamp)Device).Satellite);
        }
    }
}
