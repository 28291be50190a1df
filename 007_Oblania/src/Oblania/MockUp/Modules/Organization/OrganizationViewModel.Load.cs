/*
 * Builds and tears down the organization screen's view model. Load creates child view models
 * through the factory, wires their events, creates the relay commands, reloads the data, and then
 * subscribes to six messenger message types. Each message handler passes the message to a small
 * filter object and triggers a refresh only when some item in the group tree matches it. Cleanup
 * undoes those six subscriptions and cleans up the group tree and the two selections. The command
 * handlers only forward to members defined elsewhere in the class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Messaging;

using Oblania.MockUp.Modules.Common;

using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
	    /// <summary>
	    /// Steps run in sequence across the awaits, so the messenger handlers are registered only
	    /// after ReloadAsync has finished.
	    /// </summary>
	    public async void Load()
	    {
		    _locationViewModel = await _viewModelFactory.CreateLocationViewModelAsync(_context, _location);
		    // Any state change in the location view model goes through ResetAddDevicesState, which
		    // refreshes the view and recomputes CanAddDevices.
		    _locationViewModel.StateChanged += ResetAddDevicesState;
		    _locationViewModel.SetPersistenceService(_persistenceService);

		    _detailsViewModel = await _viewModelFactory.CreateDetailsViewModelAsync(_context);

		    _cancelProvisioningCommand = new RelayCommand(ExecuteCancelProvisioning);
		    // Only Refresh and Save get a can-execute predicate, reading _canRefresh and _canSave.
		    // The other commands can always execute.
		    _refreshCommand = new RelayCommand(ExecuteRefresh, CanExecuteRefresh);
		    _saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave);
		    _closeCommand = new RelayCommand(ExecuteClose);
		    _resetCommand = new RelayCommand(ExecuteReset);
		    _addSubGroupsCommand = new RelayCommand(ExecuteAddSubGroups);
		    _addGroupCommand = new RelayCommand(ExecuteAddGroup);
		    _addVirtualDeviceCommand = new RelayCommand(ExecuteAddVirtualDevice);
		    _removeDeviceCommand = new RelayCommand(ExecuteRemoveDevice);
		    _addDeviceCommand = new RelayCommand(ExecuteAddDevice);

		    _wiredHubProvisioningViewModel = await _viewModelFactory.CreateWiredHubProvisioningViewModelAsync();

		    // The same factory method is called twice, so the template tree and the device tree
		    // are separate instances with different selection handlers.
		    _templateTreeViewModel = await _viewModelFactory.CreateFilterableTreeViewModelAsync();
		    _templateTreeViewModel.SelectionChanged += UpdateTreeState;

		    _deviceTreeViewModel = await _viewModelFactory.CreateFilterableTreeViewModelAsync();
		    _deviceTreeViewModel.SelectionChanged += UpdateCanAddVirtualDevice;

		    await ReloadAsync();

		    // Each registration here must match an Unregister in Cleanup with the same message
		    // type and handler, or the messenger keeps delivering that message to this instance.
		    _messenger.Register<MessageDefinitions.GroupRemovedMessage>(this, OnGroupMessage);
		    _messenger.Register<MessageDefinitions.GroupChangedMessage>(this, OnDeviceMessage);
		    _messenger.Register<MessageDefinitions.AnalogIoConfigurationMessage>(this, OnLocationMessage);
		    _messenger.Register<MessageDefinitions.DimmerMessage>(this, OnKeypadMessage);
		    _messenger.Register<MessageDefinitions.DmxOutFixtureMessage>(this, OnControllerMessage);
		    _messenger.Register<MessageDefinitions.DeviceRemovedMessage>(this, OnSupportsDSChanged);

		    // For example, a multipan-capable location gets "Finish this Hub" and any other
		    // location gets "Finish".
		    _finishButtonText = _location.IsMultipanCapable ? "Finish this Hub" : "Finish";

		    IsProvisioning = false;
	    }
	    
	    private async void PostLoad()
	    {
		    // The _isLoaded flag makes PostLoad run once. Later calls return before touching any
		    // state.
		    if(_isLoaded)
			    return;
		    
		    _isLoaded = true;
		    // The add-virtual-devices tab is hidden only when the compatibility type is
		    // OblaniaWithHomeworksQS.
		    ShowAddVirtualDevicesTab = _location.CompatibilityType != LocationMetaData.CompatibilityTypes.OblaniaWithHomeworksQS;
		    if(_location.IsMultipanCapable)
			    DoAutoExpand();

		    UpdateShowAddDevicesPopup();

		    ReloadDevicesAsync();
		    _locationViewModel.RefreshSatelliteClouds();
		    IsProvisioning = false;
	    }
	    
	    private async Task AddNewGroup()
	    {
		    // When the location cannot take another group, the limit dialog is shown and no group
		    // is created.
		    if (!Location.CanAddNewGroup())
		    {
			    _dialogService.ShowGroupLimitReached(_location);
			    return;
		    }

		    await CreateNewGroupAsync();
	    }


        private void UpdateTreeState()
        {
            // The selected items come from _groupSelection and the enabled items from _groupTree.
            // Both are passed on together.
            IEnumerable<FilterableTreeItem> selectedItems = _groupSelection.GetItems();
            IEnumerable<FilterableTreeItem> enabledItems = _groupTree.GetItems();

            UpdateAddGroupState(selectedItems, enabledItems);
        }

        private void UpdateReachedLimitState(IEnumerable<FilterableTreeItem> treeItems)
        {
            // With the default compatibility type or no Zigbee network, _canSave is left as it
            // was.
            if (_location.CompatibilityType != default(LocationMetaData.CompatibilityTypes) && _hasZigbeeNetwork)
            {
                // _canSave is first set to true, and after the Zigbee limit check it is ANDed with
                // "no tree item has group children". A single item with group children therefore
                // disables the Save command through CanExecuteSave.
                _canSave = true;

                CheckZigbeeDeviceLimit();

                _canSave = _canSave && !treeItems.Any(HasGroupChildren);
            }
        }

        /// <summary>
        /// A filter object carries the message, and Any asks it about each group tree item. A
        /// refresh happens only if at least one item matches; otherwise the message is ignored.
        /// </summary>
        private void OnGroupMessage(MessageDefinitions.GroupRemovedMessage m)
        {
            FindSelectedGroupFilter filter = new FindSelectedGroupFilter();
            filter.Message = m;

            if (_groupTree.GetItems().Any(filter.MatchesSelectedGroup))
            {
                RefreshAsync();
            }
        }

        /// <summary>
        /// Same pattern as OnGroupMessage, applied to group-changed messages.
        /// </summary>
        private void OnDeviceMessage(MessageDefinitions.GroupChangedMessage m)
        {
            DeviceMessageHandler filter = new DeviceMessageHandler();
            filter.Message = m;

            if (_groupTree.GetItems().Any(filter.MatchesGroupTreeItem))
            {
                RefreshAsync();
            }
        }

        private void OnLocationMessage(MessageDefinitions.AnalogIoConfigurationMessage m)
        {
            LocationMessageHandler filter = new LocationMessageHandler();
            filter.Message = m;

            if (_groupTree.GetItems().Any(filter.MatchesMode))
            {
                RefreshAsync();
            }
        }

        private void OnKeypadMessage(MessageDefinitions.DimmerMessage m)
        {
            DimmerTreeItemFilter filter = new DimmerTreeItemFilter();
            filter.Message = m;

            if (_groupTree.GetItems().Any(filter.MatchesDimmerLevel))
            {
                RefreshAsync();
            }
        }

        private void OnControllerMessage(MessageDefinitions.DmxOutFixtureMessage m)
        {
            ControlTreeItemFilter filter = new ControlTreeItemFilter();
            filter.Message = m;

            if (_groupTree.GetItems().Any(filter.MatchesControl))
            {
                RefreshAsync();
            }
        }

        /// <summary>
        /// The view is refreshed first, then CanAddDevices is recomputed from the current group
        /// tree.
        /// </summary>
        private void ResetAddDevicesState()
        {
            RefreshAsync();

            // Adding devices is blocked only when the compatibility type is non-default and the
            // tree holds a root group item. For example, with the default type the flag becomes
            // true even if root items exist.
            if (_location.CompatibilityType != default(LocationMetaData.CompatibilityTypes) && _groupTree.GetItems().Any(IsRootGroupItem))
            {
                CanAddDevices = false;
                return;
            }

            CanAddDevices = true;
        }

        /// <summary>
        /// Unsubscribing all six message types before cleaning the child views stops message
        /// handlers from running against views that have already been cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            _messenger.Unregister<MessageDefinitions.GroupRemovedMessage>(this, OnGroupMessage);
            _messenger.Unregister<MessageDefinitions.GroupChangedMessage>(this, OnDeviceMessage);
            _messenger.Unregister<MessageDefinitions.AnalogIoConfigurationMessage>(this, OnLocationMessage);
            _messenger.Unregister<MessageDefinitions.DimmerMessage>(this, OnKeypadMessage);
            _messenger.Unregister<MessageDefinitions.DmxOutFixtureMessage>(this, OnControllerMessage);
            _messenger.Unregister<MessageDefinitions.DeviceRemovedMessage>(this, OnSupportsDSChanged);
            _groupTree.Cleanup();
            _deviceSelection.Cleanup();
            _virtualDeviceSelection.Cleanup();
            base.Cleanup();
        }

        /// <summary>
        /// The command handlers below ignore their parameter and forward to the matching action.
        /// </summary>
        private void ExecuteCancelProvisioning(object n)
        {
            StopProvisioning(false);
        }

        private void ExecuteRefresh(object n)
        {
            Refresh();
        }

        private bool CanExecuteRefresh(object f)
        {
            return _canRefresh;
        }

        private void ExecuteSave(object n)
        {
            Save();
        }

        private bool CanExecuteSave(object f)
        {
            return _canSave;
        }

        private void ExecuteClose(object n)
        {
            Close();
        }

        private void ExecuteReset(object n)
        {
            Reset();
        }

        private void ExecuteDiagnostics(object n)
        {
            ExecuteDiagnosticsCommand();
        }

        private void ExecuteAddGroup(object n)
        {
            AddGroup();
        }

        private void ExecuteAddVirtualDevice(object n)
        {
            AddVirtualDevice();
        }

        private void ExecuteRemoveDevice(object n)
        {
            RemoveDevice();
        }

        private void ExecuteAddDevice(object n)
        {
            AddDevice();
        }

        /// <summary>
        /// FlagMessage is sent to other messenger subscribers before this view reloads its own
        /// tree.
        /// </summary>
        private void FinishAndRefresh()
        {
            _messenger.Send(new MessageDefinitions.FlagMessage());
            ReloadTree();
        }

    }
}
