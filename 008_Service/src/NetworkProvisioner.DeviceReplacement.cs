/*
 * Replaces a provisioned device with a new one of the same kind. The new device is checked against
 * the current location, gets the old device's general settings, and then goes through the branch
 * for its kind. Each branch follows the same order: confirm both devices are that kind, refresh
 * the new device, put it on the old device's network, mark the old device DecommissionedHistoric,
 * and copy over the state specific to that kind. Hardware traffic goes through the shared location
 * and gateway fields of this provisioner.
 */
using FaceplateType = Oblania.Data.Entities.eBeastKeyPadtype;
using LampKind = Oblania.Data.Entities.LampType;
using TriacMode = Oblania.Data.Entities.TriacType;
using System;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    /// <summary>
    /// Replaces an existing device with a new device of the same kind, moving the new device onto the network of
    /// the old one and carrying over its settings.
    /// </summary>
    /// 
    /// <param name="old">The device being replaced.  This device must be of the same type as the <paramref name="newDevice"/>
    /// parameter.</param>
    /// <param name="newDevice">The new device to use as the replacement for the <paramref name="old"/> device.  This device must
    /// be of the same type as the <paramref name="old"/> parameter.</param>
    /// 
    /// <exception cref="ProvisioningException">The <paramref name="newDevice"/> parameter is not compatible with 
    /// this location, or the <paramref name="old"/> and <paramref name="newDevice"/> parameters are
    /// not of compatible device types.</exception>
    /// 
    public async Task ReplaceDeviceAsync(Device old, Device newDevice)
    {
        // This location check runs before anything is copied or sent to hardware, so a new device
        // that is rejected here leaves both devices untouched.
        if (DeviceCompatibility.IsCompatible(newDevice, location) == false)
        {
            throw new ProvisioningException(new IncompatibleDevice<Device>(newDevice, "", -1));
        }

        if (old != null || newDevice != null)
        {
            // General settings are copied once, before the branches for each kind, which then add
            // the settings their own kind needs.
            CopyDeviceSettings(old, newDevice);

            // Replace satellite clouds
            if (old is SatelliteCloud)
            {
                // The as-casts give null when newDevice is a different kind, and the check below
                // turns that into an IncompatibleReplamcent error.
                SatelliteCloud oldSat = old as SatelliteCloud;
                SatelliteCloud newSat = newDevice as SatelliteCloud;

                if (newSat == null || oldSat == null)
                {
                    throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                }

                // The new cloud joins the old cloud's network before the old one is marked
                // decommissioned. The old PAN id is copied onto the new cloud only after the join
                // succeeds.
                await JoinCloud(newSat, oldSat.Network, false);

                oldSat.Status = Device.DeviceStatus.DecommissionedHistoric;
                newSat.PanId = oldSat.PanId;
            }

            // Replace lamps
            if (old is Lamp)
            {
                Lamp oldLamp = old as Lamp;
                Lamp newLamp = newDevice as Lamp;

                if (newLamp == null || oldLamp == null)
                {
                    throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                }

                if (oldLamp.LampType == LampKind.PAR30BR30 ||
                    oldLamp.LampType == LampKind.DL6)
                {
                    throw new ProvisioningException("Unsupported lamp type for ReplaceDeviceAsync. Only meant for PARs and Downlights.");
                }

                // A lamp can replace another only when their LampType values are equal.
                if (oldLamp.LampType != newLamp.LampType)
                {
                    throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                }

                // The new lamp is refreshed first. The old TRIAC setting is then written to the
                // hardware before network assignment, and the stored values are copied only after
                // these awaited steps succeed.
                await RefreshDeviceAsync(newLamp);

                // Set TRIAC setting
                await SetLampTriacAsync(newLamp, oldLamp.TriacSetting);

                await AssignDeviceToNetwork(newLamp, old.Network);

                oldLamp.Status = Device.DeviceStatus.DecommissionedHistoric;
                newLamp.EmergencyLamp = oldLamp.EmergencyLamp;
                newLamp.TriacSetting = oldLamp.TriacSetting;
                newLamp.RestoreState = oldLamp.RestoreState;
                // Emitters are cleared before the old ones are added, so the new lamp ends up with
                // only the old lamp's emitters.
                newLamp.ClearEmitters();
                newLamp.AddEmitters(oldLamp.Emitters);
            }

            // Replace keypads
            if (old is Keypad)
            {
                Func<KeypadStatusResult> firstResolver = null;
                Func<HardwareInterfaceResponse> secondResolver = null;

                // This closure holds the provisioner and both keypads, so its methods can be
                // passed as delegates to the retry runner and to the Where filters further down.
                var keypadClosure = new KeypadReplaceClosure();
                keypadClosure.owner = this;
                keypadClosure.primaryKeypad = old as Keypad;
                keypadClosure.targetKeypad = newDevice as Keypad;

                Keypad oldKeypad = keypadClosure.primaryKeypad;
                Keypad newKeypad = keypadClosure.targetKeypad;

                if (oldKeypad == null || newKeypad == null)
                {
                    throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                }

                // An X2 keypad and a non-X2 keypad cannot replace each other.
                if (oldKeypad.IsX2 != newKeypad.IsX2)
                {
                    throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                }

                if (oldKeypad.IsX2)
                {
                    firstResolver = keypadClosure.QueryPrimaryStatus;
                    // For X2 keypads, two queries go through the gateway of the old keypad's
                    // network. Each response is checked against newDevice before its contents are
                    // used.
                    KeypadStatusResult report = await RetryRunner.LiftAsync(gateway[oldKeypad.Network], firstResolver, 3, 0);

                    await ResponseVerificationExtensions.VerifyDeviceAsync(report, newDevice);

                    secondResolver = keypadClosure.QueryNetworkStatus;
                    HardwareInterfaceResponse reports8 = await RetryRunner.LiftAsync(gateway[oldKeypad.Network], secondResolver, 3, 0);

                    await ResponseVerificationExtensions.VerifyDeviceAsync(reports8, newDevice);

                    // The faceplate code from the second response, together with the faceplate
                    // type built from the new keypad and the first response's Ktd9Mode, decides
                    // whether the new keypad can take the old one's place.
                    uint faceplateCode = reports8.Header.X10forCh1;

                    FaceplateType newFaceplateType = newKeypad.ToFaceplateType(report.Header.Settings.KtpSettings.Ktd9Mode);

                    if (!DeviceExtensions.AreFaceplatesCompatible(oldKeypad, newKeypad, faceplateCode, newFaceplateType))
                    {
                        throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                    }
                }

                await RefreshDeviceAsync(newKeypad);

                // Network assignment comes after the refresh, as in the other branches.
                await AssignDeviceToNetwork(newDevice, old.Network);

                oldKeypad.Status = Device.DeviceStatus.DecommissionedHistoric;

                newKeypad.LinkState = oldKeypad.LinkState;
                newKeypad.PrimaryKeypadId = oldKeypad.PrimaryKeypadId;
                newKeypad.MasterKeypadId = oldKeypad.MasterKeypadId;
                newKeypad.MasterGroup = oldKeypad.MasterGroup;
                newKeypad.OrganizationalGroup = oldKeypad.OrganizationalGroup;
                // Clearing the old keypad's organizational group leaves the new keypad as the only
                // member taken from it.
                oldKeypad.OrganizationalGroup = null;

                // Update links
                foreach (var link in oldKeypad.Location.Keypads.Where(keypadClosure.IsPrimaryKeypad))
                    link.PrimaryKeypadId = newKeypad.Id;
                // Together with the loop above, this points every keypad that used the old keypad
                // as primary or master at the new keypad's Id.
                foreach (var link in oldKeypad.Location.Keypads.Where(keypadClosure.IsMasterKeypad))
                    link.MasterKeypadId = newKeypad.Id;
                // Time trigger entries and analog IO configurations that refer to the old keypad's
                // Id are given the new keypad object.
                foreach (var x10Master in oldKeypad.Location.TimeTriggerEntries)
                {
                    if (x10Master.BuildingCodeLinkedKeypadId == oldKeypad.Id)
                    {
                        x10Master.BuildingCodeLinkedKeypad = newKeypad;
                    }
                }

                foreach (var analogIoConfiguration in oldKeypad.Location.AnalogIoConfigurations)
                {
                    if (analogIoConfiguration.LinkedKeypadId == oldKeypad.Id)
                    {
                        analogIoConfiguration.LinkedKeypad = newKeypad;
                    }
                }

                // Non-X2 keypads copy the stored faceplate type. For X2 keypads the faceplate was
                // already checked against the hardware above.
                if (!oldKeypad.IsX2)
                {
                    newKeypad.FaceplateType = oldKeypad.FaceplateType;
                }

                // Buttons are added in GetButtonNumber order, so the new keypad receives them in
                // button order whatever order the old collection holds.
                foreach (var button in oldKeypad.Buttons.OrderBy(GetButtonNumber))
                    newKeypad.AddButton(button);

                // Initialization runs after the buttons are in place and uses the old keypad's
                // master group and dimmer. AllowLock is copied only after it completes.
                await InitializeKeypadAsync(newKeypad, oldKeypad.MasterGroup, oldKeypad.Dimmer);

                newKeypad.AllowLock = oldKeypad.AllowLock;
            }

            // Replace satellites
            if (old is Satellite)
            {
                Satellite oldSatellite = old as Satellite;
                Satellite newSatellite = newDevice as Satellite;

                if (oldSatellite == null || newSatellite == null)
                {
                    throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                }

                // The old satellite's cache is cleared before anything else is done for it. The
                // new satellite's cache is cleared at the end, once its collections have been
                // filled.
                oldSatellite.ClearCache();

                await RefreshDeviceAsync(newSatellite);

                await AssignDeviceToNetwork(newDevice, old.Network);

                oldSatellite.Status = Device.DeviceStatus.DecommissionedHistoric;

                newSatellite.DMXInputMasterGroup = oldSatellite.DMXInputMasterGroup;
                newSatellite.AnalogInputMasterGroup = oldSatellite.AnalogInputMasterGroup;
                // Provisioned lamps, DMX output fixtures, DMX triggers and analog IO
                // configurations move to the new satellite along with the two input master groups.
                newSatellite.AddLamps(oldSatellite.ProvisionedLamps);
                newSatellite.AddDmxOutFixtures(oldSatellite.DMXOutFixtures);
                newSatellite.AddDmxTriggers(oldSatellite.DMXTriggers);
                newSatellite.AddAnalogIoConfigurations(oldSatellite.AnalogIoConfigurations);
                newSatellite.ClearCache();
            }

            // Replace distributed controller
            if (old is DistributedController)
            {
                DistributedController oldDm = old as DistributedController;
                DistributedController newDm = newDevice as DistributedController;

                if (oldDm == null || newDm == null)
                {
                    throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                }

                // Besides both being DistributedController, the two devices must also pass
                // IsSameTypeAs.
                if (!oldDm.IsSameTypeAs(newDm))
                {
                    throw new ProvisioningException(new IncompatibleReplamcent<Device>(newDevice, old));
                }

                await RefreshDeviceAsync(newDm);

                await AssignDeviceToNetwork(newDevice, old.Network);

                oldDm.Status = Device.DeviceStatus.DecommissionedHistoric;

                // After the old controller is decommissioned, the new controller is handed the old
                // controller's dimmer through EnsureDimmer.
                EnsureDimmer(newDm, null, oldDm.Dimmer);
            }
        }
    }
}
