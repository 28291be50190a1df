/*
 * Provisions the devices checked in the discovery list into the groups selected in the My Devices
 * tree, moving each one with TryMoveDeviceAsync after checks that depend on its type. Satellites
 * first refresh their attached linear count and may ask the user whether to continue, keypads need
 * a free logical in the location, and dimmable items can pull in the root group when no group is
 * selected. Outcomes are collected in flags during the loop and shown as dialogs only after it
 * ends, each followed by a FlagMessage. The wait cursor and IsProcessing span the whole run, and
 * the discovery counts and list title are updated as devices move.
 */
#region using

using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.UI.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Keypad = Oblania.Data.Entities.Keypad;
using Satellite = Oblania.Data.Entities.Satellite;
using Device = Oblania.Data.Entities.Device;
using SatelliteCloud = Oblania.Data.Entities.SatelliteCloud;

#endregion

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        /// <summary>
        /// Runs as async void from a UI command, so exceptions that escape (the one-error
        /// check) are not observed by any caller. Every
        /// exit path must clear Mouse.OverrideCursor itself, because nothing else resets the wait
        /// cursor.
        /// </summary>
        private async void ProvisionDevicesAsync()
        {
            // The wait cursor goes up before any await; each dialog below clears it first so the
            // user can respond, and the last lines clear it again.
            Mouse.OverrideCursor = Cursors.Wait;

            //Step 1: Find the selected group(s).
            List<FilterableTreeItem> selectedDevices = DiscoveryListVM.RootNode.Children.Where(HasCheckedDevice).ToList();
            // Deferred LINQ query: each Any() or Count() on selectedGroups reads the tree's
            // selection again instead of using a snapshot.
            IEnumerable<GroupTreeItem> selectedGroups = MyDevicesVM.ListVM.RootNode.GetSelfAndDescendants().Where(IsGroupFilterItem).Select(AsGroupItem);
            GeneralErrorViewModel feedbackError;
            //check to see if keypads have been selected into more than one group.
            if (selectedDevices.Any(IsZoneItem) && selectedGroups.Count() > 1)
            {
                // Example: any checked zone item with groups A and B both selected returns here
                // before any device is touched.
                feedbackError = await _dialogService.CreateGeneralErrorAsync("Grouping Error", "Keypads can only be provisioned into one group.", "When provisioning a keypad, ensure only one group is selected.");
                Mouse.OverrideCursor = null;
                _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = feedbackError });
                return;
            }

            //not possible.. just to make sure.
            if (!selectedDevices.Any())
            {
                var feedbackError2 = await _dialogService.CreateGeneralErrorAsync("No Devices to Add", "Please select at least one device to add.", "Select devices by clicking the check box or by selecting one or more devices and pressing the space bar on your keyboard.");
                Mouse.OverrideCursor = null;
                _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = feedbackError2 });
                return;
            }

            // Set only after both early-return checks pass, so those exits only reset the cursor;
            // it is cleared at the very end.
            IsProcessing = true;

            // Records that selecting the root group threw; after the loop this shows the 'Cannot
            // Provision Lamp' dialog.
            bool codePointWasCalled = false;

            //select the default group when no group is selected. do this inside a try/catch for small risk condition.
            try
            {
                // The root group is selected only when no group is selected and at least one
                // dimmable item is checked, so those items have a destination.
                if (!selectedGroups.Any() && selectedDevices.Any(IsDimmableItem))
                {
                    MyDevicesVM.GetRootGroupItem().IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;

                //this bool is here to indicate that the catch statement was called. It is used once we are unable to provision a group because of too many selected devices.
                codePointWasCalled = true;
                //if an exception occurs, remove all the selected devices so you don't add more than the maximum number of devices.
                selectedDevices = selectedDevices.Where(IsNotLamp).ToList();
                _persistenceService.CreateExceptionEvent(ex, _location, "", null);
            }

            // Rebuilt here, after the root group may have been selected, so the selection is read
            // again before FilterForExistingGroups narrows it.
            selectedGroups = MyDevicesVM.ListVM.RootNode.GetSelfAndDescendants().Where(IsGroupNode).Select(AsGroupNode);
            foreach (FilterableTreeItem device in selectedDevices)
            {
                // Items never reached because the loop breaks at the Zigbee device limit keep this
                // remark.
                device.Remarks = "Processing...";
            }
            selectedGroups = FilterForExistingGroups(selectedGroups);

            // Outcome flags are gathered during the loop, so one failing device does not stop the
            // others; the matching dialogs appear only after the loop.
            bool cannotProvisionKeypad = false;

            bool hasFailedToAddDevices = false;

            bool hasReachedCompatibleDeviceLimit = false;
            ProvisioningError incompatibleDeviceError = null;
            foreach (FilterableTreeItem selectedItem in selectedDevices)
            {
                // Every checked item is taken as a DeviceTreeItem, and the type of its Device
                // decides which branch runs.
                var deviceTreeItem = selectedItem as DeviceTreeItem;
                var device1 = deviceTreeItem.Device;
                if (device1 is Satellite satellite)
                {
                    ProvisioningError singleIncompatibleDevice = null;

                    try
                    {
                        //Step 2: Check that all attached Linears are compatible
                        await _appContext.Devices.UpdateDeviceLinearCountAsync(satellite, false);

                        // A satellite with linears and no group gets the root's first child as its
                        // group. selectedGroups is replaced and not restored, so every later
                        // device in this loop goes to that group too.
                        if (satellite.NumLinearOnNetwork > 0 && selectedGroups.Count() < 1)
                        {
                            var defaultGroups = new HashSet<GroupTreeItem>();
                            defaultGroups.Add(MyDevicesVM.ListVM.RootNode.Children.First() as GroupTreeItem);
                            selectedGroups = defaultGroups;
                        }
                    }
                    catch (ProvisioningException exHard)
                    {
                        // Exactly one error is expected; it is logged and becomes this satellite's
                        // error for the prompt below.
                        if (exHard.Errors.Count() != 1)
                            throw new Exception("only 1 error should be thrown from CheckAttachedLinears");

                        var error = exHard.Errors.First();
                        _persistenceService.CreateEvent(Oblania.Data.Entities.Event.EventTypes.ErrorCondition, error.EventMessage, _location, null);
                        singleIncompatibleDevice = error;
                    }
                    catch (Exception ex)
                    {
                        _persistenceService.CreateExceptionEvent(ex, _location, "", null);
                        // Any other failure is wrapped as a DeviceReportError so it goes through
                        // the same Continue/Cancel prompt.
                        singleIncompatibleDevice = new DeviceReportError<Device>(satellite, ex.Message, "Unexpected Error", "Something unexpected happened while checking the linear attached to this Satellite.", "If there are no attached linear you can Continue, otherwise please cancel and try again. If the problem persists contact Oblania Support", "");
                    }


                    if (singleIncompatibleDevice != null)
                    {
                        Mouse.OverrideCursor = null;

                        //Step 4: Check all Satellites for Compatibility
                        if (singleIncompatibleDevice is DongleCommunicationError<SatelliteCloud> || singleIncompatibleDevice is LongLinearRun)
                        {
                            GeneralErrorViewModel feedbackError2 = await _dialogService.CreateGeneralErrorAsync(singleIncompatibleDevice.UserShortMessage, singleIncompatibleDevice.UserLongMessageHeader, singleIncompatibleDevice.UserLongMessage);
                            await feedbackError2.ConfirmAsync();
                            _messenger.Send(new MessageDefinitions.FlagMessage());
                            deviceTreeItem.Remarks = singleIncompatibleDevice.UserShortMessage;
                            continue;
                        }
                        else
                        {
                            OperationErrorViewModel feedbackError2 = await _dialogService.CreateOperationErrorAsync(singleIncompatibleDevice.UserShortMessage, singleIncompatibleDevice.UserLongMessageHeader, singleIncompatibleDevice.UserLongMessage, "CONTINUE", "CANCEL");
                            ConfirmationResult operationChoice = await feedbackError2.AwaitOperationAsync();

                            // Acknowledged (CONTINUE) leaves the switch and falls through to
                            // provisioning despite the error; any other result marks the item and
                            // skips it.
                            switch (operationChoice)
                            {
                                case ConfirmationResult.Acknowledged:
                                    _messenger.Send(new MessageDefinitions.FlagMessage());
                                    break;
                                default:
                                    _messenger.Send(new MessageDefinitions.FlagMessage());
                                    deviceTreeItem.Remarks = singleIncompatibleDevice.UserShortMessage;
                                    continue;
                            }
                        }
                    }
                }
                else if (device1 is Keypad)
                {
                    //the number of available logicals of a location include energy cap, as expected. Cannot create a keypad if energy cap has been reached.
                    if (_location.GetNumberOfAvailableLogicals < 1)
                    {
                        cannotProvisionKeypad = true;
                        selectedItem.Remarks = "";
                        continue;
                    }
                }

                //Finally, provision the group... don't provision if any of the above have failed.
                try
                {
                    // Satellites reach this point only with no error or after the user chose
                    // CONTINUE.
                    var success = await TryMoveDeviceAsync(deviceTreeItem, selectedGroups);

                    if (success)
                    {
                        //this is the key that has to be turned for showing the publish button.
                        _location.NoPublishAttemptSinceDeviceAdded = true;
                        // Counters go down by device type; anything that is neither a Satellite
                        // nor a Keypad counts as a lamp.
                        if (device1 is Satellite)
                            DiscoveredSatellitesCount -= 1;
                        else if (device1 is Keypad)
                            DiscoveredKeypadsCount -= 1;
                        else
                            DiscoveredLampsCount -= 1;
                    }
                    else
                    {
                        // A false result only sets the flag for the 'Failed To Add Devices'
                        // dialog; nothing is logged here.
                        hasFailedToAddDevices = true;
                    }
                }
                catch (ProvisioningException exDevice)
                {
                    var eroObject = exDevice.Errors.FirstOrDefault();
                    // Only an IncompatibleDevice error is kept, and the loop goes on. If several
                    // devices fail this way, the last error is the one shown. Any other
                    // provisioning error is logged and counted as a failed add, and the loop goes on.
                    if (eroObject is IncompatibleDevice<Device>)
                    {
                        incompatibleDeviceError = exDevice.Errors.FirstOrDefault();
                        hasReachedCompatibleDeviceLimit = true;
                    }
                    else
                    {
                        _persistenceService.CreateExceptionEvent(exDevice, _location, "");
                        hasFailedToAddDevices = true;
                    }

                }

                // Checked after every device, whether it was added or not; once
                // ReachedZigbeeDeviceLimit is set, the remaining devices are not attempted.
                CheckZigbeeDeviceLimit();

                if (ReachedZigbeeDeviceLimit)
                    break;
            }


            if (cannotProvisionKeypad)
            {
                Mouse.OverrideCursor = null;
                GeneralErrorViewModel feedbackError2 = await _dialogService.CreateGeneralErrorAsync("Cannot Provision Keypad","This installation cannot address any more groups. To create a new group in this installation, you will need to either delete a group, deprovision a keypad, remove all DMX triggers from a satellite, or remove all Analog IO configuration from a satellite.","");
                _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = feedbackError2 });
                await feedbackError2.ConfirmAsync();
                _messenger.Send(new MessageDefinitions.FlagMessage());
            }

            // Shown when selecting the root group threw earlier and the lamps were removed from
            // the work list.
            if (codePointWasCalled)
            {
                Mouse.OverrideCursor = null;
                GeneralErrorViewModel feedbackError2 = await _dialogService.CreateGeneralErrorAsync("Cannot Provision Lamp", "This installation cannot address any more groups. To create a new group in this installation, you will need to either delete a group, deprovision a keypad, remove all DMX triggers from a satellite, or remove all Analog IO configuration from a satellite.", "");
                _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = feedbackError2 });
                await feedbackError2.ConfirmAsync();
                _messenger.Send(new MessageDefinitions.FlagMessage());
            }

            // The incompatible dialog takes precedence: when it is shown, 'Failed To Add Devices'
            // is not, even if some adds also failed.
            if (hasReachedCompatibleDeviceLimit)
            {
                Mouse.OverrideCursor = null;
                //mark the selected devices that are not compatible with this installation.
                foreach (FilterableTreeItem fti in selectedDevices)
                {
                    // Remarks are worked out again for each device with CompatibilityChecker,
                    // since only the last IncompatibleDevice error was kept.
                    if (!CompatibilityChecker.IsCompatibleDevice((fti as DeviceTreeItem).Device, _location))
                    {
                        fti.Remarks = "Incompatible Device";
                    }
                }
                // incompatibleDeviceError is always set whenever hasReachedCompatibleDeviceLimit
                // is true, since both are assigned together in the catch above.
                GeneralErrorViewModel feedbackError2 = await _dialogService.CreateGeneralErrorAsync("Incompatible Device", "One or more selected devices are not compatible with this type of installation.", incompatibleDeviceError.UserLongMessageHeader);
                _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = feedbackError2 });
                await feedbackError2.ConfirmAsync();
                _messenger.Send(new MessageDefinitions.FlagMessage());
            }
            else if (hasFailedToAddDevices)
            {
                Mouse.OverrideCursor = null;
                GeneralErrorViewModel feedbackError2 = await _dialogService.CreateGeneralErrorAsync("Failed To Add Devices", "One or more devices were not added to this installation. Please try again.", "");
                _messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = feedbackError2 });
                await feedbackError2.ConfirmAsync();
                _messenger.Send(new MessageDefinitions.FlagMessage());
            }

            // The title summary is refreshed after the counters changed in the loop.
            DiscoveryListVM.TitleText = DeviceCountSummary;

            //this is to handle the case in which the user adds all devices.
            if (MyDevicesVM.CountDevicesInGroups() > 0 && DiscoveryListVM.RootNode.SubItemsCount == 0)
            {
                Mouse.OverrideCursor = null;
                OperationErrorViewModel deviceServicePopUp = await _dialogService.CreateOperationErrorAsync("No Devices Left", "You have added all devices from the list", "Would you like to refresh the list to try find more devices to add, or proceed to the next step?", "Refresh", "Proceed");
                ConfirmationResult popUpChoice = await deviceServicePopUp.AwaitOperationAsync();
                _messenger.Send(new MessageDefinitions.FlagMessage());
                // The wait cursor comes back for the follow-up work below; the final lines clear
                // it.
                Mouse.OverrideCursor = Cursors.Wait;

                switch (popUpChoice)
                {
                    // Acknowledged is the 'Refresh' button and runs discovery again through
                    // AddDevices(true); 'Proceed' or any other result closes the provisioning
                    // popup.
                    case ConfirmationResult.Acknowledged:
                        AddDevices(true);
                        break;
                    default:
                        await CloseProvisioningPopup();
                        break;
                }
            }

            Mouse.OverrideCursor = null;
            IsProcessing = false;
            // SupportsDS is raised so bindings read it again now that devices have been moved.
            RaisePropertyChanged(() => SupportsDS);
        }
    }
}
