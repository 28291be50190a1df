/*
 * Rebuilds a location's discovery tree from devices found on the network, and moves a chosen
 * device into the installation. UpdateDiscoveryListAsync resets the counters and asks the dialog
 * service for a fresh tree. It keeps lamps, satellites, distributed controllers and keypads that
 * are not yet known by MAC address, then adds them type by type with running default names.
 * TryMoveDeviceAsync assigns one item's device to targetNetwork and saves the location; only if
 * that succeeds does it assign groups and save again. Both methods record provisioning failures as
 * events and show a short message in the item's remarks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.UI.Reporting;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        /// <summary>
        /// Rebuilds the discovery list from the devices that were found on the network.
        /// </summary>
        public async Task UpdateDiscoveryListAsync(IEnumerable<Device> discoveredDevices)
        {
            // The list is rebuilt from scratch, so the counters restart at zero and each loop
            // below adds to one of them.
            DiscoveredLampsCount = 0;
            DiscoveredKeypadsCount = 0;
            DiscoveredSatellitesCount = 0;
            DiscoveredHubsCount = 0;

            // A new tree view is created on every call, so nodes from an earlier discovery are not
            // carried over.
            DiscoveryListVM = await _dialogService.CreateFilterableTreeViewAsync();

            var rootNode = DiscoveryListVM.RootNode;
            // Only multipan-capable locations get a title image; otherwise it is cleared to null.
            DiscoveryListVM.TitleImage = Location.IsMultipanCapable
                ? "pack://application:,,,/Oblania.MockUp;component/Resources/DeviceIcons/n4_device_list.png"
                : null;
            DiscoveryListVM.TitleText = DeviceCountSummary;
            DiscoveryListVM.ShowTitle = true;

            // A set, so a device object that appears twice in the input is listed once.
            var newDevices = new HashSet<Device>();

            foreach (var device in discoveredDevices)
            {
                // Other device types are ignored, so nothing here raises DiscoveredHubsCount.
                if (device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Lamp
                    || device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Satellite
                    || device.DeviceType == Oblania.Controller.Controller.DeviceTypes.DistributedController
                    || device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Keypad)
                {
                    var existing = _location.GetExisitingDeviceFromMAC(device.LongAddress);
                    if (existing == null)
                    {
                        newDevices.Add(device);
                    }
                    else if (_location.IsSecureInstallation)
                    {
                        newDevices.Add(device);
                        _location.DeleteDeviceFromInstallation(existing);
                        _messenger.Send(new MessageDefinitions.DeviceRemovedMessage { Tag = this, Device = existing });
                    }
                }
            }

            // One index is shared by all four loops, so default names run on across types: two
            // lamps become "1" and "2", and the first keypad becomes "3".
            int index = 1;

            // Sorting by serial within each type keeps the numbering order the same for the same
            // set of devices.
            foreach (var device in newDevices.Where(IsLampDevice).OrderBy(GetDeviceSerial))
            {
                var lamp = device as Lamp;
                lamp.SetDefaultName((index++).ToString());

                var lampItem = await _dialogService.CreateLampItemAsync(lamp, _appContext, rootNode, 600);
                lampItem.ShowCheckBox = true;
                lampItem.UpdateRemarks(_location);
                DiscoveryListVM.AddNode(lampItem);
                DiscoveredLampsCount += 1;
            }

            foreach (var device in newDevices.Where(IsControllerDevice).OrderBy(GetControllerSerial))
            {
                var keypad = device as Keypad;
                keypad.SetDefaultName((index++).ToString());

                var keypadItem = await _dialogService.BuildKeypadItemAsync(keypad, _appContext, rootNode, true, 600);
                keypadItem.ShowCheckBox = true;
                keypadItem.UpdateRemarks(_location);
                DiscoveryListVM.AddNode(keypadItem);
                DiscoveredKeypadsCount += 1;
            }

            foreach (var device in newDevices.Where(IsDistributedController).OrderBy(GetDistributedControllerSerial))
            {
                // The type check guards the cast, so a device that fails it is skipped without a
                // name or a number.
                if (!(device is DistributedController))
                    continue;

                var distributedController = device as DistributedController;
                distributedController.SetDefaultName((index++).ToString());

                var controllerItem = new DistributedControllerTreeItem(_messenger, distributedController, _appContext, rootNode, true);
                await controllerItem.RefreshAsync();
                controllerItem.ShowCheckBox = true;
                controllerItem.UpdateRemarks(_location);
                DiscoveryListVM.AddNode(controllerItem);
                // Distributed controllers are counted together with satellites.
                DiscoveredSatellitesCount += 1;
            }

            foreach (var device in newDevices.Where(IsSatelliteDevice).OrderBy(GetSatelliteSerial))
            {
                if (!(device is Satellite))
                    continue;

                var satellite = device as Satellite;
                satellite.SetDefaultName((index++).ToString());

                var satelliteItem = new SatelliteTreeItem(_messenger, satellite, _appContext, rootNode, true, 600);
                await satelliteItem.RefreshAsync();
                satelliteItem.ShowCheckBox = true;
                DiscoveryListVM.AddNode(satelliteItem);
                DiscoveredSatellitesCount += 1;

                // A failed linear count update is recorded and shown on this item only; the loop
                // goes on with the remaining satellites.
                try
                {
                    await _appContext.Devices.UpdateDeviceLinearCountAsync(satellite, false);
                    satelliteItem.UpdateRemarks(_location);
                }
                catch (ProvisioningException ex)
                {
                    // An exception thrown inside a catch block is not caught by the sibling catch
                    // below, so this one leaves the method.
                    if (ex.Errors.Count() != 1)
                        throw new Exception("only one error should be thrown from CheckAttachedLinears.");

                    var error = ex.Errors.First();
                    _persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, error.EventMessage, (LocationMetaData)_location, (Device)null);
                    satelliteItem.Remarks = error.UserShortMessage;
                }
                catch (Exception ex)
                {
                    _persistenceService.CreateExceptionEvent(ex, (LocationMetaData)_location, "", (Device)null);
                    satelliteItem.Remarks = "Unexpected Error";
                }
            }

            // Notifies bindings once, after every node has been added.
            RaisePropertyChanged(() => DiscoveryListVM);
        }

        /// <summary>
        /// Provisions the device if needed, moves it and assigns it to the given groups.
        /// </summary>
        /// <returns>True when the device could be moved.</returns>
        public async Task<bool> TryMoveDeviceAsync(DeviceTreeItem item, IEnumerable<GroupTreeItem> groups)
        {
            // Either catch sets this to false, which skips group assignment and is the value
            // returned.
            bool success = true;

            try
            {
                // Satellites are assigned to the network and get their linear count updated before
                // the general device assignment.
                if (item is SatelliteTreeItem)
                {
                    await _appContext.NetworkService.AssignSatelliteToNetworkAsync(item.Device as Satellite, targetNetwork);
                    await _appContext.Devices.UpdateDeviceLinearCountAsync(item.Device as Satellite, false);
                }

                await _appContext.NetworkService.AssignDeviceToNetwork(item.Device, targetNetwork);
                await _persistenceService.SaveLocationAsync(_location, true);
            }
            catch (ProvisioningException ex)
            {
                success = false;

                // More or fewer than one error escapes to the caller instead of being turned into
                // a false result.
                if (ex.Errors.Count() != 1)
                    throw new Exception("there should only be 1 error from ProvisionDeviceAsync.");

                var error = ex.Errors.First();
                item.Remarks = error.UserShortMessage;
                _persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, error.EventMessage, (LocationMetaData)_location, (Device)null);

                // Incompatible-device errors still propagate to the caller after the remarks and
                // the event are set.
                if (ex.Errors.First() is IncompatibleDevice<Device>)
                    throw ex;
            }
            catch (Exception ex)
            {
                success = false;
                _persistenceService.CreateExceptionEvent(ex, (LocationMetaData)_location, "", (Device)null);
                item.Remarks = "Unexpected Error";
            }

            // The second save persists the group assignment made just before it.
            if (success)
            {
                await AssignDeviceToGroupsAsync(item, groups);
                await _persistenceService.SaveLocationAsync(_location, true);
            }

            return success;
        }
    }
}
