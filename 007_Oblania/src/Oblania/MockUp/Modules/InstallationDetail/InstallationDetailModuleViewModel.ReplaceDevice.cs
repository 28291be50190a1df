/*
 * Replaces a provisioned device in the current location with a device identified by a replacement
 * serial. It logs each step as a DeviceReplacement event and updates ReplacingText as it goes. It
 * finds the device to replace, rejects a hub replacement over a remote connection, then discovers
 * and provisions the replacement through the hub connection's SystemController and saves the
 * location. Errors from discovery or provisioning are gathered into one title and detail text and
 * shown in an operation dialog. Depending on the user's choice, the method either rejoins the
 * network and prompts for a new replacement, or reruns itself with the same serials.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using com.oblania.API.Interfaces;
using System.Windows.Controls;
using Oblania.Utils;
using NodaTime;
using LampKind = Oblania.Data.Entities.LampType;
using Oblania.Types;
using Oblania.Controller;
using GalaSoft.MvvmLight.Threading;
using System.Windows.Threading;
using Oblania.MockUp.Common;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : ViewModelBase, IInstallationDetailCommands, IViewModel
    {

        private async Task ReplaceDeviceAsync(string deviceSerial, string replacementSerial)
        {
            // Failure state shared by the try block and the catch block and read once after both.
            // It is set either when discovery finds nothing or when an exception is caught.
            GeneralErrorViewModel firstGeneralError = null;
            bool replacementFailed = false;
            string secondErrorTitle = "";
            string secondErrorDetails = "";
            persistenceService.CreateEvent(Event.EventTypes.DeviceReplacement, "Device being replaced: " + deviceSerial + ", replacement: " + replacementSerial, location, null);
            location.FlushDiscoveredDevices();
            // If several provisioned devices share the serial, the newest by GetDeviceCreatedAt is
            // taken. For example, with entries created at T1 and T2 where T2 > T1, the T2 entry
            // becomes parentDevice.
            var parentDevice = location.ProvisionedDevices.Where(a => a.Uri == deviceSerial).OrderByDescending(GetDeviceCreatedAt).FirstOrDefault();
            // Early exit: IsReplacingDevice is cleared and an error dialog is shown before
            // anything is discovered or provisioned.
            if (parentDevice == null)
            {
                IsReplacingDevice = false;
                persistenceService.CreateEvent(Event.EventTypes.DeviceReplacement, "The device to be replaced was not found in the installation.", location, null);
                firstGeneralError = await navigationService.ShowErrorDialog("Device Replacement Failed", "Could Not Find Device to Replace", "The device to be replaced was not found in the installation. Please make sure the serial number is correct and try again.");
                messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = firstGeneralError });
                return;
            }
            // A hub (SatelliteCloud) can only be replaced over a local connection. When
            // hubConnection.IsRemoteConnection is true, the method stops with its own dialog.
            if (parentDevice is Oblania.Data.Entities.SatelliteCloud && hubConnection.IsRemoteConnection)
            {
                IsReplacingDevice = false;
                persistenceService.CreateEvent(Event.EventTypes.DeviceReplacement, "User tried to replace a hub when connected remotely.", location, null);
                var secondGeneralError = await navigationService.ShowErrorDialog("Device Replacement Failed", "Can Not Replace Hub Remotely", "You cannot replace a hub when you are connected to the installation remotely.  Please make sure your computer is on the same LAN as your hubs, repoen the installation and try again.");
                messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = secondGeneralError });
                return;
            }
            persistenceService.CreateEvent(Event.EventTypes.DeviceReplacement, "Attempting to replace this device", location, parentDevice);
            ReplacingText = "Discovering your replacement device...";
            try
            {
                Device currentDevice = null;
                var isColorLamp = false;
                // Color lamps skip discovery entirely, so currentDevice stays null and the null
                // check below does not apply to them.
                if (parentDevice is Oblania.Data.Entities.Lamp && ((Oblania.Data.Entities.Lamp)parentDevice).LampType == LampKind.Color)
                {
                    isColorLamp = true;
                }
                else if (parentDevice is Oblania.Data.Entities.SatelliteCloud)
                {
                    // For hubs, the replacement is looked up by Uri among the clouds the
                    // controller has already discovered. There is no per-device discovery call.
                    var satelliteClouds = await hubConnection.SystemController.GetDiscoveredClouds();
                    currentDevice = satelliteClouds.Where(b => b.Uri == replacementSerial).FirstOrDefault();
                }
                else
                {
                    // Other devices need a network discovery on the old device's network first.
                    // Only then is the replacement serial looked up on that same network.
                    await hubConnection.SystemController.FakeNetworkDiscovery(parentDevice.Network);
                    currentDevice = await hubConnection.SystemController.FakeDeviceDiscovery(replacementSerial, parentDevice.Network);
                }
                // An undiscovered replacement is not thrown as an exception. It only sets the
                // failure fields, so the dialog after the try block reports it.
                if (!isColorLamp && currentDevice == null)
                {
                    replacementFailed = true;
                    secondErrorTitle = "Could not discover the replacement device.";
                    secondErrorDetails = "The replacement device was not discovered. Please make sure " + replacementSerial + " is the correct serial number and the device is powered on and try again.";
                    persistenceService.CreateEvent(Event.EventTypes.DeviceReplacement, secondErrorTitle, location, null);
                }
                else
                {
                    ReplacingText = "Provisioning your replacement device...";
                    if (isColorLamp)
                    {
                        // A color lamp is provisioned through its Satellite rather than through a
                        // discovered replacement. No removed or added messages are sent on this
                        // path.
                        await hubConnection.SystemController.ProvisionFakeDevice(((Oblania.Data.Entities.Lamp)parentDevice).Satellite);
                        await persistenceService.SaveLocationAsync(location, true);
                    }
                    else
                    {
                        await hubConnection.SystemController.ProvisionFakeDevice(parentDevice, currentDevice);
                        location.FlushDiscoveredDevices();
                        await persistenceService.SaveLocationAsync(location, true);
                        messenger.Send(new MessageDefinitions.DeviceRemovedMessage { Tag = this, Device = parentDevice });
                        messenger.Send(new MessageDefinitions.DeviceAddedMessage { Tag = this, Device = currentDevice });
                        // When the replaced device has the same LogicalAddress as the location's
                        // sync-timestamp device, ManualSyncService is run and the location is
                        // saved a second time.
                        var satelliteDevice = location.GetSyncTimestampDevice();
                        if (satelliteDevice != null)
                        {
                            if (parentDevice.LogicalAddress == satelliteDevice.LogicalAddress)
                            {
                                await hubConnection.SystemController.ManualSyncService(persistenceService, true);
                                await persistenceService.SaveLocationAsync(location, true);
                            }
                        }
                    }
                    persistenceService.CreateEvent(Event.EventTypes.DeviceReplacement, "Successfully provisioned the replacement", location, currentDevice);
                    // Runs only after provisioning succeeded and the success event was logged. It
                    // receives the old and new device objects.
                    await ReplaceDevice(parentDevice, currentDevice);
                }
            }
            catch (Exception se)
            {
                replacementFailed = true;
                var provisioningException = se as ProvisioningException;
                // Only a ProvisioningException supplies a user-facing title, message and
                // suggestion. Every other exception falls back to the generic text below.
                if (provisioningException != null)
                {
                    // there should just be one
                    if (provisioningException.Errors.Count() != 1)
                    {
                        // Throwing here escapes the catch block, so the failure dialog below is
                        // never shown. The exception propagates to whoever awaits this method.
                        throw new Exception("there should just be one error");
                    }
                    var error = provisioningException.Errors.FirstOrDefault();
                    persistenceService.CreateEvent(Event.EventTypes.ErrorCondition, error.EventMessage, location, null);
                    secondErrorTitle = error.Title;
                    // The dialog detail is the error's Message and Suggestion joined by a single
                    // space.
                    secondErrorDetails = error.Message + " " + error.Suggestion;
                }
                else
                {
                    persistenceService.CreateExceptionEvent(se, location, "", null);
                    secondErrorTitle = "Something unexpected happened.";
                    secondErrorDetails = "Please try again and if the problem persists contact Oblania Support";
                }
            }
            if (replacementFailed)
            {
                // The dialog is published through the messenger before its result is awaited.
                var failureDialog = await navigationService.ShowOperationErrorDialog("Device Replacement Failed", secondErrorTitle, secondErrorDetails, "CANCEL", "TRY AGAIN");
                messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = failureDialog });
                var choice = await failureDialog.AwaitOperationAsync();
                // The Acknowledged choice abandons this attempt. It rejoins the network, clears
                // IsReplacingDevice and sets PromptReplaceDevice so a new replacement can be
                // requested.
                if (choice == ConfirmationResult.Acknowledged)
                {
                    messenger.Send(new MessageDefinitions.FlagMessage());
                    ReplacingText = "Re-joining the network.";
                    try
                    {
                        // Any failure while clearing the network is swallowed, so the flags below
                        // are always reset on this path. parentDevice is non-null here because of
                        // the early returns above.
                        await hubConnection.SystemController.ClearAllButDevicesInNetwork(null, parentDevice.Network);
                    }
                    catch
                    { }
                    IsReplacingDevice = false;
                    PromptReplaceDevice = true;
                }
                else
                {
                    messenger.Send(new MessageDefinitions.FlagMessage());
                    // Any other choice retries by recursion with the same serials. The retry
                    // repeats the whole flow, including the initial event and the device lookup.
                    // Retries are unbounded, but each one needs a fresh dialog answer.
                    await ReplaceDeviceAsync(deviceSerial, replacementSerial);
                }
            }
        }

        private sealed class LampChannelFilter
        {
            /// <summary>
            /// TargetLamp must be assigned before MatchesChannel runs. Otherwise, reading its
            /// Channel throws a NullReferenceException.
            /// </summary>
            public Oblania.Data.Entities.Lamp TargetLamp;

            /// <summary>
            /// Predicate that matches any lamp whose Channel equals TargetLamp's Channel, including
            /// TargetLamp itself.
            /// </summary>
            public bool MatchesChannel(Oblania.Data.Entities.Lamp lamp)
            {
                return lamp.Channel == TargetLamp.Channel;
            }
        }
    }
}
