/*
 * Backs the tree view of one location's lighting devices and groups and applies the user's copy,
 * move, paste, remove and deprovision actions to that location's model. InitializeAsync builds the
 * tree on a background task. Only after that does it create the relay commands and subscribe to
 * device and group messages. Cleanup undoes the subscriptions. Copy and move only set flags on
 * tree items, which the paste check later reads. Edits to the model and messenger traffic from
 * other view models both end in RefreshGroupAsync, which reloads the tree node of each affected
 * group. The CanExecute properties derive button state from the current selection, and
 * RaiseCommandsChanged re-announces them.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using static MessageDefinitions;

public partial class LocationViewModel : ViewModelBase, IViewModel
{
    #region Actions

    /// <summary>
    /// Raised by OnTreeChanged, and by the callbacks handed to the deprovision dialogs after
    /// devices have been reset.
    /// </summary>
    public event System.Action StateChanged;

    #endregion

    #region Members

    /// <summary>
    /// Used both to receive the five message types registered in RegisterMessages and to broadcast
    /// this view model's own device, group and dialog messages.
    /// </summary>
    private readonly IMessenger messenger;
    private readonly IDialogService2 dialogService;
    private readonly Location location;
    /// <summary>
    /// Supplies the provisioning service that DeprovisionDevicesAsync synchronizes before it resets
    /// physical devices.
    /// </summary>
    private readonly AppContext services;
    /// <summary>
    /// Not set by the constructor. SetPersistenceService must run before any deprovision path,
    /// because those paths call CreateEvent and SaveLocationAsync on it without a null check.
    /// </summary>
    private IPersistenceService persistenceService;

    /// <summary>
    /// Nearly every method dereferences this without a null check. Its RootNode children are
    /// expected to hold one group item, found by GetRootGroupItem, plus category TypeTreeItems for
    /// satellites, keypads, controllers and hubs.
    /// </summary>
    private FilterableTreeViewModel listViewModel;
    public FilterableTreeViewModel ListVM
    {
        get { return listViewModel; }
        set { listViewModel = value; }
    }

    /// <summary>
    /// The setter acts only on a real change. It calls OnProvisioningChanged before raising
    /// PropertyChanged, so listeners see the tree already collapsed.
    /// </summary>
    private bool isProvisioning;
    public bool IsProvisioning
    {
        get { return isProvisioning; }
        set
        {
            if (value != isProvisioning)
            {
                isProvisioning = value;
                OnProvisioningChanged(isProvisioning);

                this.RaisePropertyChanged(() => IsProvisioning);
            }
        }
    }

    /// <summary>
    /// This and the other command fields stay null until CreateCommands runs at the end of
    /// InitializeAsync.
    /// </summary>
    private ICommand copyCommand;
    public ICommand CopyCommand
    {
        get { return copyCommand; }
    }

    private ICommand moveCommand;
    public ICommand MoveCommand
    {
        get { return moveCommand; }
    }

    private ICommand pasteCommand;
    public ICommand PasteCommand
    {
        get { return pasteCommand; }
    }

    private ICommand removeCommand;
    public ICommand RemoveCommand
    {
        get { return removeCommand; }
    }

    private ICommand deprovisionCommand;
    public ICommand DeprovisionCommand
    {
        get { return deprovisionCommand; }
    }


    #endregion

    /// <summary>
    /// Only stores the dependencies. The tree, the commands and the message subscriptions are all
    /// set up later, in InitializeAsync.
    /// </summary>
    public LocationViewModel(IMessenger messenger, IDialogService2 dialogService, AppContext services, Location location)
    {
        this.messenger = messenger;
        this.dialogService = dialogService;
        this.services = services;
        this.location = location;
    }

    /// <summary>
    /// Must be awaited before the commands are used, because the command fields are assigned only
    /// after the tree load finishes.
    /// </summary>
    public async Task InitializeAsync()
    {
        // HasAvailableLogicals depends only on the location, so it can be announced before the
        // tree exists.
        this.RaisePropertyChanged(() => HasAvailableLogicals);
        // The tree load runs on a thread-pool task and is awaited. Creating commands and
        // registering handlers afterwards means no message handler can run against an unloaded
        // tree.
        await Task.Run(new Func<Task>(this.RefreshDevicesAsync));
        this.CreateCommands();
        this.RegisterMessages();
    }

    /// <summary>
    /// Unregisters the same five handler delegates that RegisterMessages added, so the messenger
    /// stops calling into this instance, and then lets the base class clean up.
    /// </summary>
    public override void Cleanup()
    {
        this.UnregisterMessages();
        base.Cleanup();
    }

    public void SetPersistenceService(IPersistenceService persistenceService)
    {
        this.persistenceService = persistenceService;
    }

    /// <summary>
    /// Counts the children of each direct child of the root group item that is itself a group, one
    /// level deep only. Non-group children become null through the cast and are skipped. For
    /// example, a root holding group A with 3 children, group B with 2, and one loose device gives
    /// 5. Returns 0 when there is no root group item.
    /// </summary>
    public int CountDevicesInGroups()
    {
        int total = 0;
        var root = GetRootGroupItem();
        if (root != null)
        {
            var jobs = root.Children;
            var groups = jobs.Select(child => child as GroupTreeItem);
            foreach (var group in groups)
            {
                if (group != null)
                {
                    total += group.Children.Count();
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Never returns an empty list: with no selection it falls back to the root group item. That
    /// fallback is null when the tree has no group item.
    /// </summary>
    public virtual IEnumerable<FilterableTreeItem> GetSelectedTreeItems()
    {
        List<FilterableTreeItem> list = listViewModel.GetSelectedItems().ToList();
        if (list.Count() == 0)
        {
            list.Add(GetRootGroupItem());
        }

        return list;
    }

    /// <summary>
    /// Assigns only when the text is not already empty, so no redundant set happens on the tree
    /// view model.
    /// </summary>
    public virtual void ClearSearch()
    {
        if (listViewModel.SearchText != "")
        {
            listViewModel.SearchText = "";
        }
    }

    /// <summary>
    /// Does nothing for locations that are not multipan capable, or when there is no hub category
    /// node. Otherwise it asks each hub item to update its remarks.
    /// </summary>
    public virtual void RefreshSatelliteClouds()
    {
        if (location.IsMultipanCapable)
        {
            var typeItem = GetSatelliteCloudTypeItem();
            if (typeItem != null)
            {
                foreach (var item in typeItem.Children)
                {
                    var cloud = item as SatelliteCloudTreeItem;
                    if (cloud != null)
                    {
                        cloud.UpdateRemarks();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The commands are RelayCommands created without a can-execute predicate. Bound controls learn
    /// about enablement only through these five property notifications.
    /// </summary>
    public virtual void RaiseCommandsChanged()
    {
        this.RaisePropertyChanged(() => CanExecuteCopyCommand);
        this.RaisePropertyChanged(() => CanExecuteMoveCommand);
        this.RaisePropertyChanged(() => CanExecutePasteCommand);
        this.RaisePropertyChanged(() => CanExecuteRemoveCommand);
        this.RaisePropertyChanged(() => CanExecuteDeprovisionCommand);
    }

    /// <summary>
    /// Works on the selected descendants of the root group item. Selected groups with no device
    /// items at any depth are deleted, the root excepted. Selected device items are then detached
    /// from their parent groups through ApplyMoveAsync.
    /// </summary>
    public virtual async Task RemoveSelectedAsync()
    {
        // Clears pending copy and move marks first, so a paste cannot later refer to items this
        // removal changed.
        this.ClearSelectionFlags();
        var root = GetRootGroupItem();
        var selected = root.GetSelectedDescendants().ToList();

        // Example: a selected group holding only a subgroup qualifies, while a group with a lamp
        // anywhere below it does not. The root is excluded even when it is empty.
        var emptyGroups = selected
            .Where(item => item is GroupTreeItem && !item.AllDescendants.Any(descendant => !(descendant is GroupTreeItem)) && item != root)
            .ToList();

        foreach (var item in emptyGroups)
        {
            var parent = item.Parent;
            var group = (item as GroupTreeItem).Group;

            // Group descendants are deleted before the group itself, each preceded by a
            // GroupAddedMessage. This instance also receives those messages, and
            // HandleGroupAddedMessage drops the matching node from the tree.
            foreach (var descendant in group.Descendants)
            {
                this.messenger.Send(new GroupAddedMessage() { Group = descendant, Tag = this });
                descendant.Delete();
            }

            this.messenger.Send(new GroupAddedMessage() { Group = group, Tag = this });
            group.Delete();
            // Assumes the parent of every deleted group item is a GroupTreeItem. The parent's node
            // is reloaded without reloading devices.
            RefreshGroupAsync((parent as GroupTreeItem).Group, false);
        }

        // Only these six item kinds are detached. Keypads, satellites, hubs and controllers in the
        // selection are left untouched here.
        var devices = selected
            .Where(item => item is DeviceTreeItemWrapper ||
                           item is G2LinearTreeItem ||
                           item is KeypadTreeItem ||
                           item is DmxOutFixtureTreeItem ||
                           item is AnalogOutputTreeItem ||
                           item is DimmerTreeItem)
            .ToList();

        if (devices.Any())
        {
            // Each selection carries the item's current parent group as source and null as target
            // group.
            var moves = new HashSet<TreeItemSelection>();
            foreach (var item in devices)
            {
                moves.Add(new TreeItemSelection(item, (item.Parent as GroupTreeItem).Group, null));
            }

            await ApplyMoveAsync(moves);
        }
    }

    /// <summary>
    /// Contains no await, so it completes synchronously. The guard repeats the copy check because
    /// the relay command itself has no predicate.
    /// </summary>
    public virtual async Task CopySelectedAsync()
    {
        if (CanExecuteCopyCommand)
        {
            // Clearing first keeps copy and move marks mutually exclusive: a new copy discards an
            // earlier move mark and vice versa.
            this.ClearSelectionFlags();
            foreach (var i in listViewModel.GetSelectedItems())
            {
                i.IsCopySelected = true;

                this.RaisePropertyChanged(() => i.IsCopySelected);
            }
        }
    }

    /// <summary>
    /// Same pattern as CopySelectedAsync, but it sets the move flag. Keypad and controller items
    /// pass this guard even though copy rejects them.
    /// </summary>
    public virtual async Task MoveSelectedAsync()
    {
        if (CanExecuteMoveCommand)
        {
            this.ClearSelectionFlags();
            foreach (var i in listViewModel.GetSelectedItems())
            {
                i.IsMoveSelected = true;

                this.RaisePropertyChanged(() => i.IsMoveSelected);
            }
        }
    }

    /// <summary>
    /// Null messages and messages without a device are ignored. HandleDeviceUpdateAsync is async
    /// void, so the autocomplete refresh can run before its awaited deprovision work has finished.
    /// </summary>
    private void HandleDeviceAddedMessage(DeviceAddedMessage message)
    {
        if (message != null)
        {
            var device = message.Device;
            if (device != null)
            {
                HandleDeviceUpdateAsync(device);
                listViewModel.RaiseAutoCompleteChanged();
            }
        }
    }

    private void HandleDeviceRemovedMessage(DeviceRemovedMessage message)
    {
        if (message != null)
        {
            var device = message.Device;
            if (device != null)
            {
                HandleDeviceRemoved(device);
                listViewModel.RaiseAutoCompleteChanged();
            }
        }
    }

    /// <summary>
    /// Skips messages tagged with any LocationViewModel, which ignores those sent from this type.
    /// For all others it only refreshes the search autocomplete.
    /// </summary>
    private void HandleGroupSelectedMessage(GroupSelectedMessage message)
    {
        if (message != null && !(message.Tag is LocationViewModel))
        {
            var group = message.Group2;
            if (group != null)
            {
                listViewModel.RaiseAutoCompleteChanged();
            }
        }
    }

    /// <summary>
    /// Runs both for messages from other view models and for this instance's own sends in
    /// RemoveSelectedAsync, because there is no Tag filter.
    /// </summary>
    private void HandleGroupAddedMessage(GroupAddedMessage message)
    {
        if (message != null)
        {
            var group = message.Group;
            if (group != null)
            {
                // Removes the node wrapping this group, wherever it sits below the root group
                // item.
                RemoveGroupItem(group);
                listViewModel.RaiseAutoCompleteChanged();
            }
            this.RaisePropertyChanged(() => HasAvailableLogicals);
            // HasAvailableLogicals and the root group reload run even when the message carries no
            // group.
            RefreshGroupAsync((GetRootGroupItem() as GroupTreeItem).Group, false);
        }
    }

    /// <summary>
    /// Reloads the updated group's node without reloading devices. It then re-announces command
    /// state and raises StateChanged through OnTreeChanged.
    /// </summary>
    private void HandleGroupUpdatedMessage(GroupUpdatedMessage message)
    {
        if (message != null)
        {
            var group = message.Group;
            if (group != null)
            {
                RefreshGroupAsync(group, false);
                OnTreeChanged();
            }
        }
    }

    /// <summary>
    /// Applies the outcome of a deprovision binding. On full success, every device is logged, reset
    /// and broadcast as removed right away. On partial failure, only the failed devices are logged
    /// at once, and resetting the succeeded ones is deferred into the error dialog's callback. When
    /// every device failed, only an error dialog is shown.
    /// </summary>
    private async Task DeprovisionDevicesAsync(DeviceBinding binding, IEnumerable<Device> devices)
    {
        // Materialized once, because the devices are enumerated several times below.
        var deviceArray = devices.ToArray();

        if (binding.Status == PublishStatus.Success)
        {
            // Synchronization is needed only when at least one device is neither virtual nor a
            // satellite hub. A batch made up only of virtual devices and hubs skips it.
            if (deviceArray.Any(device => !device.IsVirtual && !(device is SatelliteCloud)))
            {
                await this.services.ProvisioningService.SynchronizeAsync();
            }

            // Handed to the success dialog. When run, it raises StateChanged and broadcasts a
            // FlagMessage.
            Action callback = () =>
            {
                StateChanged?.Invoke();
                this.messenger.Send(new FlagMessage());
            };

            // Each device is logged, then deprovisioned, then announced. Through the messenger,
            // the DeviceRemovedMessage also reaches HandleDeviceRemovedMessage here, which removes
            // the matching tree node.
            foreach (var device in deviceArray)
            {
                persistenceService.CreateEvent(Event.EventTypes.DeviceDeprovisioned, "", location, device);
                device.Deprovision();

                this.messenger.Send(new DeviceRemovedMessage() { Tag = this, Device = device });
            }
            // Saved once after the whole batch, not per device.
            await persistenceService.SaveLocationAsync(location, true);

            var success = await dialogService.ShowSuccessAsync("Deprovision Successful",
                                        "Your devices have been reset to their factory defaults.",
                                        "",
                                        callback);
            this.messenger.Send(new ViewModelMessage() { ViewModel = success });
        }
        else
        {
            // Lazy: the set difference is evaluated again inside the callback. Example: devices
            // {A, B, C} with failed {B} gives {A, C}.
            var succeededDevices = deviceArray.Except(binding.FailedDevices);
            // Failed devices are logged with a failure remark but are not reset.
            foreach (var device in binding.FailedDevices)
            {
                persistenceService.CreateEvent(Event.EventTypes.DeviceDeprovisioned, "Deprovision Failed!", location, device);
            }

            // Provisioning is synchronized before the dialog appears, but the succeeded devices
            // are reset only in the callback passed to it.
            if (succeededDevices.Any())
            {
                await this.services.ProvisioningService.SynchronizeAsync();
                Action callback = () =>
                {
                    foreach (var device in succeededDevices)
                    {
                        persistenceService.CreateEvent(Event.EventTypes.DeviceDeprovisioned, "", location, device);
                        device.Deprovision();
                        this.messenger.Send(new DeviceRemovedMessage() { Tag = this, Device = device });
                    }
                    persistenceService.SaveLocationAsync(location, true);

                    StateChanged?.Invoke();
                    this.messenger.Send(new FlagMessage());
                };

                var error = await this.dialogService.ShowErrorAsync("Deprovision Finished",
                                           "Only some of your devices were successfully deprovisioned.",
                                           "Please make sure the other devices are powered on before trying again.",
                                           callback);
                this.messenger.Send(new ViewModelMessage() { ViewModel = error });
            }
            else
            {
                // No callback is passed here, so neither StateChanged nor FlagMessage is raised
                // when every device failed.
                var error = await this.dialogService.ShowErrorAsync("Deprovision Failed",
                                           "Your devices could not be deprovisioned.",
                                           "Please make sure your devices are powered on before trying again.");
                this.messenger.Send(new ViewModelMessage() { ViewModel = error });
            }
        }

        // Runs on every branch, reloading the root group node's children.
        this.RefreshGroupSelection();
    }

    /// <summary>
    /// Moves each selected item's membership from its source group to its target group. A null
    /// target means the root group, which receives only items that end up with no group at all.
    /// Afterwards it reloads the nodes of all groups involved, including devices. Because it is
    /// async void, callers cannot await it.
    /// </summary>
    internal async void ApplyMove(DeviceBinding binding, IEnumerable<TreeItemSelection> selections)
    {
        var rootGroup = (GetRootGroupItem() as GroupTreeItem).Group;
        bool moveKeypads = false;

        // The confirmation is shown once for the whole batch. Declining only stops keypads being
        // reassigned; every other item in the batch is still moved.
        if (selections.Any(selection => selection.TreeItem is KeypadTreeItem))
        {
            var confirmation = await dialogService.ShowDestructiveConfirmationAsync("Are you sure?",
                                                   "Moving Keypads will change the groups the buttons control.",
                                                   "Cancel",
                                                   "Move",
                                                   false);
            var result = await confirmation.ConfirmAsync();
            if (result == ConfirmationResult.Confirmed)
            {
                moveKeypads = true;
            }
        }

        // Lamp wrappers and G2 linear satellites contribute emitters. Analog outputs, DMX fixtures
        // and dimmers are moved as whole objects further down.
        foreach (var selection in selections)
        {
            var item = selection.TreeItem;
            var targetGroup = selection.SelectedGroup;
            var sourceGroup = selection.ParentGroup;
            // Created per selection. For item kinds that are not lamps or satellites it stays
            // empty, so the emitter remove and add calls receive an empty set.
            var emitters = new HashSet<Emitter>();

            if (item is DeviceTreeItemWrapper)
            {
                var lampItem = item as DeviceTreeItemWrapper;
                if (!binding.FailedDevices.Contains(lampItem.Lamp))
                {
                    emitters.UnionWith(lampItem.Lamp.Emitters);
                }
            }
            else if (item is G2LinearTreeItem)
            {
                var satellite = (item as G2LinearTreeItem).Device as Satellite;
                if (!binding.FailedDevices.Contains(satellite))
                {
                    emitters.UnionWith(satellite.ProvisionedLamps.SelectMany(lamp => lamp.Emitters));
                }
            }

            if (sourceGroup != null)
            {
                sourceGroup.RemoveEmitters(emitters);
            }

            if (targetGroup != null)
            {
                targetGroup.AddEmitters(emitters);
            }
            else
            {
                // Example: an emitter whose only group was the source has no groups after the
                // removal, so it goes to the root group. An emitter still in another group is not
                // added.
                rootGroup.AddEmitters(emitters.Where(emitter => !emitter.Groups.Any()));
            }

            // The keypad's organizational group becomes the target, or the root group when there
            // is no target, and only after the user confirmed.
            if (item is KeypadTreeItem && moveKeypads)
            {
                var keypadItem = item as KeypadTreeItem;
                if (selection.SelectedGroup != null)
                {
                    keypadItem.Keypad.OrganizationalGroup = selection.SelectedGroup;
                }
                else
                {
                    keypadItem.Keypad.OrganizationalGroup = rootGroup;
                }
            }

            // Analog outputs, DMX fixtures and dimmers follow the same rule as emitters. Remove
            // from the source, add to the target, and fall back to the root group only when the
            // object belongs to no group.
            if (item is AnalogOutputTreeItem)
            {
                var analogItem = item as AnalogOutputTreeItem;
                if (sourceGroup != null)
                {
                    sourceGroup.RemoveAnalogOut(analogItem.AnalogOutput);
                }

                if (targetGroup != null)
                {
                    targetGroup.AddAnalogOut(analogItem.AnalogOutput);
                }
                else if (!analogItem.AnalogOutput.Groups.Any())
                {
                    rootGroup.AddAnalogOut(analogItem.AnalogOutput);
                }
            }

            if (item is DmxOutFixtureTreeItem)
            {
                var dmxItem = item as DmxOutFixtureTreeItem;
                if (sourceGroup != null)
                {
                    sourceGroup.RemoveDMXOut(dmxItem.DmxOutFixture);
                }

                if (targetGroup != null)
                {
                    targetGroup.AddDMXOut(dmxItem.DmxOutFixture);
                }
                else if (!dmxItem.DmxOutFixture.Groups.Any())
                {
                    rootGroup.AddDMXOut(dmxItem.DmxOutFixture);
                }
            }

            if (item is DimmerTreeItem)
            {
                var dimmerItem = item as DimmerTreeItem;
                if (sourceGroup != null)
                {
                    sourceGroup.RemoveDimmer(dimmerItem.Dimmer);
                }

                if (targetGroup != null)
                {
                    targetGroup.AddDimmer(dimmerItem.Dimmer);
                }
                else if (!dimmerItem.Dimmer.Groups.Any())
                {
                    rootGroup.AddDimmer(dimmerItem.Dimmer);
                }
            }
        }

        // Collects each selection's source group and its target, or the root group for a null
        // target. The set keeps a group shared by several selections from being refreshed twice.
        var changedGroups = new HashSet<Group>();
        foreach (var selection in selections)
        {
            changedGroups.Add(selection.ParentGroup);
            if (selection.SelectedGroup == null)
            {
                changedGroups.Add((GetRootGroupItem() as GroupTreeItem).Group);
            }
            else
            {
                changedGroups.Add(selection.SelectedGroup);
            }
        }

        // Reloads devices as well as children, since emitter membership changed.
        RefreshGroups(changedGroups, true);
    }

    /// <summary>
    /// Re-announces command enablement before notifying StateChanged subscribers. The handler is
    /// copied to a local so it is read once.
    /// </summary>
    private void OnTreeChanged()
    {
        this.RaiseCommandsChanged();
        var handler = StateChanged;
        if (handler != null)
        {
            handler();
        }
    }

    /// <summary>
    /// Enabled when any selected item is a device item that is not renamable. A hub item counts
    /// only when its cloud has no devices left.
    /// </summary>
    public bool CanExecuteDeprovisionCommand
    {
        get
        {
            return listViewModel.GetSelectedItems().Where(node => node is DeviceTreeItem && !(node as DeviceTreeItem).IsRenamable && (!(node is SatelliteCloudTreeItem) || !(node as SatelliteCloudTreeItem).Cloud.Devices.Any())).Any();
        }
    }

    /// <summary>
    /// Re-raised after device additions, removals and group additions, since those can change the
    /// count of available logicals.
    /// </summary>
    public Boolean HasAvailableLogicals
    {
        get
        {
            if (location.GetNumberOfAvailableLogicals >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// One disqualifying item disables copy for the whole selection. Every item must sit directly
    /// under a group item, and keypads, groups, hubs, category nodes and distributed controllers
    /// cannot be copied.
    /// </summary>
    public bool CanExecuteCopyCommand
    {
        get
        {
            var selected = listViewModel.GetSelectedItems();
            if (!selected.Any())
            {
                return false;
            }
            else
            {
                foreach (var i in selected)
                {
                    // This also rejects devices listed under category nodes, since their parent is
                    // a TypeTreeItem.
                    if (i.Parent is GroupTreeItem == false)
                    {
                        return false;
                    }

                    if (i is KeypadTreeItem ||
                        i is GroupTreeItem ||
                        i is SatelliteCloudTreeItem ||
                        i is TypeTreeItem ||
                        i is DistributedControllerTreeItem)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }

    /// <summary>
    /// Same shape as the copy check, but keypads and distributed controllers may be moved.
    /// </summary>
    public bool CanExecuteMoveCommand
    {
        get
        {
            var selected = listViewModel.GetSelectedItems();
            if (!selected.Any())
            {
                return false;
            }
            else
            {
                foreach (var i in selected)
                {
                    if (i.Parent is GroupTreeItem == false)
                    {
                        return false;
                    }
                    if (i is GroupTreeItem ||
                        i is SatelliteCloudTreeItem ||
                        i is TypeTreeItem)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }

    /// <summary>
    /// Finds the paste target group and enables paste only when some item is flagged for copy or
    /// move, none of which already exists at the target.
    /// </summary>
    public bool CanExecutePasteCommand
    {
        get
        {
            FilterableTreeItem group;

            var currentNode = GetRootGroupItem();

            var nearestNodes = currentNode.GetSelectedDescendants();

            // A selected root is the target. Otherwise exactly one selected descendant must exist,
            // and a device selection resolves to its parent group.
            if (currentNode.IsSelected)
            {
                group = currentNode;
            }
            else
            {
                if (nearestNodes.Count() != 1)
                {
                    return false;
                }

                group = nearestNodes.FirstOrDefault();

                if (group == null)
                {
                    return false;
                }

                if (! (group is GroupTreeItem))
                {
                    group = group.Parent;
                }
            }

            // Outside the RiseDali compatibility type, paste is allowed only into a group without
            // subgroups.
            if (location.CompatibilityType != Location.CompatibilityTypes.RiseDali)
            {
                if (group.Children.Where(child => child is GroupTreeItem).Count() > 0)
                {
                    return false;
                }
            }

            // The flagged items are assumed to be DeviceTreeItems, because the duplicate checks
            // below cast them without testing.
            var descendants = currentNode.GetDescendants();
            var selected = descendants.Where(child => child.IsCopySelected || child.IsMoveSelected);

            bool result = false;
            // Looks for a duplicate among the direct device children of every group ancestor of
            // the target. Items flagged for move are left out, since moving them vacates their
            // current place.
            foreach (var ancestor in group.AllAncestors.Where(item => item is GroupTreeItem))
            {
                foreach (var child in ancestor.Children.Where(item => item is DeviceTreeItem && !item.IsMoveSelected))
                {
                    foreach (var item in selected.Where(node => (node as DeviceTreeItem).Device.Id == (child as DeviceTreeItem).Device.Id))
                    {
                        if (AreSameItem(item, child))
                        {
                            result = true;
                        }
                    }
                }
            }

            // Also looks for a duplicate anywhere below the target. Matches need the same device
            // Id and must pass AreSameItem.
            bool anotherResult = false;
            foreach (var child in group.AllDescendants.Where(item => item is DeviceTreeItem && !item.IsMoveSelected))
            {
                foreach (var item in selected.Where(node => (node as DeviceTreeItem).Device.Id == (child as DeviceTreeItem).Device.Id))
                {
                    if (AreSameItem(item, child))
                    {
                        anotherResult = true;
                    }
                }
            }

            // Example: a lamp flagged for copy whose device already sits below the target gives
            // anotherResult true and disables paste.
            return descendants.Any(child => child.IsMoveSelected || child.IsCopySelected) && !result && !anotherResult;
        }
    }

    /// <summary>
    /// Decides whether two tree items for the same device stand for the same output. Items of
    /// different runtime types never match.
    /// </summary>
    private bool AreSameItem(FilterableTreeItem child, FilterableTreeItem item)
    {
        if (child.GetType() == item.GetType())
        {
            // Analog outputs match when their used port numbers are equal in the same order. For
            // example, [1, 2] and [2, 1] do not match.
            if (child is AnalogOutputTreeItem)
            {
                if ((child as AnalogOutputTreeItem).AnalogOutput.UsedPortNumbers.SequenceEqual((item as AnalogOutputTreeItem).AnalogOutput.UsedPortNumbers))
                {
                    return true;
                }
            }
            else if (child is DmxOutFixtureTreeItem)
            {
                // DMX fixtures match on slot alone. All other item kinds match on display name.
                if ((child as DmxOutFixtureTreeItem).DmxOutFixture.DMXSlot == (item as DmxOutFixtureTreeItem).DmxOutFixture.DMXSlot)
                {
                    return true;
                }
            }
            else if (child.DisplayName == item.DisplayName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Requires a non-empty selection. It also requires that no selected group holds device items,
    /// and that no satellite, category, hub or controller item is selected. Finally, every emitter
    /// of the selected lamps must have at least two direct parent groups.
    /// </summary>
    public bool CanExecuteRemoveCommand
    {
        get
        {
            var selected = (GetRootGroupItem() as GroupTreeItem).GetSelectedDescendants();

            var lampList = new HashSet<Lamp>();
            // Lamps come both from lamp wrappers and from the lamps of selected G2 linear items.
            // The HashSet collapses a lamp reached both ways.
            lampList.UnionWith(selected.Where(child => child is DeviceTreeItemWrapper).Select(child => (child as DeviceTreeItemWrapper).Lamp));
            lampList.UnionWith(selected.Where(child => child is G2LinearTreeItem).SelectMany(child => (child as G2LinearTreeItem).Lamps));

            // Lazy, so the emitter list is built only if the earlier checks pass.
            IEnumerable<Emitter> emittersInLamps = lampList.SelectMany(l => l.Emitters);

            if (!selected.Any())
            {
                return false;
            }

            if (selected.Where(child => child is GroupTreeItem && (child as GroupTreeItem).AllDescendants.Any(descendant => !(descendant is GroupTreeItem))).Any())
            {
                return false;
            }

            if (selected.Where(child => child is SatelliteTreeItem || child is TypeTreeItem || child is SatelliteCloudTreeItem || child is DistributedControllerTreeItem).Any())
            {
                return false;
            }

            // Example: an emitter in groups A and B can be removed from one of them. An emitter
            // only in A disables removal, because removal would leave it in no group.
            if (emittersInLamps.Any(emitter => emitter.DirectParentGroups.Count() <= 1))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Goes through GetSelectedTreeItems, so an empty selection checks the root group item itself
    /// against the root's children.
    /// </summary>
    public bool CanExecuteRemove()
    {
        return GetSelectedTreeItems().Any(child => this.GetRootGroupItem().Children.Contains(child));
    }

    /// <summary>
    /// Asks every group of the location to cache its networks and lineage. ClearGroupCaches is the
    /// matching reset.
    /// </summary>
    private void CacheGroupLineage()
    {
        foreach (var group in location.Groups)
        {
            group.CacheNetworks();
            group.CacheLineage();
        }
    }

    private void ClearGroupCaches()
    {
        foreach (var group in location.Groups)
        {
            group.ClearNetworksCache();
            group.ClearLineageCache();
        }
    }

    /// <summary>
    /// For a lamp, refreshes its groups. For the other four device types, it awaits the matching
    /// deprovision helper. HasAvailableLogicals is announced only after that work finishes,
    /// although the caller has already returned because the method is async void.
    /// </summary>
    private async void HandleDeviceUpdateAsync(Device device)
    {
        if (device is Lamp)
        {
            RemoveLampFromGroups(device as Lamp);
        }
        else if (device is Keypad)
        {
            await DeprovisionKeypadAsync(device as Keypad);
        }
        else if (device is DistributedController)
        {
            await DeprovisionControllerAsync(device as DistributedController);
        }
        else if (device is Satellite)
        {
            await DeprovisionSatelliteAsync(device as Satellite);
        }
        else if (device is SatelliteCloud)
        {
            await DeprovisionSatelliteCloudAsync(device as SatelliteCloud);
        }

        this.RaisePropertyChanged(() => HasAvailableLogicals);
    }

    /// <summary>
    /// The counterpart for removed devices. A lamp refreshes every organizational group, while the
    /// other types have their node removed from the relevant category.
    /// </summary>
    private void HandleDeviceRemoved(Device device)
    {
        if (device is Lamp)
        {
            RemoveLampFromRootGroups(device as Lamp);
        }
        else if (device is Keypad)
        {
            RemoveKeypadItem(device as Keypad);
        }
        else if (device is Satellite)
        {
            RemoveSatelliteItem(device as Satellite);
        }
        else if (device is SatelliteCloud)
        {
            RemoveSatelliteCloudItem(device as SatelliteCloud);
        }
        else if (device is DistributedController)
        {
            RemoveControllerItem(device as DistributedController);
        }

        this.RaisePropertyChanged(() => HasAvailableLogicals);
    }

    /// <summary>
    /// Searches every node below the root group item for the one wrapping an equal group, then asks
    /// the root item to remove it. Nothing happens when no node matches.
    /// </summary>
    private void RemoveGroupItem(Group group)
    {
        var root = GetRootGroupItem();
        var descendants = root.GetDescendants();
        var groupItem = descendants
            .Where(item => item is GroupTreeItem && (item as GroupTreeItem).Group != null && (item as GroupTreeItem).Group.Equals(group))
            .FirstOrDefault();
        if (groupItem is GroupTreeItem)
        {
            root.RemoveChild(groupItem);
        }
    }

    /// <summary>
    /// A group holding several of the lamp's emitters appears several times in the sequence and is
    /// refreshed once per occurrence.
    /// </summary>
    private void RemoveLampFromGroups(Lamp lamp)
    {
        RefreshGroups(lamp.Emitters.SelectMany(emitter => emitter.DirectParentGroups), false);
    }

    /// <summary>
    /// Refreshes all organizational groups of the location regardless of which lamp was removed,
    /// without reloading devices.
    /// </summary>
    private void RemoveLampFromRootGroups(Lamp lamp)
    {
        RefreshGroups(location.OrgGroups, false);
    }

    /// <summary>
    /// Searches the children of the category node returned by GetRootTypeItem and removes the first
    /// controller item wrapping an equal controller.
    /// </summary>
    private void RemoveControllerItem(DistributedController controller)
    {
        var typeItem = GetRootTypeItem();
        var controllerItem = typeItem.Children
            .Where(item => item is DistributedControllerTreeItem && (item as DistributedControllerTreeItem).Controller != null && (item as DistributedControllerTreeItem).Controller.Equals(controller))
            .FirstOrDefault();
        if (controllerItem is DistributedControllerTreeItem)
        {
            typeItem.RemoveChild(controllerItem);
        }
    }

    /// <summary>
    /// Unlike the satellite and hub variants, this tolerates a missing keypad category node.
    /// </summary>
    private void RemoveKeypadItem(Keypad keypad)
    {
        var typeItem = GetKeypadTypeItem();
        if (typeItem != null)
        {
            var keypadItem = typeItem.Children
                .Where(item => item is KeypadTreeItem && (item as KeypadTreeItem).Keypad != null && (item as KeypadTreeItem).Keypad.Equals(keypad))
                .FirstOrDefault();
            if (keypadItem is KeypadTreeItem)
            {
                typeItem.RemoveChild(keypadItem);
            }
        }
    }

    /// <summary>
    /// Once AddSatelliteAsync has been awaited, every group holding one of the satellite's emitters
    /// is reloaded, including devices.
    /// </summary>
    private async Task DeprovisionSatelliteAsync(Satellite satellite)
    {
        await AddSatelliteAsync(satellite);
        RefreshGroups(satellite.AllEmitterGroups, true);
    }

    /// <summary>
    /// Returns a copy of the satellite's emitter groups, taken after AddSatelliteAsync completes,
    /// so duplicate groups collapse.
    /// </summary>
    private async Task<HashSet<Group>> GetSatelliteGroupsAsync(Satellite satellite)
    {
        await AddSatelliteAsync(satellite);
        return new HashSet<Group>(satellite.AllEmitterGroups);
    }

    /// <summary>
    /// After the node is removed, the location's root group is reloaded so that emitters of the
    /// satellite disappear from the group tree.
    /// </summary>
    private void RemoveSatelliteItem(Satellite satellite)
    {
        var typeItem = GetRootTypeItem();
        var satelliteItem = typeItem.Children
            .Where(item => item is SatelliteTreeItem && (item as SatelliteTreeItem).Satellite != null && (item as SatelliteTreeItem).Satellite.Equals(satellite))
            .FirstOrDefault();
        if (satelliteItem is SatelliteTreeItem)
        {
            typeItem.RemoveChild(satelliteItem);
        }

        RefreshGroupAsync(location.RootGroup, false);
    }

    /// <summary>
    /// Assumes the hub category node exists; there is no null check before Children is read.
    /// </summary>
    private void RemoveSatelliteCloudItem(SatelliteCloud cloud)
    {
        var typeItem = GetSatelliteCloudTypeItem();
        var cloudItem = typeItem.Children
            .Where(item => item is SatelliteCloudTreeItem && (item as SatelliteCloudTreeItem).Cloud != null && (item as SatelliteCloudTreeItem).Cloud.Equals(cloud))
            .FirstOrDefault();
        if (cloudItem is SatelliteCloudTreeItem)
        {
            typeItem.RemoveChild(cloudItem);
        }
    }

    /// <summary>
    /// RefreshGroupAsync is async void, so these reloads start one after another without being
    /// awaited and may overlap.
    /// </summary>
    private void RefreshGroups(IEnumerable<Group> groups, bool reloadDevices = false)
    {
        foreach (var group in groups)
        {
            RefreshGroupAsync(group, reloadDevices);
        }
    }

    /// <summary>
    /// Finds the node wrapping the given group, including the root group item itself. It then
    /// reloads devices when reloadDevices is set, or only the children otherwise. Groups without a
    /// node are ignored.
    /// </summary>
    private async void RefreshGroupAsync(Group group, bool reloadDevices = false)
    {
        var root = GetRootGroupItem();
        // The root is added to the result of GetDescendants through a HashSet cast, so a refresh
        // of the root group itself also finds its node.
        var items = root.GetDescendants();
        (items as HashSet<FilterableTreeItem>).Add(root);

        var groupItem = items
            .Where(item => item is GroupTreeItem && (item as GroupTreeItem).Group != null && (item as GroupTreeItem).Group.Equals(group))
            .FirstOrDefault();

        if (groupItem is GroupTreeItem)
        {
            if (reloadDevices)
            {
                await (groupItem as GroupTreeItem).LoadDevicesAsync();
            }
            else
            {
                await (groupItem as GroupTreeItem).ReloadChildrenAsync();
            }
        }
    }

    /// <summary>
    /// Takes the first group item among the top-level children. Callers such as RemoveSelectedAsync
    /// and RefreshGroupSelection dereference the result without a null check.
    /// </summary>
    public FilterableTreeItem GetRootGroupItem()
    {
        return listViewModel.RootNode.Children.Where(item => item is GroupTreeItem).FirstOrDefault();
    }

    /// <summary>
    /// Category nodes are matched on the exact TypeTreeItem type plus a category display name, so
    /// subclasses of TypeTreeItem are never returned. Returns null when there is no match.
    /// </summary>
    private TypeTreeItem GetRootTypeItem()
    {
        return listViewModel.RootNode.Children
            .Where(item => item.GetType() == typeof(TypeTreeItem) && (item as TypeTreeItem).DisplayName == SatelliteTreeItem.SatellitesKey)
            .FirstOrDefault() as TypeTreeItem;
    }

    private TypeTreeItem GetKeypadTypeItem()
    {
        return listViewModel.RootNode.Children
            .Where(item => item.GetType() == typeof(TypeTreeItem) && (item as TypeTreeItem).DisplayName == KeypadTreeItem.KeypadCategory)
            .FirstOrDefault() as TypeTreeItem;
    }

    private TypeTreeItem GetControllerTypeItem()
    {
        return listViewModel.RootNode.Children
            .Where(item => item.GetType() == typeof(TypeTreeItem) && (item as TypeTreeItem).DisplayName == DistributedControllerTreeItem.DistributedControllerCategory)
            .FirstOrDefault() as TypeTreeItem;
    }

    private TypeTreeItem GetSatelliteCloudTypeItem()
    {
        return listViewModel.RootNode.Children
            .Where(item => item.GetType() == typeof(TypeTreeItem) && (item as TypeTreeItem).DisplayName == SatelliteCloudTreeItem.HubCategory)
            .FirstOrDefault() as TypeTreeItem;
    }

    /// <summary>
    /// Wraps LoadTreeAsync in a method matching Func&lt;Task&gt;, so InitializeAsync can hand it to
    /// Task.Run.
    /// </summary>
    private async Task RefreshDevicesAsync()
    {
        await LoadTreeAsync();
    }

    #region Commands

    /// <summary>
    /// Command handlers ignore the parameter and start the async operation without awaiting it.
    /// </summary>
    private void CopySelectedHandler(object parameter)
    {
        CopySelectedAsync();
    }

    private void MoveSelectedHandler(object parameter)
    {
        MoveSelectedAsync();
    }

    private void PasteSelectedHandler(object parameter)
    {
        PasteSelectedAsync();
    }

    private void RemoveSelectedHandler(object parameter)
    {
        RemoveSelectedAsync();
    }

    private void DeprovisionSelectedHandler(object parameter)
    {
        DeprovisionSelectedAsync();
    }

    #endregion

    #region Methods
    #region Data Refresh
    /// <summary>
    /// Resets the copy and move marks on every node below the root group item. Nodes under category
    /// items are not visited.
    /// </summary>
    public void ClearSelectionFlags()
    {
        var flagged = GetRootGroupItem().GetDescendants().Where(item => item.IsCopySelected || item.IsMoveSelected);
        foreach (var i in flagged)
        {
            i.IsCopySelected = false;
            i.IsMoveSelected = false;
        }
    }
    #endregion
    #endregion

    #region Control Flow

    /// <summary>
    /// When provisioning starts, every top-level node is collapsed and then only the root group
    /// item is expanded. Ending provisioning changes nothing.
    /// </summary>
    public virtual void OnProvisioningChanged(bool value)
    {
        if (value)
        {
            foreach (FilterableTreeItem treeItem in listViewModel.RootNode.Children)
            {
                treeItem.IsExpanded = false;
            }

            FilterableTreeItem root = GetRootGroupItem();
            if (root != null)
            {
                root.IsExpanded = true;
            }
        }
    }

    #endregion

    /// <summary>
    /// Reloads the root group node's children without reloading devices. This runs after every
    /// deprovision.
    /// </summary>
    public void RefreshGroupSelection()
    {
        this.RefreshGroupAsync(((GetRootGroupItem() as GroupTreeItem).Group), false);
    }

    #region Register

    /// <summary>
    /// Each registration must have a matching Unregister with the same message type and handler in
    /// UnregisterMessages.
    /// </summary>
    private void RegisterMessages()
    {
        messenger.Register<DeviceAddedMessage>(this, HandleDeviceAddedMessage);
        messenger.Register<DeviceRemovedMessage>(this, HandleDeviceRemovedMessage);
        messenger.Register<GroupSelectedMessage>(this, HandleGroupSelectedMessage);
        messenger.Register<GroupAddedMessage>(this, HandleGroupAddedMessage);
        messenger.Register<GroupUpdatedMessage>(this, HandleGroupUpdatedMessage);
    }

    #endregion Register

    #region Cleanup

    private void UnregisterMessages()
    {
        messenger.Unregister<DeviceAddedMessage>(this, HandleDeviceAddedMessage);
        messenger.Unregister<DeviceRemovedMessage>(this, HandleDeviceRemovedMessage);
        messenger.Unregister<GroupSelectedMessage>(this, HandleGroupSelectedMessage);
        messenger.Unregister<GroupAddedMessage>(this, HandleGroupAddedMessage);
        messenger.Unregister<GroupUpdatedMessage>(this, HandleGroupUpdatedMessage);
    }

    #endregion Cleanup

    /// <summary>
    /// Each command runs its handler with no can-execute predicate. Enablement is published
    /// separately through the CanExecute properties and RaiseCommandsChanged.
    /// </summary>
    private void CreateCommands()
    {
        this.copyCommand = new RelayCommand(CopySelectedHandler);
        this.moveCommand = new RelayCommand(MoveSelectedHandler);
        this.pasteCommand = new RelayCommand(PasteSelectedHandler);
        this.removeCommand = new RelayCommand(RemoveSelectedHandler);
        this.deprovisionCommand = new RelayCommand(DeprovisionSelectedHandler);
    }
}
