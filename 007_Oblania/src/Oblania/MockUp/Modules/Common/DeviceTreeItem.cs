/*
 * Represents a provisioned device as a selectable, checkable, renamable tree item that drives
 * identify on the device and reports progress through three bindable flags. Selection and checking
 * share one rule set: a selected item runs a one-shot identify, a checked but unselected item runs
 * a continuous one, and an item that is neither stops identify. Requests go through the connection
 * in _appContext. Renames are broadcast as DeviceUpdatedMessage, which each instance also listens
 * for, so every item for the same device refreshes its name.
 */
#region Using Directives

using GalaSoft.MvvmLight.Messaging;

using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;

using System;
using System.Linq;
using System.Collections.Generic;

#endregion Using Directives

#pragma warning disable 649

namespace Oblania.MockUp.Modules.Common
{
    public class DeviceTreeItem : FilterableTreeItem
    {
        protected IMessenger _messenger;
        private Device _device;
        /// <summary>
        /// When false, selection changes leave identify alone, and only IsChecked starts or stops
        /// it.
        /// </summary>
        private bool _identifyOnSelect;
        /// <summary>
        /// Passed unchanged to each StartIdentifyAsync call; the constructor defaults it to 30.
        /// </summary>
        private ushort _identifyTimeout;
        private bool _isChecked;
        private bool _showCheckBox;
        private bool _identifyFailed;
        private bool _identifying;
        private bool _identifySucceeded;
        // The open installation's connection the identify calls go through, and the item's selection.
        private AppContext _appContext;
        private bool _isSelected;

        public Device Device
        {
            get { return _device; }
        }

        public bool IdentifyOnSelect
        {
            get { return _identifyOnSelect; }
        }

