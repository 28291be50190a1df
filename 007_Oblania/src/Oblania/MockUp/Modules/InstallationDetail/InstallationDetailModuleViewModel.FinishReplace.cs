/*
 * Finishes replacing a device inside the installation detail view model. A colour lamp's
 * replacement is taken from its satellite; any other replacement is first joined to its network.
 * The replacement then gets the old device's name with the serials swapped, and the code either
 * warns about older firmware or starts the settings transfer. Failures are logged as events and
 * shown in an error dialog whose result either rejoins the network and marks the republish failed,
 * or retries the whole method. ReplacingText, IsReplacingDevice and PromptReplaceDevice are
 * progress state shared with the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using LampKind = Oblania.Data.Entities.LampType;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : ViewModelBase, IInstallationDetailCommands, IViewModel
    {
        private enum DetailTab
        {
            Overview = 0,
            Devices = 1,
            Organization = 2,
            Settings = 3,
        }

        public delegate void PromptState();
        public delegate void ConfigurationStepHandler();

        /// <summary>
        /// Sets ReplacingText before any network call so the view shows progress for the whole
        /// finishing step.
        /// </summary>
        private async Task ReplaceDevice(Device oldDevice, Device newDevice)
        {
            ReplacingText = "Finishing up...";
            // The catch blocks only record what went wrong; the dialog and the retry run after the
            // try, so both exception kinds reach the same handling.
            bool isError = false;
            string errorSummary = "";
            string errorText = "";
            try
            {
                // A colour lamp (a lamp on a satellite's channel, which ExportLogAsync provisions
                // through its satellite) is not joined to the network here. The replacement is
                // instead looked up among its satellite's provisioned lamps on the same channel, so
                // the newDevice passed in (null) is discarded.
                if(oldDevice is Lamp 
                    && ((Lamp)oldDevice).LampType == LampKind.Color)
                {
                    Lamp parent = oldDevice as Lamp;
                    newDevice = parent.Satellite.ProvisionedLamps.Where(l => l.Channel == parent.Channel).FirstOrDefault();
                }
                else
                {
                    // The set holds only newDevice, and the network passed in is the one stored in
                    // newDevice's own Network property.
                    await hubConnection.NetworkService.SetNetworkForDevicesAsync(new HashSet<Device>(){newDevice}, newDevice.Network, false);
                }
                // Renaming happens only when both names exist and the old name contains the old
                // serial. Every occurrence is replaced: "Hall 1234" with serials 1234 and 5678
                // becomes "Hall 5678".
                if (oldDevice.Name != null && newDevice.Name != null && oldDevice.Name.Contains(oldDevice.SerialNumber))
                {
                    newDevice.Name = oldDevice.Name.Replace(oldDevice.SerialNumber, newDevice.SerialNumber);
                    // A keypad or distributed controller carries a dimmer whose name gets the same
                    // serial swap; a null dimmer is skipped.
                    if (newDevice is Keypad && ((Keypad) newDevice).Dimmer != null)
                    {
                        ((Keypad) newDevice).Dimmer.Name = ((Keypad) newDevice).Dimmer.Name.Replace(oldDevice.SerialNumber, newDevice.SerialNumber);
                    } else if (newDevice is DistributedController)
                    {
                        if (((DistributedController) newDevice).Dimmer != null)
                            ((DistributedController) newDevice).Dimmer.Name = ((DistributedController) newDevice).Dimmer.Name.Replace(oldDevice.SerialNumber, newDevice.SerialNumber);
                    }
                }
                // On this branch StartDeviceReplaceAsync is never called. The event is logged, the
                // warning is shown and both replace flags are cleared, which ends the replace
                // flow.
                if (LocationRules.WasOlderReplacementPerformed(newDevice, oldDevice))
                {
                    persistenceService.CreateEvent(Event.EventTypes.DeviceReplacement, "Replacement device has older firmware.", location);
                    // A Disabled broadcast setting stays Disabled; otherwise
                    // ReplacementFirmwareMenuOptionShouldBeChecked decides between Enabled and
                    // Disabled.
                    if (location.BroadcastAckEnabled != BroadcastAckSetting.Disabled)
                        location.BroadcastAckEnabled = LocationRules.ReplacementFirmwareMenuOptionShouldBeChecked(location)
                            ? BroadcastAckSetting.Enabled
                            : BroadcastAckSetting.Disabled;
                    var messageViewModel = await navigationService.ShowGeneralError("Device Replacement Warning", "New device did not receive the original settings.", "The replacement device has older firmware than the device it replaced. This may cause publishing failures or undesired behavior with the lighting system. Please use Oblania Tech Tool to update the firmware on your devices and then run Publish Everything for proper operation.");
                    messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = messageViewModel });
                    IsReplacingDevice = false;
                    PromptReplaceDevice = false;
                }
                else
                {
                    await StartDeviceReplaceAsync(newDevice);
                }
            } catch (ProvisioningException fileException)
            {
                isError = true;
                // I should just have one error.
                if (fileException.Errors.Count() != 1)
                {
                    throw new Exception("there should just be one error");
                }
                // The error's ErrorType becomes the dialog summary, and its Text and Protip joined
                // by a space become the body.
                ProvisioningError yaFileError = fileException.Errors.FirstOrDefault();
                persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, yaFileError.EventText, location);
                errorSummary = yaFileError.ErrorType;
                errorText = yaFileError.Text + " " + yaFileError.Protip;
            } catch(Exception e)
            {  // this could be a non-connection error
                isError = true;
                persistenceService.CreateExceptionEvent(e, location);
                errorSummary = "Something unexpected happened.";
                errorText = "Please try again and if the problem persists contact Oblania Support";
            }
            if (isError)
            {
                OperationErrorViewModel viewModel = await navigationService.OperationError("Configuration of Replacement Device Failed", errorSummary, errorText, "CANCEL", "TRY AGAIN");
                messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = viewModel });
                var model = await viewModel.AwaitOperationAsync();
                // Acknowledged ends the attempt. The network call is repeated with no device set,
                // and any exception from it is swallowed so MarkRepublishFailed still runs.
                if (model == ConfirmationResult.Acknowledged)
                {
                    messenger.Send(new MessageDefinitions.FlagMessage());
                    ReplacingText = "Re-joining the network.";
                    try
                    {
                        await hubConnection.NetworkService.SetNetworkForDevicesAsync(null, newDevice.Network, false);
                    } catch {}
                    MarkRepublishFailed();
                }
                else
                {
                    // Any other result retries the whole method with the same pair of devices, so
                    // repeated failures nest further awaited calls.
                    messenger.Send(new MessageDefinitions.FlagMessage());
                    await ReplaceDevice(oldDevice, newDevice);
                }
            }
        }

        /// <summary>
        /// Declared async void, so no caller can await it or observe an exception raised after its
        /// await.
        /// </summary>
        private async void ShowPage()
        {
            ZigbeeDongleDisconnected = false;
            if (!IsConnecting)
            {
                // RefreshStatusAsync2 is queued on the dispatcher rather than run inline; the
                // await completes when that dispatcher operation finishes.
                await dispatcher.BeginInvoke(new Action(RefreshStatusAsync2));
            }
        }
    }
}
