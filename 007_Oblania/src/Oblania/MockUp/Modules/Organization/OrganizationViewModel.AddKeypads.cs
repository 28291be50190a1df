/*
 * Adds keypads to an organizational group, opens the hub search, runs the confirmation flow before
 * discovering devices, and reloads the device list. AddKeypads reads both selection trees and
 * creates one keypad for each selected keypad node. A dialog confirms and configures each keypad,
 * and the result is announced through group-updated and device-added messages. ConfirmProvision
 * may ask for confirmation and a discovery range before calling DiscoverNewDevicesOnNetworkAsync.
 * RefreshDevicesAsync feeds repository devices into the list and related state, and shows a
 * general error dialog if that fails.
 */
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.KeypadControl;
using System;
using System.Linq;
using System.Windows.Input;
using Oblania.MockUp.Modules.Common;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        private async void AddKeypads()
        {
            var selectedItems = _deviceTypeTree.GetSelectedItems();
            var selectedGroups = _groupTree.GetSelectedItems();

            // Keypads are added only when exactly one group item is selected and it is a
            // GroupTreeItem. Zero or several selected groups add nothing.
            if (selectedGroups.Count() == 1 && selectedGroups.First() is GroupTreeItem)
            {
                GroupTreeItem tn = (_groupTree.GetSelectedItems().First() as GroupTreeItem);

                var group2 = tn.Group;

                foreach (var node in selectedItems)
                {
                    if (node is KeypadTreeItem)
                    {
                        Data.Entities.Keypad kp = new Data.Entities.Keypad(Location, true, 5);

                        var result = await _dialogService.ShowDeviceOptionsDialogAsync(kp, false);

                        // The first await only builds the options dialog. This second await shows
                        // it and gets the user's choice.
                        if (await result.ShowDialogAsync() != ConfirmationResult.Acknowledged)
                        {
                            // Cancelling removes the new keypad's association from Location, so
                            // the unconfirmed keypad is not kept, and the loop moves to the next
                            // node.
                            Location.RemoveAssociation(kp);
                            continue;
                        }

                        // The button count is set before the template copy or default assignment,
                        // so both work on the final set of buttons.
                        kp.ConfigureNumberOfButtons(result.NumButtons);

                        kp.OrganizationalGroup = group2;

                        if (result.SelectedKeypadTemplate != null)
                        {
                            kp.Template = result.SelectedKeypadTemplate;
                            kp.CopyFromTemplate();
                        }
                        else
                        {
                            // Without a template, only buttons whose type is None get default
                            // content, and buttons that already have a type stay as they are.
                            foreach (var button in kp.Buttons.Where(IsNoneButton))
                                button.AssignDefaultContent();
                        }


                        tn.IsExpanded = true;
                        // Both messages go out once per added keypad, so selecting two keypad
                        // nodes sends two GroupUpdatedMessages for the same group.
                        _messenger.Send<MessageDefinitions.GroupUpdatedMessage>(new MessageDefinitions.GroupUpdatedMessage { Group = group2, Tag = this });

                        _messenger.Send<MessageDefinitions.DeviceAddedMessage>(new MessageDefinitions.DeviceAddedMessage { Device = kp, Tag = this });
                    }
                }
            }
        }

        async void AddHubs()
        {
            // The flag is set before the search is awaited and is not reset in this method.
            IsAddingHubs = true;
            await _hubSearchService.ShowHubSearchAsync(Organization, Location);
        }

        async void ConfirmProvision()
        {
            if (TreeNode == null)
                return;

            // The warning appears only when some child of the root node passes IsCheckedDevice.
            if (TreeNode.RootNode.Children.Where(IsCheckedDevice).Any())
            {
                var confirmation = await _dialogService.ShowConfirmationAsync("Are you sure?", "You have selected devices that haven't been provisioned yet.", "", "Cancel", "Continue");

                // An acknowledged answer ends the method without discovery. Any other answer
                // continues, and a FlagMessage is sent on both paths.
                if (await confirmation.AwaitOperationAsync() == ConfirmationResult.Acknowledged)
                {
                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    return;
                }

                _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
            }

            if (Location.IsMultipanCapable)
            {
                var discoveryRangeSelector = await _dialogService.CreateDiscoveryRangeSelectorAsync(discoveryRange);

                if (await discoveryRangeSelector.ShowDialogAsync() != ConfirmationResult.Acknowledged)
                {
                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    return;
                }

                _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());

                // The chosen range is stored in the field that is passed back to the selector, so
                // the next call opens with it preselected.
                discoveryRange = (DiscoveryRange)discoveryRangeSelector.DeviceDiscoveryRange;

                await DiscoverNewDevicesOnNetworkAsync();
            }
            else
            {
                await DiscoverNewDevicesOnNetworkAsync();
            }
        }
    

        private static bool IsNoneButton(KeypadButton kb)
        {
            return kb.ButtonType == KeypadButtonType.None;
        }

    

        async Task ProvisioningHelpPopupClosed()
        {
        }

        async Task RefreshDevicesAsync()
        {
            // The error dialog is created after the try block, so a failure while creating it is
            // not caught by this handler.
            bool refreshFailed = false;

            try
            {
                // The devices are read once and the same collection goes to all four updates, so
                // they all work from one snapshot.
                var devices = _deviceRepository.GetDevices();
                _deviceList.Refresh(devices);
                await UpdateSelectionAsync(devices);
                UpdateAddVirtualDeviceButton(devices);
                UpdateReachedLimitState(devices);
            }
            catch (Exception e)
            {
                _persistenceService.CreateExceptionEvent(e, _location, "", null);
                refreshFailed = true;
            }

            if (refreshFailed)
            {
                GeneralErrorViewModel error = await _dialogService.CreateGeneralErrorAsync();
                _messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = error });
            }
        }
    }
}
