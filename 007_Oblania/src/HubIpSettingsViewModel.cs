/*
 * Applies the static-IP or DHCP setting chosen in the option screen to each selected hub, one hub
 * at a time. For each hub, SaveAsync validates the entered address fields, checks that no other
 * hub already holds the address, asks the user to confirm, updates the hub's static-IP properties
 * and sends them through the installation's hub connection. If sending fails, the hub's earlier
 * values are restored, the failure is recorded and the user sees a message. All device items are
 * refreshed at the end.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;

public partial class HubIpSettingsViewModel : ViewModelBase, IOptionViewModel
{
    /// <summary>The installation's connection the option was made with: the hubs are sent their IP settings through it.</summary>
    private AppContext controller => owner;

    /// <summary>
    /// Apply: each selected hub takes the chosen addressing once the user confirms it and is sent it; a hub that
    /// refuses it gets its former settings back.
    /// </summary>
    public async Task SaveAsync()
    {
        // Each hub is handled on its own, but any validation failure or cancelled confirmation
        // below returns from SaveAsync. That skips the hubs that follow and the final refresh.
        foreach (SatelliteCloud hub in GetSelectedDevices())
        {
            Exception unexpectedException = null;
            // Snapshot of the hub's current settings, used to restore it when sending fails.
            bool originalDhcp = hub.StaticIpEnabled;
            string originalIpAddress = hub.StaticIp;
            string originalGwAddress = hub.StaticGateway;
            string originalSubnetMask = hub.StaticSubnetMask;
            ProvisioningException provisioningException = null;

            try
            {
                // These are placeholders that the parses overwrite. In DHCP mode they stay unused.
                IPAddress ipAddress = new IPAddress(0);
                IPAddress gwAddress = new IPAddress(0);
                IPAddress subnetMask = new IPAddress(0);

                // This boolean will be false if the user is in DHCP mode
                bool staticIpEnabled = SelectedOption.Value == 1;
                // This is an ordinal, case-sensitive substring test on the selected apply option's
                // text. It picks the confirmation wording and is passed on to
                // ApplyIpSettingsAsync.
                bool applyImmediately = StaticIpApplySelectedOption.Contains("immediately");

                if (staticIpEnabled == true)
                {
                    // The four fields are joined and stripped of '0' characters, so only all-zero
                    // or blank input counts as empty. For example, "0","0","0","0" gives "0000",
                    // which trims to "" and is rejected. "10","0","0","0" gives "10000", which
                    // trims to "1" and passes.
                    if (string.IsNullOrWhiteSpace((IpAddressOctet1 + IpAddressOctet2 + IpAddressOctet3 + IpAddressOctet4).Trim('0')) == true ||
                        string.IsNullOrWhiteSpace((GwAddressOctet1 + GwAddressOctet2 + GwAddressOctet3 + GwAddressOctet4).Trim('0')) == true ||
                        string.IsNullOrWhiteSpace((SubnetMask1 + SubnetMask2 + SubnetMask3 + SubnetMask4).Trim('0')) == true)
                    {
                        await changeSet.ShowErrorAsync("Invalid Setting", "The IP Address, Gateway, or Subnet Mask setting can not be empty or all zeros", "Please edit the IP, Gateway, or Subnet Mask and try again.");

                        return;
                    }

                    if (!(IPAddress.TryParse(IpAddressOctet1 + "." + IpAddressOctet2 + "." + IpAddressOctet3 + "." + IpAddressOctet4, out ipAddress) &&
                          IPAddress.TryParse(GwAddressOctet1 + "." + GwAddressOctet2 + "." + GwAddressOctet3 + "." + GwAddressOctet4, out gwAddress) &&
                          IPAddress.TryParse(SubnetMask1 + "." + SubnetMask2 + "." + SubnetMask3 + "." + SubnetMask4, out subnetMask)))
                    {
                        await changeSet.ShowErrorAsync("Invalid Setting", "The IP Address, Gateway, or Subnet Mask setting is not valid", "Please edit the IP, Gateway, or Subnet Mask and try again.");

                        return;
                    }

                    // Check to see if any hubs already have this IP address
                    foreach (DeviceItem item in deviceProvider.Devices)
                    {
                        // The duplicate check skips the hub being saved by comparing serial
                        // numbers. It only counts hubs whose static IP is enabled.
                        SatelliteCloud loopHub = item.Device as SatelliteCloud;

                        if (loopHub.SerialNumber != hub.SerialNumber && loopHub.StaticIpEnabled == true && loopHub.StaticIp != null && loopHub.StaticIp.Equals(ipAddress.ToString()))
                        {
                            await changeSet.ShowErrorAsync("Invalid Setting", "Duplicate IP address", "Another hub in this installation is currently assigned this IP address.");

                            return;
                        }
                    }

                    if (applyImmediately == true)
                    {
                        // There are four confirmations in all, one for each combination of static
                        // or DHCP mode and immediate or after-reboot apply. Anything other than
                        // Acknowledged cancels.
                        ConfirmationResult result = await changeSet.ShowConfirmationAsync("Important", "Hub will assume static IP address", "The hub will only be accessible at the static IP address being assigned.  Only proceed if you understand the implications of this action.", "Proceed", "Cancel");

                        if (result != ConfirmationResult.Acknowledged)
                        {
                            return;
                        }
                    }
                    else
                    {
                        ConfirmationResult result = await changeSet.ShowConfirmationAsync("Important", "Hub requires reboot", "The hub will not assume its static IP address until it is rebooted.", "Proceed", "Cancel");

                        if (result != ConfirmationResult.Acknowledged)
                        {
                            return;
                        }
                    }

                    // The parsed addresses are stored in their normalised string form rather than
                    // as the raw field text.
                    hub.StaticIp = ipAddress.ToString();
                    hub.StaticGateway = gwAddress.ToString();
                    hub.StaticSubnetMask = subnetMask.ToString();
                }
                else
                {
                    if (applyImmediately == true)
                    {
                        ConfirmationResult result = await changeSet.ShowConfirmationAsync("Important", "Hub will renew its IP address", "The hub will release its current IP address and renew through DHCP.  Only proceed if you understand the implications of this action.", "Proceed", "Cancel");

                        if (result != ConfirmationResult.Acknowledged)
                        {
                            return;
                        }
                    }
                    else
                    {
                        ConfirmationResult result = await changeSet.ShowConfirmationAsync("Important", "Hub requires reboot", "The hub will not request an IP address through DHCP until it is rebooted.", "Proceed", "Cancel");

                        if (result != ConfirmationResult.Acknowledged)
                        {
                            return;
                        }
                    }
                }

                // This is set only after confirmation. In DHCP mode the stored static address,
                // gateway and mask keep their previous values.
                hub.StaticIpEnabled = SelectedOption.Value == 1;

                try
                {
                    // A ProvisioningException is handled here and does not reach the outer catch.
                    // Any other exception falls through to the outer catch, which also restores
                    // the hub.
                    await controller.Hubs.ApplyIpSettingsAsync(hub, applyImmediately);
                }
                catch (ProvisioningException exception)
                {
                    provisioningException = exception;

                    // The call has failed, revert back to the original IP config
                    hub.StaticIpEnabled = originalDhcp;
                    hub.StaticIp = originalIpAddress;
                    hub.StaticGateway = originalGwAddress;
                    hub.StaticSubnetMask = originalSubnetMask;
                }

                if (provisioningException != null)
                {
                    // Only the first provisioning error is logged and shown. If the exception
                    // carries no errors, the failure is neither recorded nor reported.
                    if (provisioningException.Errors.Any() == true)
                    {
                        ProvisioningError displayError = provisioningException.Errors.First();

                        persistenceService.CreateEvent(Event.EventTypes.HubError, displayError.ErrorMessage, location, hub);

                        await changeSet.ShowMessageAsync(displayError.Title, displayError.Message, displayError.Help);
                    }
                }
                else
                {
                    // The message names the hub by serial number, so it appears once for each hub
                    // that succeeds.
                    await changeSet.ShowMessageAsync("Update Complete", "", "IP setting has been applied to hub " + hub.SerialNumber);
                }
            }
            catch (Exception ex)
            {
                // The exception is kept so the error dialog can be shown after the catch block.
                // The loop then moves on to the next hub.
                unexpectedException = ex;

                // The call has failed, revert back to the original IP config
                hub.StaticIpEnabled = originalDhcp;
                hub.StaticIp = originalIpAddress;
                hub.StaticGateway = originalGwAddress;
                hub.StaticSubnetMask = originalSubnetMask;

                // Records the exception against this hub and location, next to the HubError events
                // written for provisioning failures.
                persistenceService.CreateExceptionEvent(ex, location, "Exception trying to set static IP", hub);
            }

            if (unexpectedException != null)
            {
                await changeSet.ShowErrorAsync("Unexpected Error", "Please contact Oblania Support for help", "");
            }
        }

        // Refresh the hubs so the changes are shown immediately in the UI
        foreach (DeviceItem item in deviceProvider.Devices)
        {
            // Every device item is refreshed, not only the selected hubs. This step is reached
            // only if no hub's save returned early.
            item.Refresh();
        }
    }
}
