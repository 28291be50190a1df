/*
 * Finishes a wireless channel change once devices have reported their outcome, and also switches
 * the detail view between its tabs. ProcessReplaceResultAsync aborts when every counted N1 device
 * failed. Otherwise it moves the provisioned Zigbee devices onto the pending network, changes the
 * N4 channel, and makes up to three attempts to move staged devices and repair the hub or N1. If
 * all attempts fail, it shows an error dialog and either logs the ignored failure or calls itself
 * again with the same arguments. UpdateLocation stores the chosen tab and runs the matching show
 * method.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.Data.Services;
using Oblania.Types;
using Oblania.UI;
using Oblania.UI.Reporting;
using Oblania.Utils;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Oblania.Controller.Response;
using NetworkStatus = Oblania.Data.Entities.Network.NetworkStatus;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : ViewModelBase, IInstallationDetailHost
    {

        async Task ProcessReplaceResultAsync(bool isOverride, DeviceBinding outcome)
        {
            isRemoteAccessChanging = false;

            RaisePropertyChanged(() => CurrentLocation);
            RaisePropertyChanged(() => HeaderString);

            // Satellite clouds are excluded, so this count covers only the ordinary devices that
            // the all-failed check below compares against.
            var n1Devices = activeNetwork.ProvisionedZigbeeDevices.Where(IsNotSatelliteCloud).Count();
            // This status is set before the sanity check, and the abort branch replaces it with
            // Active.
            activeNetwork.Status = isOverride ? NetworkStatus.Active : NetworkStatus.FailedChangeChannel;

            // Sanity check. If ALL N1 devices are in the failed list, lets assume a network error. (It may also be N4 failing)

            if (outcome.FailedDevices.Count() >= n1Devices && n1Devices > 0)
            {
                persistenceService.CreateEvent(Event.EventTypes.ChangeChannel, "All Devices Failed, N4 channel not changed.", location, null);
                activeNetwork.Status = NetworkStatus.Active;
                pendingNetwork.Status = NetworkStatus.Inactive;
                return;
            }

            // Every provisioned device is reassigned, including satellite clouds that were left
            // out of the count above.
            foreach (var d in activeNetwork.ProvisionedZigbeeDevices)
            {
                d.Network = pendingNetwork;
            }

            _channelService.ChangeN4Channel();

            string message = location.IsMultipanCapable ? "Design Studio is switching the hub to the new network. This will take approximately 20 seconds." : "Design Studio is switching the N1 to the new network. This will take approximately 20 seconds.";
            messenger.Send(new MessageDefinitions.ViewModelMessage
                {
                    ViewModel = new WaitMessageViewModel("Please Wait", message)
                });

            const int _retries = 3;
            int _retryCount = 0;
            bool _didFail = true;

            // The loop makes at most three attempts and stops at the first attempt in which
            // nothing throws.
            do
            {
                try
                {
                    // This is reset at the start of each attempt. Only the catch blocks set it
                    // back to true, so a clean pass ends the loop.
                    _didFail = false;

                    var response = _jobservice.MoveStagedDevices(activeNetwork.ParentDevice, DeviceLookupOption.None);
                    await response.Task;

                    if (response.WasNotSuccessful())
                    {
                        // An unsuccessful response is turned into an exception so the general
                        // catch counts it as a failed attempt.
                        throw new Exception("MoveStagedDevices failed");
                    }

                    // Non-multipan locations repair the N1 using selectedIndex. Multipan locations
                    // repair the pending network's parent, which is cast to SatelliteCloud.
                    if (!location.IsMultipanCapable)
                    {
                        await _dgFix.FixN1(location, selectedIndex, false);
                    }
                    else
                    {
                        await _dgFix.SatelliteClouds.FixSatelliteCloud(((SatelliteCloud)pendingNetwork.ParentDevice), pendingNetwork, isChangingChannel);
                    }
                }
                catch (ProvisioningException ex)
                {
                    _didFail = true;
                    _retryCount += 1;

                    // Only the first communication error is checked, and only an exact
                    // DongleCommunicationError<SatelliteCloud> type is logged. Other provisioning
                    // failures still use up an attempt but write no event.
                    var s = ex.CommunicationErrors.FirstOrDefault();
                    if (s != null && s.GetType() == typeof(DongleCommunicationError<SatelliteCloud>))
                    {
                        persistenceService.CreateEvent(Event.EventTypes.ChangeChannel, s.ExceptionMessage, location, pendingNetwork.ParentDevice);
                    }
                }
                catch (Exception ex)
                {
                    _didFail = true;
                    _retryCount += 1;
                    // On multipan locations the pending network's parent device is attached to the
                    // exception event. Otherwise no device is attached.
                    if (location.IsMultipanCapable)
                    {
                        persistenceService.CreateExceptionEvent(ex, location, String.Empty, pendingNetwork.ParentDevice);
                    }
                    else
                    {
                        persistenceService.CreateExceptionEvent(ex, location, String.Empty, null);
                    }
                }
                
            } while (_didFail && _retryCount < _retries);

            // The refresh is sent whether or not the attempts succeeded.
            messenger.Send(new MessageDefinitions.RefreshMessage());
            if (_didFail)
            {
                string title = "Something went wrong switching networks.";
                string errorMessage;
                if (location.IsMultipanCapable)
                {
                    if (isChangingChannel)
                    {                        
                        errorMessage = string.Format("Communication with {0} failed. Please Retry. If you click Ignore, the hub may be configured incorrectly. This can be resolved by factory resetting the hub and then performing a Device Replacement with itself.", pendingNetwork.ParentDevice.Name);
                    }
                    else
                    {
                        errorMessage = string.Format("Communication with {0} failed. Please Retry. If you click Ignore, the hub may be configured incorrectly. This can be resolved by re-opening this installation in Design Studio.", pendingNetwork.ParentDevice.Name);
                    }
                }
                else
                {
                    errorMessage = "Communication with the N1 failed. Please Retry. If you click Ignore, the N1 may be on the wrong wireless channel. This can be resolved by re-opening this installation in Design Studio.";
                }

                OperationErrorViewModel ovm = await navigationService.CreateOperationErrorAsync("Error!", title, errorMessage, "CANCEL", "RETRY");
                var result = await ovm.AwaitOperationAsync();
                // Acknowledged is treated as ignoring the failure. Any other result restarts the
                // whole method, which re-runs the all-failed check, reassigns the devices, changes
                // the N4 channel again and resets the attempt counter. There is no limit on how
                // many times this can repeat.
                if (result == ConfirmationResult.Acknowledged)
                {
                    messenger.Send(new MessageDefinitions.RefreshMessage());
                    persistenceService.CreateEvent(Event.EventTypes.ChangeChannel, "User ignored N1/N4 communication failures", location, null);
                }
                else
                {
                    await ProcessReplaceResultAsync(isOverride, outcome);
                }
            }
        }
        


        private async Task UpdateLocation(DetailTab section)
        {
            // The tab is stored before dispatching. A tab with no case here is only recorded.
            replaceDeviceState = section;

            switch (section)
            {
                case DetailTab.Organization:
                {
                    ShowOrganization();
                }
                break;

                case DetailTab.Overview:    
                {
                    ShowOverview();
                }
                break;

                case DetailTab.Settings:
                {
                    // Settings is the only tab whose display is awaited. The other two show
                    // methods run synchronously.
                    await ShowDeviceSettingsAsync();
                }
                break;
            }
            
        }
    }
}
