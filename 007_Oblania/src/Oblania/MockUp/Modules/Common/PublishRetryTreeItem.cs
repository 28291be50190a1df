/*
 * Shows a device in a publish-retry list as a read-only tree node labelled by its device type,
 * with a bindable publish error and an optional find-me button. The find-me command exists only
 * after a refresh. Invoking it wraps this node in a new DeviceItemViewModel and raises
 * PublishRequested for subscribers to act on.
 */
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;

namespace Oblania.MockUp.Modules.Common
{
    public class PublishRetryTreeItem : DeviceTreeItem
    {
        private HashSet<Device> _allAddressedDevices;
        private string _publishError;
        private bool _showFindMeButton;
        private ICommand _findMeCommand;

        public event Action<DeviceItemViewModel> PublishRequested;

        public HashSet<Device> AllAddressedDevices
        {
            get => _allAddressedDevices;
            set
            {
                _allAddressedDevices = value;
                RaisePropertyChanged(() => AllAddressedDevices);
            }
        }

        public override string SubHeader
        {
            get => Device.GetDeviceTypeText();
            // Writes are discarded, because the sub-header is always derived from the device.
            set { }
        }

        public string PublishError
        {
            get => _publishError;
            set
            {
                // Notifies only on a real change, so setting the same error again causes no UI
                // update.
                if (value != _publishError)
                {
                    _publishError = value;
                    RaisePropertyChanged(() => PublishError);
                }
            }
        }

        public bool ShowFindMeButton
        {
            get => _showFindMeButton;
            set
            {
                if (_showFindMeButton != value)
                {
                    _showFindMeButton = value;
                    RaisePropertyChanged(() => ShowFindMeButton);
                }
            }
        }
        public ICommand FindMeCommand => _findMeCommand;

        public PublishRetryTreeItem(IMessenger messenger, Device device, AppContext runner, FilterableTreeItem parent, bool canAddRemove = true)
            : base(messenger, device, runner, parent, canAddRemove, 30)
        {
            _allAddressedDevices = new HashSet<Device>();

            // Because && binds tighter than ||, the emitter-group check applies only to
            // satellites; a multipan-capable location or a lamp shows the button on its own. The
            // field is set directly, so no change notification is raised during construction.
            IsEditable = false;
            // To determine if we should show the find me button
            _showFindMeButton = device.Location.IsMultipanCapable || device is Lamp ||
                                device is Satellite && ((Satellite)device).AllEmitterGroups.Count() > 0;
        }

        public override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            // The command is created only after a refresh; until RefreshAsync has completed at
            // least once, FindMeCommand returns null, so a bound button is told of the new one.
            _findMeCommand = new RelayCommand(OnFindMe);
            RaisePropertyChanged(() => FindMeCommand);
        }

        public static string PublishRetryItemsKey => "PublishRetryItems";

        /// <summary>
        /// Builds a fresh view model on each request; with no subscriber to PublishRequested, the
        /// click has no effect.
        /// </summary>
        private async void OnFindRequest()
        {
            var viewModel = new DeviceItemViewModel(_messenger, this);
            OnPublishRequested(viewModel);
        }

        private void OnPublishRequested(DeviceItemViewModel viewModel)
        {
            PublishRequested?.Invoke(viewModel);
        }

        private void OnFindMe(object obj)
        {
            OnFindRequest();
        }
    }
}