        public bool ShowCheckBox
        {
            get { return _showCheckBox; }
            set
            {
                if (value != ShowCheckBox)
                {
                    _showCheckBox = value;
                    RaisePropertyChanged(() => ShowCheckBox);
                }
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            // Acts on every assignment, even an unchanged one, so setting true again restarts
            // continuous identify. Unchecking a selected item falls back to one-shot identify;
            // unchecking an unselected one stops it.
            set
            {
                _isChecked = value;
                if (value)
                {
                    RunIdentify(true);
                }
                else
                {
                    if (_isSelected)
                    {
                        RunIdentify(false);
                    }
                    else
                    {
                        ClearIdentify();
                    }
                }
                RaisePropertyChanged(() => IsChecked);
            }
        }

        public override bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Only a real change acts. For example, deselecting a checked item switches it
                // from one-shot to continuous identify.
                if (value != _isSelected)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                    if (_identifyOnSelect)
                    {
                        if (_isSelected)
                        {
                            RunIdentify(false);
                        }
                        else if (_isChecked)
                        {
                            RunIdentify(true);
                        }
                        else
                        {
                            ClearIdentify();
                        }
                    }

                    // Leaving selection also ends any rename in progress.
                    if (IsEditing && !_isSelected)
                    {
                        IsEditing = false;
                    }

                    // An exception from selection-change listeners is logged and swallowed, so the
                    // new selection state stays set.
                    try
                    {   
                        RaiseSelectionChanged();
                    }
                    catch (Exception)
                    {
                        AppLog.Instance.Info("Why is it de-selecting something when the install is deleted?");
                    }
                }
            }
        }

        public bool IdentifySucceeded
        {
            get
            {
                return _identifySucceeded;
            }

            set
            {
                if (value != _identifySucceeded)
                {
                    _identifySucceeded = value;
                    RaisePropertyChanged(() => IdentifySucceeded);
                }
            }
        }

        public virtual bool IdentifyFailed
        {
            get
            {
                return _identifyFailed;
            }

            set
            {
                if (value != _identifyFailed)
                {
                    _identifyFailed = value;
                    RaisePropertyChanged(() => IdentifyFailed);
                }
            }
        }

        public virtual bool Identifying
        {
            get
            {
                return _identifying;
            }

            set
            {
                if (value != _identifying)
                {
                    _identifying = value;
                    RaisePropertyChanged(() => Identifying);
                }
            }
        }

        public override string DisplayName
        {
            get
            {
                return _device.Name;
            }

            set
            {
                // Null, empty or unchanged names are ignored. The new name is checked against
                // other devices of the same DeviceType at the same location, and
                // CreateAllowedNameFromTemplate's result is what is stored.
                if (value != null && value != "" && value != _device.Name)
                {
                    _device.Name = StringHelpers.CreateAllowedNameFromTemplate(value, _device.Location.ProvisionedDevices.Where(other => !other.Equals(_device) && other.DeviceType == _device.DeviceType).Select(other => other.Name), true);
                    // Every registered DeviceTreeItem receives this, this one included.
                    _messenger.Send(new MessageDefinitions.DeviceUpdatedMessage { Tag = this, Device = _device });

                }
            }
        }
        #region Identify

        public virtual bool IsRenamable
        {
            get 
            {
                return false;
            }
        }

        public override IEnumerable<string> OwnSearchTerms
        {
            get
            {
                // A set, so a serial number equal to the name is kept once.
                var terms = new HashSet<string>();
                
                // A missing name is written onto the device but not added in this pass, so only
                // later calls include it.
                if (_device.Name != null) terms.Add(_device.Name);
                else _device.Name = "Default No Name";

                if (_device.SerialNumber != null) terms.Add(_device.SerialNumber);

                if (SubHeader != null) terms.Add(SubHeader);
                else throw new System.Exception("display type is null");
                return terms;
            }
        }

        public void UpdateRemarks(Location location)
        {
            // Unsupported, Incompatible and Linear each set a remark, while Asic and any other
            // result leave Remarks unchanged.
            switch (CompatibilityChecker.GetCompatibility(Device))
            {
                default:
                    return;

                case IdentifyCompatibility.Unsupported:
                    Remarks = "Requires Updated Firmware";
                    return;

                case IdentifyCompatibility.Incompatible:
                    Remarks = "Incompatible Device";
                    return;

                case IdentifyCompatibility.Linear:
                    Remarks = "Incompatible Linear";
                    break;

                case IdentifyCompatibility.Asic:
                    break;
            }
        }

        #endregion Identify

        /// <summary>
        /// The setter that runs for SubHeader is the most derived override despite the cast, so a
        /// subclass whose setter does nothing keeps its own text.
        /// </summary>
        public DeviceTreeItem(IMessenger messenger, Device device, AppContext context, FilterableTreeItem parent, bool identifyOnSelect = true, ushort identifyTimeout = 30)
        : base(parent, false)
        {
            _messenger = messenger;
            _device = device;
            _appContext = context;
            _identifyOnSelect = identifyOnSelect;
            _identifyTimeout = identifyTimeout;
            if (device != null)
            {
                ((FilterableTreeItem)this).SubHeader = device.GetDeviceTypeText();
            }
            IsEditable = true;
            _messenger.Register<MessageDefinitions.DeviceUpdatedMessage>(
                this,
                OnDeviceUpdated);
        }

        private void OnDeviceUpdated(MessageDefinitions.DeviceUpdatedMessage message)
        {
            // Matched with Equals, so a rename made from any item for this device refreshes this
            // one too.
            if (message.Device != null && message.Device.Equals(_device))
            {
                RaisePropertyChanged(() => DisplayName);
            }
        }
        #region Methods

        /// <summary>
        /// async void means callers neither wait nor catch. Failures from StartIdentifyAsync are
        /// caught below and counted as false. continuous picks ytwvjtnfhv, otherwise ytwvjtnfhu.
        /// </summary>
        public async void RunIdentify(bool continuous = false)
        {
            IdentifyFailed = false;
            IdentifySucceeded = false;
            Identifying = true;
            bool value = false;

            try
            {
                value = continuous 
                ? await _appContext.IdentifyLight.StartIdentifyAsync(_device, _identifyTimeout, IdentifyOptions.ytwvjtnfhv) 
                : await _appContext.IdentifyLight.StartIdentifyAsync(_device, _identifyTimeout, IdentifyOptions.ytwvjtnfhu);
            }
            catch
            {
                value = false;
            }
            
            // Set identify information 
            Identifying = false;
            // A result is shown only while selected, or always for a PublishRetryTreeItem. For
            // example, a checked, unselected item whose continuous identify returns true ends with
            // all three flags false.
            IdentifySucceeded = (this is PublishRetryTreeItem || _isSelected) && value;
            IdentifyFailed = ((this is PublishRetryTreeItem || _isSelected) && !value);
        }

        private async void ClearIdentify()
        {
            // Flags are reset before the stop request, so the display clears at once, and a failed
            // stop is ignored.
            IdentifyFailed = false;
            IdentifySucceeded = false;
            Identifying = false;

            try
            {
                await _appContext.IdentifyLight.StopIdentifyAsync(_device);
            }
            catch
            {
                
            }
        }
        #endregion Methods
    }
}
