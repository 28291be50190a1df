/*
 * Decides when groups, sub-groups and virtual devices may be added, carries out those adds, and
 * shows whether the add-devices popup appears. The update methods read the current tree selections
 * and the location's provisioned Zigbee devices, then set bindable flags, button labels and hover
 * text. AddNewSubGroup and AddDeviceToGroups change the tree and announce the change through the
 * shared messenger. CheckHubConnection refreshes hub status, reloads devices and reports the
 * result through dialogs. Many small static predicates and selectors serve as LINQ arguments that
 * filter tree items and devices by type, checked state or name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        private void UpdateAddGroupState(IEnumerable<FilterableTreeItem> selectedItems, IEnumerable<FilterableTreeItem> enabledItems)
        {
            // True only in OblaniaOnly mode, and read only to choose the hover text below.
            bool belridorNetwork        = _location.CompatibilityType == LocationMetaData.CompatibilityTypes.OblaniaOnly;
            bool anyGroupSelected     = selectedItems.Any();
            bool groupInGroupSelected = false;

            // When the compatibility type is the enum's default value, the group-in-group check is
            // skipped, so any non-empty selection allows adding. Otherwise it is set when any
            // enabled item has a child that is a DeviceTreeItemWrapper or G2LinearTreeItem.
            if (_location.CompatibilityType != default(LocationMetaData.CompatibilityTypes))
            {
                groupInGroupSelected = enabledItems.Any(HasMatchingChildren);
            }

            // Example: one group selected and no enabled item holding such children gives true. An
            // empty selection gives false whatever the tree holds.
            CanAddNewGroup = anyGroupSelected && !groupInGroupSelected;

            if (!CanAddNewGroup)
            {
                // The hover text is only updated while adding is blocked. The specific message
                // needs the group-in-group case outside OblaniaOnly mode. Every other blocked
                // case, including group-in-group under OblaniaOnly, gets the generic prompt.
                CannotAddNewGroupHoverMessage = (groupInGroupSelected && !belridorNetwork) ? "When using the Belridor Control System, groups cannot be added to other groups containing lamps." : "Please select a group to add below.";
            }
        }

        private void UpdateAddVirtualDeviceButton(IEnumerable<FilterableTreeItem> loopItems)
        {
            // Count() and First() each enumerate the sequence. Example: two selected groups, or
            // one selected device, disable the button and reset the label to "Add to".
            if (loopItems != null && loopItems.Count() == 1 && loopItems.First() is GroupTreeItem)
            {
                GroupTreeItem loopItem = loopItems.First() as GroupTreeItem;

                // Adding also needs at least one virtual device selected in the list.
                // UpdateCanAddVirtualDevice recomputes this same flag without checking the loop
                // selection.
                CanAddVirtualDevice = VirtualDeviceListVM.GetSelectedItems().Any();

                AddVirtualDeviceButtonName = "Add to " + loopItem.Group.Name;
            }
            else
            {
                CanAddVirtualDevice = false;

                AddVirtualDeviceButtonName = "Add to";
            }
        }

        private void AddDeviceToGroups(DeviceTreeItem deviceItem, IEnumerable<GroupTreeItem> recursionItems)
        {
            // The device leaves the discovery list before the message is sent. The count is read
            // back from the location afterwards, so it reflects any changes the message's
            // recipients made.
            DiscoveryListVM.RemoveNode(deviceItem);

            _messenger.Send(new MessageDefinitions.DeviceAddedMessage()
            {
                Tag = this,
                Device =deviceItem.Device
            });

            UpdateZigbeeDeviceCount();

            // Each group passed in is expanded so the tree is opened along those groups.
            foreach (GroupTreeItem item in recursionItems)
            {
                item.IsExpanded = true;
            }
        }

        private void UpdateZigbeeDeviceCount()
        {
            AddedDeviceCount = _location.ProvisionedZigbeeDevices.Count();
        }

        private void CheckZigbeeDeviceLimit()
        {
            // At 50 or more provisioned Zigbee devices the limit flag is set and refresh and save
            // are switched off. Example: 49 leaves everything unchanged, 50 trips the limit.
            // Nothing here clears these flags again.
            if (_location.ProvisionedZigbeeDevices.Count() >= 50)
            {
                this.ReachedZigbeeDeviceLimit = true;

                _canRefresh = false;
                _canSave = false;
            }
        }

        private int GetMaximumDevicesFor(DiscoveryRange value)
        {
            // Maps a discovery range to a device count. Any value not listed falls through to 16,
            // the same as Maximum.
            switch (value)
            {
                case DiscoveryRange.Normal:
                    return 2;

                case DiscoveryRange.Extended:
                    return 4;

                case DiscoveryRange.Maximum:
                default:
                    return 16;
            }
        }

        private void UpdateShowAddDevicesPopup()
        {
            // The popup never shows while provisioning is running.
            if (IsProvisioning)
            {
                ShowAddDevicesPopup = false;
                return;
            }

            if (_location.IsMultipanCapable)
            {
                // On a multipan-capable location the popup shows only when at least one device is
                // N4 and none are not, so every provisioned device is N4. Example: two N4 devices
                // and one lamp keep it hidden.
                if (_location.ProvisionedZigbeeDevices.Where(IsN4Device).Any() && _location.ProvisionedZigbeeDevices.Where(IsNotN4Device).Count() == 0)
                {
                    ShowAddDevicesPopup = true;
                    return;
                }
            }
            else
            {
                // On other locations it shows only when no Zigbee device is provisioned at all.
                if (_location.ProvisionedZigbeeDevices.Count() == 0)
                {
                    ShowAddDevicesPopup = true;
                    return;
                }
            }

            ShowAddDevicesPopup = false;
        }

        private void OnSupportsDSChanged(MessageDefinitions.DeviceRemovedMessage m)
        {
            // The message content is ignored. The handler only raises a change for SupportsDS so
            // bindings read it again after a device removal.
            RaisePropertyChanged(() => SupportsDS);
        }

        private static string GetGroupName(Group it)
        {
            return it.Name;
        }

        private static bool IsGroupItem(FilterableTreeItem f)
        {
            return f is GroupTreeItem;
        }

        private static bool IsCheckedDevice(FilterableTreeItem f)
        {
            return f is DeviceTreeItem && ((DeviceTreeItem) f).IsChecked;
        }

        private static bool IsSatelliteProvisioned(SatelliteCloud cl)
        {
            return cl.IsProvisioned;
        }

        private static bool IsCloudProvisioned(SatelliteCloud it)
        {
            return it.IsProvisioned;
        }

        private void CompleteProvisioning()
        {
            // The provisioning flag is cleared before FlagMessage is sent.
            IsProvisioning = false;
            _messenger.Send(new MessageDefinitions.FlagMessage());
        }

        private static bool HasCheckedDevice(FilterableTreeItem f)
        {
            return f is DeviceTreeItem && ((DeviceTreeItem) f).IsChecked;
        }

        private static bool IsGroupFilterItem(FilterableTreeItem f)
        {
            return f is GroupTreeItem;
        }

        private static GroupTreeItem AsGroupItem(FilterableTreeItem f)
        {
            return f as GroupTreeItem;
        }

        private static bool IsZoneItem(FilterableTreeItem f)
        {
            return f is KeypadTreeItem;
        }

        private static bool IsDimmableItem(FilterableTreeItem i)
        {
            // Example: a satellite with zero linear devices on its network, or a distributed
            // controller without a dimmer, counts as not dimmable.
            if (i is DeviceTreeItemWrapper || i is KeypadTreeItem)
            {
                return true;
            }
            if (i is DistributedControllerTreeItem && (i as DistributedControllerTreeItem).Controller.Dimmer != null)
            {
                return true;
            }
            if (i is SatelliteTreeItem)
            {
                return (i as SatelliteTreeItem).Satellite.NumLinearOnNetwork > 0;
            }
            return false;
        }

        private static bool IsNotLamp(FilterableTreeItem item)
        {
            // Expects a DeviceTreeItem and reads its device type without a type check.
            return !((item as DeviceTreeItem).Device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Lamp);
        }

        private static bool IsGroupNode(FilterableTreeItem f)
        {
            return f is GroupTreeItem;
        }

        private static GroupTreeItem AsGroupNode(FilterableTreeItem f)
        {
            return f as GroupTreeItem;
        }

        private static bool IsSelectableDevice(Device it)
        {
            // Rejects USB devices and virtual keypads. Physical keypads and all other devices
            // pass.
            return !(it is UsbDevice) && !((it is Keypad) && ((Keypad) it).IsVirtual);
        }

        private static bool IsGroupElement(FilterableTreeItem f)
        {
            return f is GroupTreeItem;
        }

        private static GroupTreeItem AsGroupElement(FilterableTreeItem f)
        {
            return f as GroupTreeItem;
        }

        private static bool IsCheckedDeviceNode(FilterableTreeItem f)
        {
            return f is DeviceTreeItem && ((DeviceTreeItem) f).IsChecked;
        }

        private static bool HasMatchingChildren(FilterableTreeItem i)
        {
            // Used by UpdateAddGroupState to find selected groups that directly hold lamp-type
            // children.
            return i.Children.Count(IsRootItem) > 0;
        }

        private static bool IsRootItem(FilterableTreeItem i)
        {
            return i is DeviceTreeItemWrapper || i is G2LinearTreeItem;
        }

        private static string GetGroupLabel(Group it)
        {
            return it.Name;
        }

        private static int GetHierarchyLevel(Group it)
        {
            return it.HierarchyLevel;
        }
        private static bool HasGroupChildren(FilterableTreeItem i)
        {
            return i.Children.Count(IsGroupContainer) > 0;
        }

        private static bool IsGroupContainer(FilterableTreeItem i)
        {
            return i is GroupTreeItem;
        }

        private static bool IsLampDevice(Device d)
        {
            return d.DeviceType == Oblania.Controller.Controller.DeviceTypes.Lamp;
        }

        private static string GetDeviceSerial(Device it)
        {
            return it.SerialNumber;
        }

        private static bool IsControllerDevice(Device d)
        {
            return d.DeviceType == Oblania.Controller.Controller.DeviceTypes.Keypad;
        }

        private static string GetControllerSerial(Device it)
        {
            return it.SerialNumber;
        }

        private static bool IsDistributedController(Device d)
        {
            return d.DeviceType == Oblania.Controller.Controller.DeviceTypes.DistributedController;
        }

        private static string GetDistributedControllerSerial(Device it)
        {
            return it.SerialNumber;
        }

        private static bool IsSatelliteDevice(Device d)
        {
            return d.DeviceType == Oblania.Controller.Controller.DeviceTypes.Satellite;
        }

        private static string GetSatelliteSerial(Device it)
        {
            return it.SerialNumber;
        }
    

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
		    // Only a group item whose group is the location's root group matches, compared with
		    // ==.
		    return item is GroupTreeItem && ((item as GroupTreeItem).Group == Location.RootGroup);
	    }
	    
    

        private async Task DisplayDiagnosticsAsync()
        {
            // The dialog service builds the diagnostics view model, which is sent as a
            // ViewModelMessage so it can be shown.
            var messageNavigate = new MessageDefinitions.ViewModelMessage
            {
                ViewModel = await _dialogService.CreateDiagnosticsAsync(_location, _messenger, _appContext, _persistenceService)
            };

            _messenger.Send<MessageDefinitions.ViewModelMessage>(messageNavigate);
        }

    

        /// <summary>
        /// Declared async void, so callers cannot await it or observe its completion.
        /// </summary>
        private async void CheckHubConnection()
        {
            // The wait cursor stays on until after the device reload and is cleared before the
            // status dialog is created.
            Mouse.OverrideCursor = Cursors.Wait;

            var message = await _dialogService.CreateWaitMessageAsync("Please wait...", "Checking the connection to your hubs.");
            _messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = message });

            try
            {
                // A ProvisioningException logs one HubCommunicationFailure event per error. Any
                // other exception is forwarded as an ExceptionMessage. In both cases the method
                // goes on to recompute hub availability and reload devices.
                await _appContext.UpdateStatusAsync(true);
            }
            catch (ProvisioningException pe)
            {
                foreach (var error in pe.Errors)
                    _persistenceService.CreateEvent(Event.EventTypes.HubCommunicationFailure, error.EventMessage, Location, null);
            }
            catch (Exception e)
            {
                _messenger.Send<MessageDefinitions.ExceptionMessage>(new MessageDefinitions.ExceptionMessage { Error = e });
            }

            UpdateHubsUnavailable();

            await ReloadDevicesAsync();

            _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());

            Mouse.OverrideCursor = null;

            // The status dialog is told whether the hubs are available, the inverse of
            // HubsUnavailable.
            _messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = await _dialogService.ShowDeviceStatusAsync(!HubsUnavailable, Location, Location.SatelliteClouds) });
        }

    

	    private async Task AddNewSubGroup()
	    {
		    var templates = NewGroupSuggestionsListVM.GetSelectedItems();
		    var targets = MyDevicesVM.GetSelectedTreeItems();
		    // Sub-groups are added only under exactly one selected group. Any other selection does
		    // nothing.
		    if (targets.Count() != 1 || !(targets.First() is GroupTreeItem))
		    {
			    return;
		    }

		    var treeView = MyDevicesVM.GetSelectedTreeItems().First() as GroupTreeItem;
		    // A target at depth 50 or deeper gets no further sub-groups.
		    if (treeView.Depth >= 50)
		    {
			    return;
		    }

		    var group = treeView.Group;
		    foreach (var template in templates)
		    {
			    // Each selected suggestion creates one group that copies the template's
			    // descriptors. The group is attached under the target before it is named.
			    var newGroup = _location.CreateNewGroup();
			    newGroup.Descriptors = (template as GroupTreeItem).Group.Descriptors;
			    group.AddSubGroup(newGroup);
			    // The name is derived from the template's name so it avoids every other group name
			    // in the location. It is then also added as a descriptor.
			    newGroup.Name = StringHelpers.CreateAllowedNameFromTemplate((template as GroupTreeItem).Group.Name,
					    newGroup.Location.Groups.Where(x => x != newGroup)
							    .Select(GetGroupName), true);
			    newGroup.AddDescriptor(newGroup.Name);
			    var message = new MessageDefinitions.GroupSelectedMessage();
			    message.Group2 = newGroup;
			    message.Tag = this;
			    _messenger.Send(message);
			    // Children are reloaded on each pass so the new group shows. Selection then moves
			    // from the parent to its first group child, which need not be the group just
			    // created.
			    await treeView.ReloadChildrenAsync();
			    treeView.IsExpanded = true;
			    treeView.IsSelected = false;
			    var selected  = treeView.Children.FirstOrDefault(IsGroupItem);
			    if (selected != null)
			    {
				    selected.IsSelected = true;
			    }
		    }
	    }
    
    

        private void UpdateCanAddVirtualDevice()
        {
            // Recomputes only the virtual-device half of the rule in UpdateAddVirtualDeviceButton,
            // and leaves the button label unchanged.
            CanAddVirtualDevice = VirtualDeviceListVM.GetSelectedItems().Any();
        }

    }
}
