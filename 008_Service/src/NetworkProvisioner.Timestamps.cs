using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Oblania.Controller.Response;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;

/// <summary>
/// network provisioning methods
/// </summary>
internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    /// <summary>
    /// assigns the master group to the keypad and applies the keypad settings for the dimmer
    /// </summary>
    /// <param name="keypad">The keypad.</param>
    /// <param name="group">The group.</param>
    /// <param name="dimmer">The dimmer.</param>
    /// <returns>
    /// a task that completes when the keypad settings have been applied
    /// </returns>
    private async Task UpdateLampStates(Keypad keypad, MasterGroup group, Dimmer dimmer)
    {
        // The master group is assigned before the settings are applied; the group argument passed
        // on is null.
        this.EnsureKeypadMasterGroup(keypad, group);
        await this.ApplyKeypadSettingsAsync(keypad, dimmer, null);
    }

    /// <summary>
    /// Configures the keypad and initializes its faceplate.
    /// </summary>
    /// <param name="keypad">The keypad to send the commands to</param>
    /// <param name="dimmer">The dimmer to use</param>
    /// <param name="group">The group that the keypad should use</param>
    /// <returns>
    /// a Task that completes when the keypad has been configured
    /// </returns>
    private async Task ApplyKeypadSettingsAsync(Keypad keypad, Dimmer dimmer, Group group)
    {
        await this.ConfigureKeypadAsync(keypad, dimmer, group);
        // The faceplate is initialized only after configuration completes; if configuration
        // throws, this line does not run.
        keypad.InitializeFaceplate();
    }

    /// <summary>
    /// Compares the timestamp stored on the timestamp device with the location's last connection.
    /// </summary>
    /// <param name="location">The location.</param>
    /// <returns>
    /// a Task that returns the sync confirmation result.
    /// </returns>
    private async Task<SyncResult> UpdateMultiCommandWithCurrentTime(Location location)
    {
        // Failures of this network lookup are swallowed so that the comparison below always runs.
        try
        {
            // because satellite network sync might not happen before hub sync
            if (location.TimestampDevice is SatelliteCloud
                && !this.gateway.CommandIsSuccessful(location.TimestampDevice))
            {
                await this.gateway.FindNetwork(location.TimestampDevice.Network, true);
            }
        }
        catch
        {
            // catching anything that might go wrong with the cloud sync; the network sync is not essential
        }

        // is creating a result object and returning result
        var result = new SyncResult();
        // An empty or null LastConnected counts as Synced without reading the device.
        if (string.IsNullOrEmpty(location.LastConnected))
        {
            result.Status = SyncResult.SyncConfirmationStatus.Synced;
            return result;
        }

        // With no usable timestamp device there is nothing to compare against, so the location is
        // treated as Synced rather than failed.
        if (location.TimestampDevice == null || location.TimestampDevice.Status != Device.DeviceStatus.Found)
        {
            result.Status = SyncResult.SyncConfirmationStatus.Synced;
            return result;
        }

        // Repeats the earlier check after the cloud retry: if the rediscovery above did not make
        // the last command succeed, the hub is reported unreachable instead of being queried.
        if (location.TimestampDevice is SatelliteCloud
            && !this.gateway.CommandIsSuccessful(location.TimestampDevice))
        {
            result.Status = SyncResult.SyncConfirmationStatus.HubCommunicationFailed;
            return result;
        }

        // Reached only when LastConnected is non-empty and the timestamp device is Found and, for
        // a SatelliteCloud, its last command succeeded; the awaited procedure is inspected
        // afterwards through WasSuccessful and StoredTimestamp.
        var procedure = this.gateway[location.TimestampDevice]
            .GetStoredTimestamp(DeviceExtensions.DeviceControlTarget(location.TimestampDevice));
        await procedure;

        result.TargetDevice = location.TimestampDevice;
        string storedTimestamp;
        if (procedure.WasSuccessful())
        {
            storedTimestamp = procedure.StoredTimestamp;
            result.Message = location.LastConnected;
            result.Description = storedTimestamp;
        }
        else
        {
            // A failed read returns Unknown with TargetDevice set but Message and Description left
            // empty.
            result.Status = SyncResult.SyncConfirmationStatus.Unknown;
            return result;
        }

        // Ordinal string equality: the stored value must match LastConnected character for
        // character, so any formatting difference reports NotSynced.
        if (storedTimestamp == location.LastConnected)
        {
            result.Status = SyncResult.SyncConfirmationStatus.Synced;
            return result;
        }

        result.Status = SyncResult.SyncConfirmationStatus.NotSynced;
        return result;
    }

    private async Task<bool> StoreNewTimestamp(IPersistenceService persistenceService, bool forceUpdate)
    {
        // The same string is sent to the device and, on success, saved as LastConnected, so a
        // later comparison matches only if both keep it unchanged.
        string now = ServerTime.Now.ToString();
        var timestampDeviceChanged = false;
        // Picks a replacement device when none is set or it is not Found; the replacement may
        // itself be null, which is handled next.
        if (this.location.TimestampDevice == null || this.location.TimestampDevice.Status != Device.DeviceStatus.Found)
        {
            this.location.TimestampDevice = this.location.GetSyncTimestampDevice();
            timestampDeviceChanged = true;
        }

        if (this.location.TimestampDevice == null)
        {
            // No timestamp device means no store is attempted, and the call reports success.
            return true;
        }

        string comment = string.Format("Sucessfully stored timestamp. New Timestamp: {0}. Device: {1}. Computer: {2}", now, this.location.TimestampDevice.Name, Environment.MachineName);
        string badComment = string.Format("Failed to store timestamp. New Timestamp: {0}. Device: {1}. Computer: {2}", now, this.location.TimestampDevice.Name, Environment.MachineName);

        bool result;
        // An empty previous timestamp is sent when none is recorded, when forced, or when the
        // device was just replaced, since the new device cannot hold the old value.
        if (this.location.LastConnected == null || forceUpdate || timestampDeviceChanged)
        {
            result = await this.PushDeviceAsync(now, this.location.TimestampDevice, string.Empty);
        }
        else
        {
            result = await this.PushDeviceAsync(now, this.location.TimestampDevice, this.location.LastConnected);
        }

        if (result)
        {
            // LastConnected advances only after the device accepted the new value; on failure it
            // keeps the old one.
            this.location.LastConnected = now;
            persistenceService.CreateEvent(
                Event.EventTypes.CloudHubSync,
                comment,
                location: this.location);
            return true;
        }

        persistenceService.CreateEvent(
                Event.EventTypes.CloudHubSync,
                badComment,
                location: this.location);
        return false;
    }

    /// <summary>
    /// Stores the new timestamp.
    /// </summary>
    /// <param name="now">The now.</param>
    /// <param name="device">The device.</param>
    /// <param name="lastConnected">The last connected.</param>
    /// <returns>
    /// Returns a <c>true</c> if the command was successful.
    /// </returns>
    private async Task<bool> PushDeviceAsync(string now, Device device, string lastConnected)
    {
        // Up to 3 attempts with a delay of 0 between them, according to the arguments passed to
        // RetryRunner.Retry.
        var result = await RetryRunner.Retry(
            this.gateway[device],
            () => this.gateway[device].StoreCurrentTimestamp(DeviceExtensions.DeviceControlTarget(device), now, lastConnected),
            3,
            0);
        // Both the transport status and the store-timestamp response status must be Success.
        return result.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.Success
               && result.status == StatusCodes.StoreTimestampResponseStatus.Success;
    }

    /// <summary>
    /// Sets the linear lamp states on a <see cref="Satellite"/>.
    /// </summary>
    /// <param name="keypad">The satellite device.</param>
    /// <exception cref="ProvisioningException"> Failed to set linear lamp states.</exception>
    private async Task UpdateLampStates(Satellite keypad)
    {
        var devicePort = this.gateway[keypad];
        var groupIdToLampIds = new HashSet<TargetAddress>();
        foreach (var lamp in keypad.ProvisionedLamps)
        {
            // Only lamps meeting this requirement are included; if none do, no command is sent to
            // the satellite.
            if (DeviceRequirementExtensions.LinearLampEmberAndParentZigBeeAtLeast1_9(lamp))
            {
                groupIdToLampIds.Add(new ChannelAddress(DeviceExtensions.ToDeviceParams(lamp)));
            }
        }

        if (groupIdToLampIds.Count > 0)
        {
            var device = DeviceExtensions.ToDeviceParams(keypad);
            var providers = this.cache.SetLampStateStorageProviders(devicePort, groupIdToLampIds);
            var transmitter = new CommandTransmitter(devicePort);
            var targets = new HashSet<DeviceAddress> { device };
            var results =
                await
                    transmitter.SetLampStates(
                        device,
                        providers,
                        targets,
                        true,
                        true,
                        false,
                        0,
                        null,
                        true,
                        false,
                        false);
            // Any returned entry is a failure; only the first is reported and the deactivate step
            // is skipped.
            if (results.Any())
            {
                throw new ProvisioningException(
                    new MessageFailure<Device>(
                        keypad,
                        "SetLinearProvisionedTokens",
                        ((IFailureInfo)results.First()).Failure.ToString()));
            }

            var secondResults =
                await
                transmitter.DeactivateStoredLampStateProvider(
                    device,
                    providers,
                    targets,
                    true,
                    null);
            // Deactivation runs with the same providers and targets as the set step, and only
            // after that step reported no failures.
            if (secondResults.Any())
            {
                throw new ProvisioningException(
                    new MessageFailure<Device>(
                        keypad,
                        "SetLinearProvisionedTokens",
                        ((IFailureInfo)secondResults.First()).Failure.ToString()));
            }
        }
    }
}
