/*
 * Assigns devices to the network and to groups, and checks firmware. AssignDeviceToGroupsAsync
 * sends the group assignment to the network service and, if that fails, sorts the single reported
 * error into one of four cases. Each case shows a dialog, and the user's answer decides whether to
 * record the assignment locally through AddDeviceToGroups or to retry. A retry calls the method
 * again with the same arguments. Events are logged through _persistenceService against the shared
 * _location, and ValidateFirmware posts a dialog message when the location's firmware is not
 * current.
 */
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.UI.Reporting;
using Oblania.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        /// <summary>
        /// Runs in order: network assignment, then event, then adding to provisionedDevices. If
        /// AssignDeviceToNetwork throws, the device is neither logged nor recorded.
        /// </summary>
        private async Task AddSatelliteToController(DeviceTreeItem deviceItem) {
            var device = deviceItem.Device;
            await _appContext.NetworkService.AssignDeviceToNetwork(device, targetNetwork);
            _persistenceService.CreateEvent(Event.EventTypes.DeviceProvisioning, "Device Provisioned", _location, device);
            provisionedDevices.Add(device);
        }

        private async Task AssignDeviceToGroupsAsync(DeviceTreeItem deviceItem, IEnumerable<GroupTreeItem> groups) {
            // A set, so several tree items wrapping the same Group send that group to the network
            // service only once.
            var groupSet = new HashSet<Group>();
            // The catch branches exclude each other, so at most one flag is set per call. The
            // if/else chain below checks errors first.
            bool invalidPowerLineConditions = false;
            bool missingFaceplate = false;
            bool incompatibleLinears = false;
            bool errors = false;         
            IncompatibleDevice<Device> incompatibleDevice = null;
            string errorMessage = "";
            var device = deviceItem.Device;
            foreach (var group in groups)
                groupSet.Add(group.Group);
            OperationErrorViewModel opError = null;
            try
            {
                await _appContext.NetworkService.AddDeviceToGroupsAsync(device, groupSet);
                // The local tree is updated only after the network call succeeds. On failure, the
                // user's choice below decides whether it is updated.
                AddDeviceToGroups(deviceItem, groups);
            }
            catch (ProvisioningException e) {
                // Zero or several errors throw a plain Exception. It leaves this method, because
                // the catch (Exception) clause below does not handle exceptions thrown inside a
                // sibling catch block.
                if (e.Errors.Count() != 1)
                    throw new Exception("There should only be 1 error from the post provisioning process.");
                var err = e.Errors.First();
                _persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, err.EventMessage, _location, null);
                // Compares exact runtime types, so a subclass of any listed type falls through to
                // the generic else branch.
                if (err.GetType() == typeof(InvalidLineConditions<Satellite>) || err.GetType() == typeof(InvalidLineConditions<Lamp>))
                {
                    invalidPowerLineConditions = true;
                    errorMessage = err.UserLongMessageHeader + " " + err.UserLongMessage;
                }
                else if (err.GetType() == typeof(KeypadFaceplateMissing))
                {
                    missingFaceplate = true;
                }
                else if (err.GetType() == typeof(IncompatibleLinearDetails) )
                {
                    incompatibleLinears = true;
                    // Kept so the dialog below can show its MessageDetail.
                    incompatibleDevice = (err as IncompatibleDevice<Device>);
                }
                else
                {
                    // Only this unrecognised case and the general catch mark the tree item. The
                    // three known cases leave Remarks unchanged.
                    deviceItem.Remarks = "Error! Try again.";
                    errors = true;
                    errorMessage = err.UserLongMessageHeader + " " + err.UserLongMessage;
                }
                   
            }
            catch (Exception exe)
            {
                deviceItem.Remarks = "Error! Try again.";
                _persistenceService.CreateExceptionEvent(exe, _location, "");
                errors = true;
                errorMessage = "Something unexcepted happened trying to provision " + deviceItem.Device.Name +
                    ". Please try again and if the problem persists contact Oblania Support";
            }

            if (errors)
            {
                
                opError = await _dialogService.CreateOperationErrorAsync("Provisioning Error", "Unable to completely configure " + device.Name,
                errorMessage, "IGNORE", "TRY AGAIN");

                // Clears any cursor override before the dialog waits for user input.
                Mouse.OverrideCursor = null;
                // Acknowledged means ignore here: the assignment is recorded locally even though
                // provisioning did not complete.
                if ((await opError.AwaitOperationAsync()) == ConfirmationResult.Acknowledged)
                {
                    _persistenceService.CreateEvent(Event.EventTypes.DeviceProvisioning, "User ignored post provisioning error.", _location, device);
                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    AddDeviceToGroups(deviceItem, groups);
                }
                else
                {
                    _persistenceService.CreateEvent(Event.EventTypes.DeviceProvisioning, "User retried the post provisioning process.", _location, device);
                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    // A retry recurses with the same arguments, and its flags start fresh. There
                    // is no retry limit, so each retry adds one level of awaited calls.
                    await AssignDeviceToGroupsAsync(deviceItem, groups);
                }
            }
            else if (invalidPowerLineConditions)
            {
                GeneralErrorViewModel generalError = await _dialogService.CreateGeneralErrorAsync("Provisioning Error", "Invalid Power Line Conditions Detected", errorMessage);
                Mouse.OverrideCursor = null;
                // If the dialog is not acknowledged, nothing further happens and the device is not
                // added to the groups locally.
                if ((await generalError.ConfirmAsync()) == ConfirmationResult.Acknowledged)
                {
                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    AddDeviceToGroups(deviceItem, groups);
                }

            }
            else if (missingFaceplate)
            {
                OperationErrorViewModel confirm = await _dialogService.CreateOperationErrorAsync("No Faceplate Found", device.Name + " could not communicate with its faceplate.",
                    "This keypad may have no faceplate or it may be poorly connected.  Ensure the connection to the keypad base is secure and try again.",
                    "Try again", "Ignore");
                await confirm.RunNoOpAsync();

                // In this dialog, Acknowledged means retry and any other result means accept the
                // keypad without a faceplate. This is the reverse of the generic error dialog
                // above.
                if ((await confirm.AwaitOperationAsync()) == ConfirmationResult.Acknowledged)
                {
                    await AssignDeviceToGroupsAsync(deviceItem, groups);
                }
                else
                {
                    _persistenceService.CreateEvent(Event.EventTypes.DeviceProvisioning, "User allowed a keypad with no faceplate to be provisioned", _location, device);
                    AddDeviceToGroups(deviceItem, groups);
                }

            }
            else if (incompatibleLinears)
            {
                // Only an IncompatibleLinearDetails sets the flag, so the cast holds.
                var incompatibleLinearDevice = (IncompatibleLinearDetails)incompatibleDevice;

                // Appended below the device's own MessageDetail, separated by a newline.
                var nextStep = "Replace these linears with compatible devices and try again.  If you click ignore, these linears will not function correctly.";

                OperationErrorViewModel confirm = await _dialogService.CreateOperationErrorAsync("IncompatibleLinears", device.Name + " has incompatible linears.",
                    incompatibleLinearDevice.MessageDetail + "\n" + nextStep,
                    "Try again", "Ignore");
                await confirm.RunNoOpAsync();

                // Same pattern as the faceplate case: Acknowledged retries, and any other result
                // logs the acceptance and records the assignment.
                if ((await confirm.AwaitOperationAsync()) == ConfirmationResult.Acknowledged)
                {
                    await AssignDeviceToGroupsAsync(deviceItem, groups);
                }
                else
                {
                    _persistenceService.CreateEvent(Event.EventTypes.DeviceProvisioning, "Incompatible Linear Provisioned.", _location, device);
                    AddDeviceToGroups(deviceItem, groups);
                }
            }
        }


        private async Task ValidateFirmware()
        {
            // Only a location whose firmware fails this check produces the dialog. Otherwise the
            // method does nothing.
            if (!LocationRules.IsFirmwareCurrent(_location))
            {
                
                    var generalError = await _dialogService.CreateGeneralErrorAsync("Firmware Upgrade Required", String.Empty,
                    "To configure your installation using this version of Design Studio, you need to update your devices. You can do so by opening this installation in the Oblania Tech Tool.");
                

                // The dialog is not awaited here. It is handed to whichever messenger recipient
                // handles ViewModelMessage, and the method returns without waiting for it.
                _messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = generalError });
                
            }    
        }

    }
}
