/*
 * Provisioning helpers that reach devices through a gateway indexed by device or network. They
 * find a device by MAC address, querying blank-serial devices and saving the MAC they report; push
 * Zigbee MAC lists to a device in batches of five; set a device's logical address; and poll a
 * satellite's attached-linear count, check it against its provisioned lamps, then read version
 * info from the connected lamps. Most failures surface as ProvisioningException, while
 * TrySetLogical returns a FailureResult and the MAC lookup returns null.
 */
using LampKind = Oblania.Data.Entities.LampType;
using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Controller;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using Oblania.Utils.Reporting;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    /// <summary>
    /// Returns the device whose serial number equals macAddr, or null when none matches.
    /// </summary>
    private async Task<Device> FindDeviceByMacAsync(string macAddr, Network network)
    {
        var devices = await GetNetworkDevices(network, true, 16, false);
        // The first pass is an exact, case-sensitive comparison against serial numbers already
        // known.
        var device = devices.FirstOrDefault(x => x.SerialNumber == macAddr);
        if (device != null)
        {
            return device;
        }
        foreach (var candidate in devices)
        {
            // Only devices with a null or empty serial are queried, so the second pass sends no
            // messages for devices that already have a serial.
            if (candidate.SerialNumber != null && candidate.SerialNumber != "")
                continue;
            var macResponse = await RetryRunner.RunAsync(gateway[network],
                () => gateway[network].GetGlh(DeviceExtensions.DeviceControlTarget(candidate)),
                3,
                0);
            if (macResponse.WasSuccessful())
            {
                // The reported MAC is written back onto the candidate even when it does not match,
                // so later lookups can match it in the first pass; a missing MAC becomes "".
                candidate.SerialNumber = macResponse.MacAddr ?? "";
                if (candidate.SerialNumber.ToUpper() == macAddr.ToUpper())
                {
                    return candidate;
                }
            }
        }
        return null;
    }
    /**
     * Store a max of 5 ZigBee MACs at a time
     * @param target scope of devices to reach out to, or null for all appropirate
     */
    async protected Task StoreZBMACs(Device device, IEnumerable<Device> targets = null)
    {
        //
        //  Now tell it about the Zigbee MACs of his controlled bulbs
        //
        var eligibleDevices = new List<DeviceAddress>();

        // The list always starts with this entry, so it counts toward the first batch of five.
        eligibleDevices.Add(gateway[device].ConvertToZigbeeMac());
        // When the device itself is in scope, all of the network's provisioned Zigbee devices are
        // sent and the other targets are ignored.
        if (targets == null || targets.Contains(device))
        {
            foreach (var dev in device.Network.ProvisionedZigbeeDevices)
            {
                eligibleDevices.Add(DeviceExtensions.ToDeviceParams(dev));
            }
        }
        else
        {
            eligibleDevices.AddRange(targets.Select(GetDeviceKind));
        }

        // Full batches of five are sent in list order, and the remainder goes in the final call;
        // for example, 12 entries are sent as 5, 5 and then 2, and exactly 5 entries skip the
        // loop.
        while (eligibleDevices.Count() > 5)
        {
            var zmacTarget = eligibleDevices.Take(5).ToList();
            // This removes every entry equal to one in the batch, so duplicates of a sent entry
            // are dropped from later batches too.
            eligibleDevices.RemoveAll(new Predicate<DeviceAddress>((x) => zmacTarget.Contains<DeviceAddress>(x)));
            var resp = gateway[device].StoreZigbeeMacs(DeviceExtensions.DeviceControlTarget(device), zmacTarget);
            await resp.Task;
            if (resp.WasNotSuccessful())
            {
                throw new ProvisioningException(new MessageFailure<Device>(device, "StoreZBMACs", resp.Status.ToString()));
            }
        }

        var finalresp = gateway[device].StoreZigbeeMacs(DeviceExtensions.DeviceControlTarget(device), eligibleDevices);
        await finalresp.Task;
        if (finalresp.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "StoreZBMACs", finalresp.Status.ToString()));
        }
    }
    /// <summary>
    /// Returns null on success or when the step is skipped; on failure it records the message name
    /// and status on the device and returns a FailureResult.
    /// </summary>
    async public Task<DeviceResult<Device>> TrySetLogical(Device d)
    {
        // Mini dimmer switches are skipped; the cast to Lamp runs only after the DimmerSwitch
        // check passes.
        if (!(d.DeviceType == DeviceTypes.DimmerSwitch && ((Lamp)d).LampType == LampKind.Mini))
        {
            var resp = gateway[d].SetLogical(DeviceExtensions.ToDeviceParams(d), d.LogicalAddress);
            if (!await resp.SucceededAsync())
            {
                d.LastFailedMessage = "ProvisioningSetLogical";
                d.LastFailureStatus = resp.Status;
                return new FailureResult<Device>(d, ErrorCondition.ProvisioningFailure, resp.Status);
            }
        }
        return null;
    }
    /**
     *  ATTACH LINEAR RUN RELATED COMANDS
     */

    async protected Task GetAttachedLinears(Satellite satellite, bool isFirstPass)
    {
        await gateway.ConnectAsync(satellite, true, false);

        const int MAX_RETRIES = 20;
        const int RETRY_DELAY = 6; // seconds
        // Only a first pass that reports zero provisioning runs comes back around; every other
        // outcome breaks or throws. At most 19 waits of 6 s (114 s) pass before the last try
        // throws.
        for (int retries = 0; retries < MAX_RETRIES; retries++)
        {
            var shortResp = gateway[satellite].GetAttachedLinears(DeviceExtensions.ToDeviceParams(satellite));
            await shortResp;
            if (shortResp.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.Success)
            {
                // Checki for a bogus satellite with more than 40 linears - this indicates an error
                // We have yet to nail down the root cause of this.
                satellite.NumLinearOnNetwork = shortResp.Linears.Where(IsPresent).Count();
                // The stored count covers linears that are present, while the summary log below
                // counts assigned ones.
                if (satellite.NumLinearOnNetwork > 40)
                {
                    throw new ProvisioningException(new LongLinearRun(satellite));
                }
                if (shortResp.IsSummary)
                {
                    AppLog.Default.Info("GetAttachLinear Summary: {0} - NumOnNetwork: {1}, NumDetected: {2}, NumProvisioningRuns: {3}, LastDiscovered: {4}, GphyError: {5}", satellite.SerialNumber, shortResp.Linears.Where(IsAssigned).Count(), shortResp.NumDetected, shortResp.NumProvisioningRuns, shortResp.LastDiscovered, shortResp.GphyError);

                    if (shortResp.GphyError)
                    {
                        throw new ProvisioningException(new SatelliteGphyHwError(satellite));
                    }
                    if (shortResp.NumProvisioningRuns < 1)
                    {
                        // On a first pass this falls through to the wait and tries again, until
                        // the last try.
                        if (!isFirstPass || retries == MAX_RETRIES - 1)
                        {
                            throw new ProvisioningException(new SatelliteStillInitializing(satellite));
                        }
                    }

                    else if (satellite.NumLinearOnNetwork != shortResp.NumDetected)
                    {
                        throw new ProvisioningException(new LinearCountMismatch(satellite, (int)shortResp.NumDetected, (int)shortResp.LastDiscovered));
                    }
                    else if (satellite.IsProvisioned && satellite.NumLinearOnNetwork != satellite.ProvisionedLamps.Where(IsLampActive).Count())
                    {
                        throw new ProvisioningException(new LinearCountMismatch(satellite, (int)shortResp.NumDetected, (int)shortResp.LastDiscovered));
                    }
                    else break;

                }
                else
                {
                    // With no summary there is no detected count, so the present count is checked
                    // only against the enabled provisioned lamps and passed as both counts.
                    if (satellite.IsProvisioned && satellite.NumLinearOnNetwork != satellite.ProvisionedLamps.Where(IsLampEnabled).Count())
                    {
                        throw new ProvisioningException(new LinearCountMismatch(satellite, satellite.NumLinearOnNetwork, satellite.NumLinearOnNetwork));
                    }
                    break;
                }
            }
            else
            {
                AppLog.Default.Info("GetAttachLinears Failed on {0}", satellite.SerialNumber);
                // A failed query throws at once rather than using the retry loop.
                throw new ProvisioningException(new MessageFailure<Device>(satellite, "GetAttachedLinears", shortResp.Status.ToString()));

            }
            // The wait is skipped under unit tests so the retry path runs without real delays.
            if (!IsUnitTestRunning())
            {
                // Wait a few seconds before retrying 
                await Task.Delay(RETRY_DELAY * 1000);
            }
        }

        // Every connected provisioned lamp must answer GetVersionInfo, and the first failure
        // aborts with that lamp's status.
        foreach (var l in satellite.ProvisionedLamps.Where(IsLampConnected))
        {
            var resp_v = gateway[satellite].GetVersionInfo(DeviceExtensions.LampControlTarget(l));
            if (!await resp_v.SucceededAsync())
            {
                throw new ProvisioningException(new MessageFailure<Device>(l, "GetVersionInfo", resp_v.Status.ToString()));
            }
        }
    }

}
