/*
 * Provisions satellites, lamps, keypads, controllers and clouds by updating local group membership
 * and then pushing state through cloudClient's device, lamp and enablement calls. The lamp and
 * satellite paths first record groups locally through DeviceEntityHelper, then ping the device,
 * then send group assignments to the cloud. Keypads and satellites with a CPU are disconnected
 * before configuration and power-cycled afterwards. Some failures are raised only after the device
 * work finishes, so the device is still configured when the error surfaces.
 */
using FaceplateType = Oblania.Data.Entities.eBeastKeyPadtype;
using LampKind = Oblania.Data.Entities.LampType;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    private async Task AssignSatelliteGroupsAsync(Satellite satellite, IEnumerable<Group> groups)
    {
        // Without lamps there is nothing to send, so no cloud calls are made.
        if (satellite.ProvisionedLamps == null || !satellite.ProvisionedLamps.Any())
            return;

        /* Lamps join every requested group and all of their ancestors */
        List<Group> allGroups = new List<Group>();
        foreach (Group group in groups)
            allGroups.AddRange(group.Ancestors);
        allGroups.AddRange(groups);

        // Distinct, using Group's default equality, drops repeats of shared ancestors: siblings A
        // and B under parent P give [P, P, A, B], which is sent as P, A, B, with one SetLampGroup
        // call per lamp for each group.
        foreach (Group group in allGroups.Distinct())
        {
            foreach (Lamp lamp in satellite.ProvisionedLamps)
                await cloudClient.Lamps.SetLampGroup(lamp, group);
        }
    }

    ////////////////////////

    public async Task ProvisionLampAsync(Lamp lamp, IEnumerable<Group> groups)
    {
        // Linear lamps are refused before any local or cloud change is made.
        if (lamp.LampType == LampKind.Linear)
            throw new Exception("Cannot provision a linear by itself");

        foreach (Group group in groups)
            DeviceEntityHelper.AddLampToGroup(lamp, group);

        // The cast throws if Location is not a LocationMetaData; restore is enabled for any
        // compatibility type other than None.
        lamp.RestoreState = ((LocationMetaData)lamp.Location).CompatibilityType != LocationMetaData.CompatibilityTypes.None;

        await cloudClient.Devices.PingDevice(lamp);
        await AssignLampGroupsAsync(lamp, groups);
        await DimLampAsync(lamp);
    }

    ////////////////////////

    public async Task AttachControllerAsync(DistributedController controller, Group group)
    {
        await cloudClient.Devices.PingDevice(controller);
        EnsureDimmer(controller, group, controller.Dimmer);
    }

    ////////////////////////

    public async Task BindKeypadAsync(Keypad keypad, Group group)
    {
        EnsureKeypadMasterGroup(keypad, keypad.MasterGroup);

        try
        {
            if (keypad.HasCPU)
                await DisconnectDeviceAsync(keypad);

            await cloudClient.Devices.PingDevice(keypad);
            await ApplyKeypadSettingsAsync(keypad, null, group);
            AssignButtonMasterGroups(keypad);
        }
        finally
        {
            // This runs even when a step above throws, so the keypad keeps the new organizational
            // group after a failed configuration.
            keypad.OrganizationalGroup = group;
        }

        if (keypad.HasCPU)
            await PowerCycleDeviceAsync(keypad);

        // This check comes last, so a keypad without a faceplate is fully configured and
        // power-cycled before the error is raised.
        if (keypad.FaceplateType == FaceplateType.None)
            throw new ProvisioningException(new KeypadFaceplateMissing(keypad));
    }

    ////////////////////////

    public async Task ResetCloudAsync(SatelliteCloud cloud)
    {
        // The cloud is disconnected unconditionally, unlike keypads and satellites, which are
        // disconnected only when HasCPU is set.
        await DisconnectDeviceAsync(cloud);
        await cloudClient.Devices.PingDevice(cloud);
    }

    ////////////////////////

    public async Task ReplaceSatelliteGroupsAsync(Satellite satellite, IEnumerable<Group> groups)
    {
        ProvisioningException pendingException = null;

        if (satellite.HasCPU)
            await DisconnectDeviceAsync(satellite);

        await CalibrateSatelliteAsync(satellite);

        if (satellite.ProvisionedLamps != null && satellite.ProvisionedLamps.Any())
        {
            foreach (Group group in groups)
            {
                foreach (Lamp lamp in satellite.ProvisionedLamps)
                    DeviceEntityHelper.AddLampToGroup(lamp, group);
            }
        }

        await cloudClient.Devices.PingDevice(satellite);

        // This line skips group assignment when ProvisionedLamps is null or empty.
        if (satellite.ProvisionedLamps != null && satellite.ProvisionedLamps.Any())
            await AssignSatelliteGroupsAsync(satellite, groups);

        await PowerCycleDeviceAsync(satellite);
        await DetachSatellite(satellite);

        /* Invalid line conditions are reported only after the rest of the work is done */
        try
        {
            await cloudClient.Enablement.UpdateTransmitPower(satellite);
        }
        catch (ProvisioningException ex)
        {
            // Only the exact type of the first error is compared, so subclasses and later entries
            // don't count, and an empty Errors makes First throw.
            Type failureType = ex.Errors.First().GetType();
            if (failureType == typeof(InvalidLineConditions<Satellite>) || failureType == typeof(InvalidLineConditions<Lamp>))
                pendingException = ex;
            else
                throw;
        }

        if (pendingException != null)
            throw pendingException;
    }
}
