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
	    private static bool IsN4Device(Device d)
	    {
		    return d.DeviceType == Oblania.Controller.Controller.DeviceTypes.N4;
	    }
	    private static bool IsNotN4Device(Device d)
	    {
		    return !(d.DeviceType == Oblania.Controller.Controller.DeviceTypes.N4);
	    }
	    
	    private bool IsRootGroupItem(FilterableTreeItem item)
	    {
		    return item is GroupTreeItem && ((item as GroupTreeItem).Group == Location.RootGroup);
	    }
	    
	    public async void Load()
	    {
		    _locationViewModel = await _viewModelFactory.CreateLocationViewModelAsync(_context, _location);
		    _locationViewModel.StateChanged += ResetAddDevicesState;
		    _locationViewModel.SetPersistenceService(_persistenceService);

		    _detailsViewModel = await _viewModelFactory.CreateDetailsViewModelAsync(_context);

		    _cancelProvisioningCommand = new RelayCommand(ExecuteCancelProvisioning);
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

		    _templateTreeViewModel = await _viewModelFactory.CreateFilterableTreeViewModelAsync();
		    _templateTreeViewModel.SelectionChanged += UpdateTreeState;

		    _deviceTreeViewModel = await _viewModelFactory.CreateFilterableTreeViewModelAsync();
		    _deviceTreeViewModel.SelectionChanged += UpdateCanAddVirtualDevice;

		    // Reload runs after the sub-screens and commands exist, and messages are registered
		    // only once it has finished, so no handler fires against a half-built screen.
		    await ReloadAsync();

		    _messenger.Register<MessageDefinitions.GroupRemovedMessage>(this, OnGroupMessage);
		    _messenger.Register<MessageDefinitions.GroupChangedMessage>(this, OnDeviceMessage);
		    _messenger.Register<MessageDefinitions.AnalogIoConfigurationMessage>(this, OnLocationMessage);
		    _messenger.Register<MessageDefinitions.DimmerMessage>(this, OnKeypadMessage);
		    _messenger.Register<MessageDefinitions.DmxOutFixtureMessage>(this, OnControllerMessage);
		    _messenger.Register<MessageDefinitions.DeviceRemovedMessage>(this, OnSupportsDSChanged);

		    _finishButtonText = _location.IsMultipanCapable ? "Finish this Hub" : "Finish";

		    IsProvisioning = false;
	    }
	    
	    private async void PostLoad()
	    {
		    // Guards against running the post-load setup more than once.
		    if(_isLoaded)
			    return;
		    
		    _isLoaded = true;
		    // The virtual-devices tab is hidden only for HomeworksQS-compatible locations.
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
		    // Stops at the location's group limit and tells the user instead of creating a group.
		    if (!Location.CanAddNewGroup())
		    {
			    _dialogService.ShowGroupLimitReached(_location);
			    return;
		    }

		    await CreateNewGroupAsync();
	    }

	    private async Task AddNewSubGroup()
	    {
		    // An empty template selection passes the checks below and adds nothing.
		    var templates = _templateTreeViewModel.GetSelectedItems();
		    var targets = _locationViewModel.GetSelectedTreeItems();
		    if (targets.Count() != 1 || !(targets.First() is GroupTreeItem))
		    {
			    return;
		    }

		    // Reads the selection a second time; this relies on it still being the single group
		    // the check above accepted.
		    var treeView = _locationViewModel.GetSelectedTreeItems().First() as GroupTreeItem;
		    // A target at depth 50 or more gets no sub-groups, so nesting never goes past that
		    // level.
		    if (treeView.Depth >= 50)
		    {
			    return;
		    }

		    var group = treeView.Group;
		    foreach (var template in templates)
		    {
			    var newGroup = _location.CreateNewGroup();
			    // Each template must be a GroupTreeItem; any other selected item makes this cast
			    // null and the dereference throws.
			    newGroup.Descriptors = (template as GroupTreeItem).Group.Descriptors;
			    group.AddSubGroup(newGroup);
			    // The new group is excluded from the name set so its own placeholder name does not
			    // count as a clash; every other group in the location does.
			    newGroup.Name = StringHelpers.CreateAllowedNameFromTemplate((template as GroupTreeItem).Group.Name,
					    newGroup.Location.Groups.Where(x => x != newGroup)
							    .Select(GetGroupName), true);
			    newGroup.AddDescriptor(newGroup.Name);
			    var message = new MessageDefinitions.GroupSelectedMessage();
			    message.Group2 = newGroup;
			    message.Tag = this;
			    _messenger.Send(message);
			    // Children are rebuilt after every template so the tree shows each new group
			    // before the next one is made.
			    await treeView.ReloadChildrenAsync();
			    treeView.IsExpanded = true;
			    treeView.IsSelected = false;
			    // Only the first group child of the target ends up selected, not necessarily the
			    // group just created.
			    var selected  = treeView.Children.FirstOrDefault(IsGroupItem);
			    if (selected != null)
			    {
				    selected.IsSelected = true;
			    }
		    }
	    }
    }
}
