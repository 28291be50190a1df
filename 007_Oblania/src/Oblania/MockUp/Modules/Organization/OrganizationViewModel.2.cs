using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        private void UpdateTreeState()
        {
            IEnumerable<FilterableTreeItem> selectedItems = _groupSelection.GetItems();
            IEnumerable<FilterableTreeItem> enabledItems = _groupTree.GetItems();

            UpdateAddGroupState(selectedItems, enabledItems);
        }

        private void UpdateAddGroupState(IEnumerable<FilterableTreeItem> selectedItems, IEnumerable<FilterableTreeItem> enabledItems)
        {
            bool belridorNetwork        = _location.CompatibilityType == LocationMetaData.CompatibilityTypes.OblaniaOnly;
            bool anyGroupSelected     = selectedItems.Any();
            bool groupInGroupSelected = false;

            // In the default compatibility mode the group-in-group test is skipped. Any selection
            // then allows adding a group.
            if (_location.CompatibilityType != default(LocationMetaData.CompatibilityTypes))
            {
                groupInGroupSelected = enabledItems.Any(HasMatchingChildren);
            }

            // Adding needs at least one selected group and no enabled item whose children include
            // a DeviceTreeItemWrapper or G2LinearTreeItem.
            CanAddNewGroup = anyGroupSelected && !groupInGroupSelected;

            if (!CanAddNewGroup)
            {
                // The hover text is only updated while adding is blocked. The specific message
                // needs the group-in-group case outside OblaniaOnly mode. Every other blocked
                // case, including group-in-group under OblaniaOnly, gets the generic prompt.
                CannotAddNewGroupHoverMessage = (groupInGroupSelected && !belridorNetwork) ? "When using the Belridor Control System, groups cannot be added to other groups containing lamps." : "Please select a group to add below.";
            }
        }

        private void UpdateCanAddVirtualDevice()
        {
            CanAddVirtualDevice = _checkedDevices.GetItems().Any();
        }

        private void UpdateReachedLimitState(IEnumerable<FilterableTreeItem> treeItems)
        {
            // Save state is recomputed only for a non-default compatibility mode with a Zigbee
            // network. In any other case _canSave keeps whatever value it already had.
            if (_location.CompatibilityType != default(LocationMetaData.CompatibilityTypes) && _hasZigbeeNetwork)
            {
                // _canSave is set to true first so an earlier block does not persist.
                // CheckZigbeeDeviceLimit may then clear it, and the group-children test below may
                // clear it too.
                _canSave = true;

                CheckZigbeeDeviceLimit();

                // Save stays enabled only if the limit check left _canSave true and no top-level
                // tree item has a group among its children.
                _canSave = _canSave && !treeItems.Any(HasGroupChildren);
            }
        }

        private void UpdateAddVirtualDeviceButton(IEnumerable<FilterableTreeItem> loopItems)
        {
            // The button targets a group only when there is exactly one loop item and it is a
            // GroupTreeItem. Null, empty or multiple items disable it and reset the label to "Add
            // to".
            if (loopItems != null && loopItems.Count() == 1 && loopItems.First() is GroupTreeItem)
            {
                GroupTreeItem loopItem = loopItems.First() as GroupTreeItem;

                // Even with a valid target, the button stays disabled until at least one device is
                // checked.
                CanAddVirtualDevice = _checkedDevices.GetItems().Any();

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
            // The device leaves the available-device tree before the added message is sent. The
            // count is then re-read from the network.
            _deviceTree.Remove(deviceItem);

            _messenger.Send(new MessageDefinitions.DeviceAddedMessage()
            {
                Tag = this,
                Device =deviceItem.Device
            });

            UpdateZigbeeDeviceCount();

            // Each group on the path is expanded so the newly placed device is visible in the
            // tree.
            foreach (GroupTreeItem item in recursionItems)
            {
                item.IsExpanded = true;
            }
        }

        private void UpdateZigbeeDeviceCount()
        {
            AddedDeviceCount = _zigbeeNetwork.ProvisionedZigbeeDevices.Count();
        }

        private void CheckZigbeeDeviceLimit()
        {
            // The limit is inclusive. At 50 provisioned devices, refresh and save are both
            // blocked, while 49 leaves every flag untouched. Nothing here sets
            // ReachedZigbeeDeviceLimit back to false.
            if (_zigbeeNetwork.ProvisionedZigbeeDevices.Count() >= 50)
            {
                this.ReachedZigbeeDeviceLimit = true;

                _canRefresh = false;
                _canSave = false;
            }
        }

        /// <summary>
        /// Any unrecognised range falls through to the Maximum value of 16, so new enum members get
        /// the largest allowance.
        /// </summary>
        private int GetMaximumDevicesFor(DiscoveryRange value)
        {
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
            // While provisioning is running the popup is always hidden, whatever devices exist.
            if (IsProvisioning)
            {
                ShowAddDevicesPopup = false;
                return;
            }

            if (_location.IsMultipanCapable)
            {
                // On multipan-capable locations the popup shows only when there is at least one N4
                // device and no other kind. An empty device list does not show it.
                if (_location.ProvisionedZigbeeDevices.Where(IsN4Device).Any() && _location.ProvisionedZigbeeDevices.Where(IsNotN4Device).Count() == 0)
                {
                    ShowAddDevicesPopup = true;
                    return;
                }
            }
            else
            {
                // On other locations the popup shows only when nothing has been provisioned yet.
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
            RaisePropertyChanged(() => SupportsDS);
        }

        private void OnGroupMessage(MessageDefinitions.GroupRemovedMessage m)
        {
            FindSelectedGroupFilter filter = new FindSelectedGroupFilter();
            filter.Message = m;

            // A refresh happens only when the removed-group message matches an item in the group
            // tree, so unrelated messages cost nothing.
            if (_groupTree.GetItems().Any(filter.MatchesSelectedGroup))
            {
                RefreshAsync();
            }
        }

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

        private void ResetAddDevicesState()
        {
            // The refresh is started before CanAddDevices is recomputed. The decision below reads
            // the current group tree, not the refreshed one.
            RefreshAsync();

            // In a non-default compatibility mode, any root group item in the tree blocks adding
            // devices.
            if (_location.CompatibilityType != default(LocationMetaData.CompatibilityTypes) && _groupTree.GetItems().Any(IsRootGroupItem))
            {
                CanAddDevices = false;
                return;
            }

            CanAddDevices = true;
        }

        public override void Cleanup()
        {
            // Each registration is undone with the same message type and handler. Otherwise the
            // messenger could keep calling into this disposed view model.
            _messenger.Unregister<MessageDefinitions.GroupRemovedMessage>(this, OnGroupMessage);
            _messenger.Unregister<MessageDefinitions.GroupChangedMessage>(this, OnDeviceMessage);
            _messenger.Unregister<MessageDefinitions.AnalogIoConfigurationMessage>(this, OnLocationMessage);
            _messenger.Unregister<MessageDefinitions.DimmerMessage>(this, OnKeypadMessage);
            _messenger.Unregister<MessageDefinitions.DmxOutFixtureMessage>(this, OnControllerMessage);
            _messenger.Unregister<MessageDefinitions.DeviceRemovedMessage>(this, OnSupportsDSChanged);
            _groupTree.Cleanup();
            _deviceSelection.Cleanup();
            _virtualDeviceSelection.Cleanup();
            // Child trees and selections are cleaned up before the base class.
            base.Cleanup();
        }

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

        private static string GetGroupName(Group it)
        {
            return it.Name;
        }

        private static bool IsGroupItem(FilterableTreeItem f)
        {
            return f is GroupTreeItem;
        }

        private static bool IsNoneButton(KeypadButton kb)
        {
            return kb.ButtonType == KeypadButtonType.None;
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
            // The provisioning flag is cleared before the flag message is sent, so receivers see
            // provisioning as finished.
            IsProvisioning = false;
            _messenger.Send(new MessageDefinitions.FlagMessage());
        }

        private void FinishAndRefresh()
        {
            // Unlike CompleteProvisioning, this leaves IsProvisioning unchanged and reloads the
            // tree after notifying.
            _messenger.Send(new MessageDefinitions.FlagMessage());
            ReloadTree();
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

        /// <summary>
        /// Wrapped devices and keypads always count as dimmable. A distributed controller counts
        /// only with a dimmer attached, and a satellite only with at least one linear on its
        /// network.
        /// </summary>
        private static bool IsDimmableItem(FilterableTreeItem i)
        {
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

        private static bool IsNotLamp(FilterableTreeItem boh)
        {
            // The item must be a DeviceTreeItem. Any other type makes the cast yield null and the
            // access throw.
            return !((boh as DeviceTreeItem).Device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Lamp);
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
            // USB devices and virtual keypads are never offered for selection.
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
            // True when at least one child is a wrapped device or a G2 linear item.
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
            // True when at least one direct child is a group. Deeper levels are not inspected.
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
            return d.DeviceType == Oblania.Controller.Controller.DeviceTypes.Controller;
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
    }
}
