/*
 * Builds the location's tree of groups and devices and turns edits to it into device publishes.
 * LoadTreeAsync fills the tree with the root group, then keypad, satellite and cloud category
 * nodes, and items for provisioned keypads, satellites, controllers and clouds. PasteSelectedAsync
 * gathers the items flagged for copy or move into selections, and ApplyMoveAsync turns those into
 * added and removed group memberships for one publish. DeprovisionSelectedAsync asks the user to
 * confirm, then publishes a reset for the selected devices. Both publish paths log exceptions
 * through persistenceService and send a GeneralErrorViewModel through messenger.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Oblania.MockUp.Common;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Publish;

public partial class LocationViewModel : ViewModelBase, IViewModel
{
	#region Command Execution

	/// <summary>
	/// The paste target is the first selected item, or the root when nothing is selected. A target
	/// that is not a group resolves to its parent group.
	/// </summary>
	public virtual async Task PasteSelectedAsync()
	{
		if (!CanExecutePasteCommand)
			return;

		FilterableTreeItem rootItem = GetRootGroupItem();
		FilterableTreeItem targetItem = rootItem.GetSelectedDescendants().FirstOrDefault();
		if (targetItem == null)
			targetItem = rootItem;

		GroupTreeItem targetGroupItem;
		if (targetItem is GroupTreeItem)
			targetGroupItem = targetItem as GroupTreeItem;
		else
			targetGroupItem = targetItem.Parent as GroupTreeItem;

		IEnumerable<FilterableTreeItem> descendants = rootItem.GetDescendants();
		// These queries are lazy, so the copy and move flags are read when the loops below
		// enumerate them.
		IEnumerable<FilterableTreeItem> copiedItems = descendants.Where(IsCopySelectedFlag);
		IEnumerable<FilterableTreeItem> movedItems = descendants.Where(IsMoveSelectedFlag);

		HashSet<TreeItemSelection> selections = new HashSet<TreeItemSelection>();
		foreach (FilterableTreeItem copiedItem in copiedItems)
			selections.Add(new TreeItemSelection(copiedItem, null, targetGroupItem.Group));
		foreach (FilterableTreeItem movedItem in movedItems)
			selections.Add(new TreeItemSelection(movedItem, (movedItem.Parent as GroupTreeItem).Group, targetGroupItem.Group));

		await ApplyMoveAsync(selections);

		// Once the publish path has run, each moved or copied Lamp or Satellite has its cache
		// cleared so later reads don't use its stale group state.
		foreach (TreeItemSelection selection in selections)
		{
			if (selection.TreeItem is DeviceTreeItem)
			{
				Device device = (selection.TreeItem as DeviceTreeItem).Device;
				if (device is Lamp)
					(device as Lamp).ClearCache();
				if (device is Satellite)
					(device as Satellite).ClearCache();
			}
		}
		// Flags are cleared even when ApplyMoveAsync failed, because it catches its own
		// exceptions.
		ClearSelectionFlags();
	}

	async Task DeprovisionSelectedAsync()
	{
		// Clearing the flags first drops any pending copy or move before the deprovision starts.
		ClearSelectionFlags();

		// Show cursor as busy.
		Mouse.OverrideCursor = Cursors.Wait;
		bool failed = false;
		try
		{
			// Keeps only selectable device items that carry a device, then takes their devices.
			Device[] devices = GetSelectedTreeItems()
				.Where(IsSelectableDeviceItem)
				.Select(AsDeviceItem)
				.Where(HasDevice)
				.Select(GetDevice)
				.ToArray();

			if (devices.Any())
			{
				// Confirm if the user really wants to deprovision the devices.
				DestructiveConfirmationViewModel confirmation = await dialogService.CreateDestructiveConfirmationAsync("Are you sure?", "This process will remove and reset devices to their factory defaults.", "Cancel", "Deprovision", false);
				messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = confirmation });
				// The busy cursor is lifted while the confirmation dialog waits for the user.
				Mouse.OverrideCursor = null;

				if (await confirmation.ConfirmAsync() == ConfirmationResult.Confirmed)
				{
					Mouse.OverrideCursor = Cursors.Wait;

					PublishViewModel publishViewModel = await dialogService.CreatePublishViewModelAsync(location, services, persistenceService);
					// The handler captures the devices array, so DeprovisionDevicesAsync runs on
					// that same set for each status change.
					publishViewModel.StatusChanged += status => DeprovisionDevicesAsync(status, devices);
					messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = publishViewModel });
					Mouse.OverrideCursor = null;

					publishViewModel.BeginPublish("Publishing");
					publishViewModel.PublishText = "Deprovisioning";

					// The location is saved before the publish starts.
					await persistenceService.SaveLocationAsync(location, true);
					// Only physical, non-virtual devices go into the device set sent out, while
					// the full devices array is passed as the second argument.
					await publishViewModel.PublishDevicesAsync(DeviceSetFactory.FromDevices(devices.Where(IsPhysicalNonVirtual)), new HashSet<Device>(devices), false, true, true, true, null, false);
				}
				else
					messenger.Send(new MessageDefinitions.FlagMessage());
			}
			else
				Mouse.OverrideCursor = Cursors.Arrow;
		}
		catch (Exception ex)
		{
			failed = true;
			// The cursor is reset here so a failure does not leave it busy.
			Mouse.OverrideCursor = null;
			persistenceService.CreateExceptionEvent(ex, location, "", null);
		}

		if (failed)
			messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = new GeneralErrorViewModel(messenger) });
	}

	#endregion

	#region Methods

	/// <summary>
	/// Each selection's group lists include ancestors. Example: moving from B to C, where both sit
	/// under root A, gives new {C, A} and old {B, A}. That makes added {C} and removed {B}, so the
	/// shared ancestor A is left alone.
	/// </summary>
	async Task ApplyMoveAsync(IEnumerable<TreeItemSelection> selections)
	{
		bool failed = false;
		try
		{
			HashSet<Device> devices = new HashSet<Device>();
			DeviceSet deviceSet = new DeviceSet();

			foreach (TreeItemSelection selection in selections)
			{
				HashSet<Group> newGroups = new HashSet<Group>();
				HashSet<Group> oldGroups = new HashSet<Group>();

				if (selection.SelectedGroup != null)
				{
					newGroups.Add(selection.SelectedGroup);
					newGroups.UnionWith(selection.SelectedGroup.Ancestors);
				}
				else
					newGroups.Add((GetRootGroupItem() as GroupTreeItem).Group);

				if (selection.ParentGroup != null)
				{
					oldGroups.Add(selection.ParentGroup);
					oldGroups.UnionWith(selection.ParentGroup.Ancestors);
				}

				IEnumerable<Group> addedGroups = newGroups.Except(oldGroups);
				IEnumerable<Group> removedGroups = oldGroups.Except(newGroups);

				// Only lamp wrappers and G2 linear satellites add devices. Other items still reach
				// ApplyMove through selections but publish nothing.
				if (selection.TreeItem is DeviceTreeItemWrapper)
				{
					Lamp lamp = (selection.TreeItem as DeviceTreeItemWrapper).Lamp;
					devices.Add(lamp);
					deviceSet.Merge(DeviceSetFactory.ForGroups(lamp, addedGroups, true));
					deviceSet.Merge(DeviceSetFactory.ForGroups(lamp, removedGroups, false));
				}
				else if (selection.TreeItem is G2LinearTreeItem)
				{
					Satellite satellite = (selection.TreeItem as G2LinearTreeItem).Device as Satellite;
					satellite.ClearCache();
					devices.Add(satellite);
					// A satellite's provisioned lamps are published with it.
					devices.UnionWith(satellite.ProvisionedLamps);
					deviceSet.Merge(DeviceSetFactory.ForGroups(satellite, addedGroups, true));
					deviceSet.Merge(DeviceSetFactory.ForGroups(satellite, removedGroups, false));
				}
			}

			// When no devices are affected, ApplyMove runs at once with a success binding and an
			// empty set, so the tree change still applies without a publish.
			if (devices.Any())
			{
				PublishViewModel publishViewModel = await dialogService.CreatePublishViewModelAsync(location, services, persistenceService);
				// ApplyMove runs from the publish status event, so the tree change follows each
				// reported status.
				publishViewModel.StatusChanged += status => ApplyMove(status, selections);
				messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = publishViewModel });
				publishViewModel.BeginPublish("Publishing");

				await persistenceService.SaveLocationAsync(location, true);
				await publishViewModel.PublishDevicesAsync(deviceSet, devices, false, true, false, true, null, true);
			}
			else
				ApplyMove(new DeviceBinding(PublishStatus.Success, new HashSet<Device>()), selections);
		}
		catch (Exception ex)
		{
			failed = true;
			persistenceService.CreateExceptionEvent(ex, location, "", null);
		}

		if (failed)
			messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = new GeneralErrorViewModel(messenger) });
	}

	/// <summary>
	/// Builds the tree view model and fills it from the location; the whole build is skipped when
	/// the location has no root group.
	/// </summary>
	async Task LoadTreeAsync()
	{
		listViewModel = await dialogService.CreateTreeViewModelAsync();

		listViewModel.UsesScrollBar = true;

		FilterableTreeItem rootNode = listViewModel.RootNode;
		// Subscribes before any children are added, so changes during the build also reach
		// OnTreeChanged.
		rootNode.SelectionChanged += OnTreeChanged;

		Group rootGroup = location.RootGroup;
		if (rootGroup != null)
		{
			GroupTreeItem rootGroupItem = await dialogService.CreateGroupTreeItemAsync(rootGroup, services, rootNode, true, true);
			RaisePropertyChanged(() => HasGroups);
			rootNode.AddChild(rootGroupItem);
			// Group lineage is cached before device items are added and released by
			// ClearGroupCaches at the end of the build.
			CacheGroupLineage();

			// Locations of type OblaniaWithHomeworksQS have no keypad section.
			if (location.CompatibilityType != LocationMetaData.CompatibilityTypes.OblaniaWithHomeworksQS)
			{
				TypeTreeItem keypadTypeItem = await dialogService.CreateTypeTreeItemAsync(KeypadTreeItem.KeypadCategory, rootNode);
				listViewModel.AddNode(keypadTypeItem);

				// Adds a tree item for each provisioned physical keypad under the keypad category.
				foreach (Keypad keypad in location.Keypads.Where(IsProvisionedPhysicalKeypad))
				{
					await DeprovisionKeypadAsync(keypad);
				}
			}

			TypeTreeItem satelliteTypeItem = await dialogService.CreateTypeTreeItemAsync(SatelliteTreeItem.SatellitesKey, rootNode);
			listViewModel.AddNode(satelliteTypeItem);

			HashSet<Group> satelliteGroups = new HashSet<Group>();

			foreach (Satellite satellite in location.Satellites.Where(IsSatelliteProvisioned))
			{
				// Satellite groups are collected across all provisioned satellites and refreshed
				// in one RefreshGroups call.
				satelliteGroups.UnionWith(await GetSatelliteGroupsAsync(satellite));
			}
			RefreshGroups(satelliteGroups, true);

			foreach (DistributedController controller in location.DistributedControllers.Where(IsControllerProvisioned))
			{
				await DeprovisionControllerAsync(controller);
			}

			// The cloud category and its items exist only for multipan-capable locations.
			if (location.IsMultipanCapable)
			{
				TypeTreeItem cloudTypeItem = await dialogService.CreateTypeTreeItemAsync(SatelliteCloudTreeItem.HubCategory, rootNode);
				listViewModel.AddNode(cloudTypeItem);

				foreach (SatelliteCloud cloud in location.SatelliteClouds.Where(IsCloudProvisioned))
				{
					await DeprovisionSatelliteCloudAsync(cloud);
				}
			}

			listViewModel.RaiseAutoCompleteChanged();
			ClearGroupCaches();
			RaisePropertyChanged(() => HasGroups);
		}
	}

	/// <summary>
	/// Attaches a tree item for the group directly under the root group item. Unlike
	/// AddSubGroupAsync, it does not call AddSubGroup on any model group.
	/// </summary>
	async Task<GroupTreeItem> AddGroupAsync(Group group)
	{
		FilterableTreeItem rootItem = GetRootGroupItem();
		GroupTreeItem groupItem = await dialogService.CreateGroupTreeItemAsync(group, services, rootItem, true, true);
		rootItem.AddChild(groupItem);
		RaisePropertyChanged(() => HasGroups);
		return groupItem;
	}

	async Task<GroupTreeItem> AddSubGroupAsync(Group group)
	{
		FilterableTreeItem rootItem = GetRootGroupItem();
		FilterableTreeItem parentItem = rootItem;
		// When the root is not selected and some descendant is, the last selected descendant picks
		// the parent, using the item's parent if it is not a group.
		if (!rootItem.IsSelected && rootItem.GetSelectedDescendants().LastOrDefault() != null)
		{
			FilterableTreeItem selectedItem = rootItem.GetSelectedDescendants().LastOrDefault();
			if (selectedItem is GroupTreeItem)
				parentItem = selectedItem;
			else
				parentItem = selectedItem.Parent;
		}
		(parentItem as GroupTreeItem).Group.AddSubGroup(group);
		// The model group is attached before its tree item is created under the same parent.
		GroupTreeItem groupItem = await dialogService.CreateGroupTreeItemAsync(group, services, parentItem, true, true);
		parentItem.AddChild(groupItem);
		RaisePropertyChanged(() => HasGroups);
		return groupItem;
	}

	/// <summary>
	/// Adds the controller's tree item under the root type item when one exists. Then it refreshes
	/// each group of the controller's dimmer, if the controller has one.
	/// </summary>
	async Task DeprovisionControllerAsync(DistributedController controller)
	{
		FilterableTreeItem typeItem = GetRootTypeItem();
		DistributedControllerTreeItem controllerItem = await dialogService.CreateDistributedControllerTreeItemAsync(controller, services, typeItem, true);
		if (typeItem != null)
			typeItem.AddChild(controllerItem);

		if (controller.Dimmer != null)
		{
			foreach (Group group in controller.Dimmer.Groups)
				RefreshGroupAsync(group, false);
		}
	}

	/// <summary>
	/// Adds the keypad's item under the keypad category and refreshes the keypad's organizational
	/// group when it has one.
	/// </summary>
	async Task DeprovisionKeypadAsync(Keypad keypad)
	{
		FilterableTreeItem typeItem = GetKeypadTypeItem();
		KeypadTreeItem keypadItem = await dialogService.CreateKeypadTreeItemAsync(keypad, services, typeItem, true, 30);
		if (typeItem != null)
			typeItem.AddChild(keypadItem);

		Group organizationalGroup = keypad.OrganizationalGroup;
		if (organizationalGroup != null)
			RefreshGroupAsync(organizationalGroup, false);
	}

	/// <summary>
	/// Adds the satellite's item under the root type item when one exists.
	/// </summary>
	async Task AddSatelliteAsync(Satellite satellite)
	{
		FilterableTreeItem typeItem = GetRootTypeItem();
		SatelliteTreeItem satelliteItem = await dialogService.CreateSatelliteTreeItemAsync(satellite, services, typeItem, true, 30);
		if (typeItem != null)
			typeItem.AddChild(satelliteItem);
	}

	/// <summary>
	/// Adds an item for the cloud under the cloud category when an item was created.
	/// </summary>
	async Task DeprovisionSatelliteCloudAsync(SatelliteCloud cloud)
	{
		FilterableTreeItem typeItem = GetSatelliteCloudTypeItem();
		SatelliteCloudTreeItem cloudItem = await dialogService.CreateSatelliteCloudTreeItemAsync(cloud, services, typeItem, true, false, true, true);
		if (cloudItem != null)
			typeItem.AddChild(cloudItem);
	}

	#endregion
}
