/*
 * Lets the user choose a provisioned hub (satellite cloud) of a location as the target for device
 * discovery, in a dialog that can start on a prompt and then switch to the hub selector.
 * SatelliteCloudItem wraps each cloud with a display label such as its name and device count. The
 * N4SelectorViewModel constructor fills the combo box list from the location, preselects the first
 * entry and enables OK only when an entry exists. InitializeAsync creates the OK, Cancel and Yes
 * commands. ShowDialogAsync then sends the view model through the messenger and completes when OK
 * (Acknowledged) or Cancel (Confirmed) runs. Yes does not close the dialog; it only reveals the
 * selector.
 */
using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// Combo box entry for a satellite cloud, showing its name and device count.
/// </summary>
public class SatelliteCloudItem
{
    private SatelliteCloud _satelliteCloud;

    private string _displayString;

    public SatelliteCloud SatelliteCloud
    {
        get
        {
            return this._satelliteCloud;
        }

        set
        {
            this._satelliteCloud = value;
        }
    }

    public string DisplayString
    {
        get
        {
            return this._displayString;
        }

        set
        {
            this._displayString = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SatelliteCloudItem" /> class.
    /// </summary>
    public SatelliteCloudItem(SatelliteCloud satelliteCloud)
    {
        this.SatelliteCloud = satelliteCloud;
        string deviceStr = "devices";
        // Chooses the singular only for exactly one device: three devices give "Kitchen (3 devices
        // on network)", one gives "Kitchen (1 device on network)" and zero gives "Kitchen (0
        // devices on network)".
        if (satelliteCloud.Network.ProvisionedZigbeeDevices.Count() == 1)
        {
            deviceStr = "device";
        }

        // Count() is called again here, so the provisioned device sequence is enumerated twice per
        // item; satelliteCloud and its Network must be non-null or the constructor throws.
        string deviceCountStr = " (" + satelliteCloud.Network.ProvisionedZigbeeDevices.Count().ToString() + " " + deviceStr + " on network)";
        this.DisplayString = satelliteCloud.Name + deviceCountStr;
    }
}

namespace Oblania.MockUp.Modules.Organization
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using Oblania.Data.Entities;

    /// <summary>
    /// ViewModel for the hub selector dialog.
    /// </summary>
    public class N4SelectorViewModel : ViewModelBase, IViewModel, IDialogViewModel
    {
        /// <summary>
        /// Set by each ShowDialogAsync call to complete that call's task source; null before the
        /// first call, so OK and Cancel do nothing until then.
        /// </summary>
        private Action CloseActionAffirmative;

        private Action CloseActionNegative;

        private ICommand _closeActionNegativeCommand;

        private ICommand _closeActionAffirmativeCommand;

        /// <summary>
        /// Backs YesCommand, which switches the dialog to the hub selector instead of closing it.
        /// </summary>
        private ICommand _closeActionYesCommand;

        private readonly GalaSoft.MvvmLight.Messaging.IMessenger Messenger;

        private Data.Entities.Location _location;

        private string _titleString = string.Empty;

        private string _messageString = string.Empty;

        private string _cancelButtonName = string.Empty;

        private string _okButtonName = string.Empty;

        private List<SatelliteCloudItem> _availableSatelliteClouds;

        private bool _showN4Selector;

        /// <summary>
        /// Holds the combo box choice; it stays null when the location has no provisioned cloud.
        /// </summary>
        private SatelliteCloudItem _selectedSatelliteCloudComboBoxItem;

        private int _deviceDiscoveryRange;

        private bool _okButtonEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="N4SelectorViewModel" /> class.
        /// </summary>
        public N4SelectorViewModel(Oblania.Data.Entities.Location location, GalaSoft.MvvmLight.Messaging.IMessenger messenger, bool showN4Hubs, DiscoveryRange discoveryRange)
        {
            this._location = location;
            this.Messenger = messenger;
            this.TitleString = "Select Hub to Add Devices";
            this.MessageString = "Devices will be added to this hub's wireless network.";
            this.OkButtonName = "Find Devices";
            this.CancelButtonName = "Cancel";
            this.DeviceDiscoveryRange = (int)discoveryRange;

            // Only provisioned clouds are offered, in the order the location enumerates them; the
            // list is built once here and is not refreshed afterwards.
            this._availableSatelliteClouds = new List<SatelliteCloudItem>();
            foreach (var satelliteCloud in this._location.SatelliteClouds.Where(x => x.IsProvisioned))
            {
                this._availableSatelliteClouds.Add(new SatelliteCloudItem(satelliteCloud));
            }

            var firstSatelliteCloudComboBoxItem = this.
                _availableSatelliteClouds.FirstOrDefault();

            // Preselecting the first entry means SelectedSatelliteCloud can be read at once; with
            // an empty list there is no selection and OK starts disabled.
            if (firstSatelliteCloudComboBoxItem != null)
            {
                this.SelectedSatelliteCloudComboBoxItem = firstSatelliteCloudComboBoxItem;
                this.OkButtonEnabled = true;
            }
            else
            {
                this.OkButtonEnabled = false;
            }

            // The flag is the inverse of the argument, so showN4Hubs = true starts with the
            // selector hidden until YesCommand sets it to true.
            this.ShowN4Selector = !showN4Hubs;
        }

        /// <summary>
        /// Unlike ShowN4Selector, these properties raise no change notification, so later
        /// assignments will not reach an already bound view.
        /// </summary>
        public string MessageString
        {
            get
            {
                return this._messageString;
            }

            set
            {
                this._messageString = value;
            }
        }

        public string TitleString
        {
            get
            {
                return this._titleString;
            }

            set
            {
                this._titleString = value;
            }
        }

        public string CancelButtonName
        {
            get
            {
                return this._cancelButtonName;
            }

            set
            {
                this._cancelButtonName = value;
            }
        }

        public string OkButtonName
        {
            get
            {
                return this._okButtonName;
            }

            set
            {
                this._okButtonName = value;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return this._closeActionNegativeCommand;
            }
        }

        public ICommand OkCommand
        {
            get
            {
                return this._closeActionAffirmativeCommand;
            }
        }

        public ICommand YesCommand
        {
            get
            {
                return this._closeActionYesCommand;
            }
        }

        public List<SatelliteCloudItem> AvailableSatelliteClouds
        {
            get
            {
                return this._availableSatelliteClouds;
            }

            set
            {
                this._availableSatelliteClouds = value;
            }
        }

        public SatelliteCloudItem SelectedSatelliteCloudComboBoxItem
        {
            get
            {
                return this._selectedSatelliteCloudComboBoxItem;
            }

            set
            {
                this._selectedSatelliteCloudComboBoxItem = value;
            }
        }

        /// <summary>
        /// Reads through the selected item without a null check, so it needs a selection; after the
        /// constructor that holds only when at least one provisioned cloud existed.
        /// </summary>
        public SatelliteCloud SelectedSatelliteCloud
        {
            get
            {
                return this.SelectedSatelliteCloudComboBoxItem.SatelliteCloud;
            }
        }

        public int DeviceDiscoveryRange
        {
            get
            {
                return this._deviceDiscoveryRange;
            }

            set
            {
                this._deviceDiscoveryRange = value;
            }
        }

        public bool OkButtonEnabled
        {
            get
            {
                return this._okButtonEnabled;
            }

            set
            {
                this._okButtonEnabled = value;
            }
        }

        /// <summary>
        /// The only property that raises PropertyChanged, which lets YesCommand reveal the selector
        /// while the dialog is open.
        /// </summary>
        public bool ShowN4Selector
        {
            get
            {
                return this._showN4Selector;
            }

            set
            {
                this._showN4Selector = value;
                this.RaisePropertyChanged(() => this.ShowN4Selector);
            }
        }

        /// <summary>
        /// InitializeAsync must have run first, or OkCommand and CancelCommand are null and nothing
        /// can complete the returned task.
        /// </summary>
        public async Task<ConfirmationResult> ShowDialogAsync()
        {
            var tcs = new TaskCompletionSource<ConfirmationResult>();

            // OK maps to Acknowledged and Cancel to Confirmed; the IsCompleted guard ignores any
            // press after the first, since SetResult would otherwise throw.
            this.CloseActionAffirmative = () =>
            {
                if (!tcs.Task.IsCompleted)
                {
                    tcs.SetResult(ConfirmationResult.Acknowledged);
                }
            };

            this.CloseActionNegative = () =>
            {
                if (!tcs.Task.IsCompleted)
                {
                    tcs.SetResult(ConfirmationResult.Confirmed);
                }
            };

            // Sends the view model to the messenger's recipients, which are expected to show the
            // dialog; the method then waits until a close callback sets the result.
            this.Messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage
            {
                ViewModel = this
            });

            return await tcs.Task;
        }

        private void ClosePanelAffirmativeCommand(object parameter)
        {
            if (this.CloseActionAffirmative != null)
            {
                this.CloseActionAffirmative();
            }
        }

        private void ClosePanelNegativeCommand(object parameter)
        {
            if (this.CloseActionNegative != null)
            {
                this.CloseActionNegative();
            }
        }

        /// <summary>
        /// Only reveals the selector and leaves the pending ShowDialogAsync task incomplete.
        /// </summary>
        private void ClosePanelYesCommand(object parameter)
        {
            this.ShowN4Selector = true;
        }

        /// <summary>
        /// Contains no awaits and completes synchronously, creating the three relay commands that
        /// the command properties return.
        /// </summary>
        public async Task InitializeAsync()
        {
            this._closeActionNegativeCommand = new RelayCommand(this.ClosePanelNegativeCommand);
            this._closeActionAffirmativeCommand = new RelayCommand(this.ClosePanelAffirmativeCommand);
            this._closeActionYesCommand = new RelayCommand(this.ClosePanelYesCommand);
        }
    }
}
