/*
 * Finishes device provisioning for an installation. CloseProvisioningPopup first calls
 * ValidateSetupAsync, which asks for confirmation when devices are still checked in the discovery
 * list and can cancel the finish. It then shows a wait message and refreshes network discovery for
 * the provisioned devices. A failure leads to an ignore/retry dialog; success leads to a firmware
 * check on the provisioned devices. Finally, depending on multipan capability and the outcome, it
 * either starts adding devices again or reloads the device list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Oblania.Controller;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.Types;
using Oblania.Utils;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        public async Task CloseProvisioningPopup()
        {
            // Set to true when the refresh succeeds or the user ignores the error. Together with
            // IsMultipanCapable, it decides whether AddDevices(true) runs instead of
            // ReloadDevicesAsync.
            bool increaseUseCount = false;
            // ValidateSetupAsync returns true only when the user picked Go Back on the
            // pending-devices prompt, so nothing else is done in that case.
            bool cancelled = await ValidateSetupAsync();

            if (cancelled)
            {
                Mouse.OverrideCursor = null;
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            WaitMessageViewModel waitMessage = await _dialogService.CreateWaitMessageAsync("Please Wait", "Finalizing the provisioning process. This will take approximately 15 seconds.");
            _messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = waitMessage });

            bool provisioningHelpErrorHappened = false;
            string provisioningHelpErrorMessage = "";

            try
            {
                // IsProvisioning is cleared here only if the refresh does not throw; the error
                // paths below handle it separately.
                await _appContext.NetworkService.RefreshDiscovery(provisionedDevices, targetNetwork, false);
                IsProvisioning = false;
                _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
            }
            catch (ProvisioningException pee)
            {
                // Any error count other than one throws a new exception from inside this catch.
                // That exception is not handled by the general catch below and propagates to the
                // caller.
                if (pee.Errors.Count() != 1)
                {
                    throw new Exception("Only 1 error should come from FinishProvisioningAsync");
                }

                provisioningHelpErrorHappened = true;
                
                var err = pee.Errors.First();
                _persistenceService.CreateEvent(
                    Event.EventTypes.ErrorCondition,
                    err.EventMessage,
                    _location,
                    null
                    );
                // The user-facing detail joins the error's long header and long message with a
                // single space.
                provisioningHelpErrorMessage = err.UserLongMessageHeader + " " + err.UserLongMessage;
            }
            catch (Exception e)
            {
                // Any other exception is logged as an exception event and shown to the user as a
                // generic message instead of its own text.
                _persistenceService.CreateExceptionEvent(e, _location, "", null);
                provisioningHelpErrorHappened = true;
                provisioningHelpErrorMessage = "Something unexcepted happened. Please try again and if the problem persists contact Oblania Support";
            }

            if (provisioningHelpErrorHappened)
            {
                Mouse.OverrideCursor = null;
                _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());

                OperationErrorViewModel failure = await _dialogService.CreateOperationErrorAsync(
                    "Provisioning Failure",
                    "Failed to finalize the provisioning process. Failure to try again can result in improper device function.",
                    provisioningHelpErrorMessage,
                    "IGNORE",
                    "TRY AGAIN");

                ConfirmationResult choice = await failure.AwaitOperationAsync();

                // Acknowledged is logged as ignoring the error and ends provisioning; any other
                // result is logged as a retry and restarts discovery.
                if (choice == ConfirmationResult.Acknowledged)
                {
                    _persistenceService.CreateEvent(Event.EventTypes.DeviceProvisioning, "User ignored finish provisioning error.", _location, null);
                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    increaseUseCount = true;
                    IsProvisioning = false;
                }
                else
                {
                    _persistenceService.CreateEvent(Event.EventTypes.DeviceProvisioning, "User retried the finish provisioning process.", _location, null);
                    // Not awaited, so the method continues to the shared steps below while
                    // discovery restarts. increaseUseCount stays false on this path, so the device
                    // list is reloaded.
                    BeginDeviceDiscoveryAsync();
                }
            }
            else
            {
                // Check for and notify users that they have outdated firmware on any device that is subsequently added to the installation.

                bool emberVersionLowerThanRecommended = false;

                // Only devices passing IsSelectableDevice are checked. One with an invalid
                // EmberVersion, or a version below 1.9 such as 1.8.3, sets the flag; later devices
                // cannot clear it, so a single warning covers them all.
                foreach (var addedDevice in _location.ProvisionedDevices.Where(IsSelectableDevice))
                {
                    if (!EmberVersionHelper.IsValidVersion(addedDevice.EmberVersion) || addedDevice.GetEmberVersion() < new System.Version(1, 9))
                    {
                        emberVersionLowerThanRecommended = true;
                    }
                }

                if (emberVersionLowerThanRecommended)
                {
                    Mouse.OverrideCursor = null;

                    GeneralErrorViewModel warning = await _dialogService.CreateGeneralErrorAsync(
                        "Firmware Upgrade Recommended",
                        "We recommend you update this installation with our latest firmware.",
                        "Please use Oblania Tech Tool to complete the upgrade and enable an enhanced experience.");

                    await warning.ConfirmAsync();

                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                }

                // Set whether or not the firmware warning was shown.
                increaseUseCount = true;
            }

            ReachedZigbeeDeviceLimit = false;

            UpdateShowAddDevicesPopup();

            // For example, a multipan-capable location whose refresh succeeded, or whose error was
            // ignored, calls AddDevices(true). After a retry, or for a location without multipan,
            // the devices are reloaded instead.
            if (_location.IsMultipanCapable && increaseUseCount)
            {
                AddDevices(true);
            }
            else
            {
                await ReloadDevicesAsync();
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Returns true to cancel finishing (the user chose Go Back). Returns false when no device
        /// is checked or the user confirmed Finish.
        /// </summary>
        public async Task<bool> ValidateSetupAsync()
        {
            // Only direct children of the discovery tree's root are examined, so checked nodes
            // nested deeper do not trigger the prompt.
            List<FilterableTreeItem> addedLights = DiscoveryListVM.RootNode.Children.Where(IsCheckedDeviceNode).ToList();

            if (addedLights.Any())
            {
                OperationErrorViewModel result = await _dialogService.CreateOperationErrorAsync(
                    "Are you sure?",
                    "Do you want to finish provisioning without adding any more devices?",
                    "You still have some devices checked for provisioning that have not been added to your installation yet.",
                    "Finish",
                    "Go Back");
                // The dialog is sent through the messenger before its result is awaited. The same
                // FlagMessage follows either answer.
                _messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = result });

                if (await result.AwaitOperationAsync() == ConfirmationResult.Acknowledged)
                {
                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    return false;
                }
                else
                {
                    _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    return true;
                }
            }

            return false;
        }

    }
}
