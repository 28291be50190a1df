/*
 * Builds lists of provisioned fixtures, analog outputs and dimmers from a location, and pushes a
 * demo setup to lighting hardware through a DeviceController. IsDeviceAllowed runs two phases in a
 * fixed order: IsDeviceInGroups hands out logical addresses and stores the collected address list
 * on satellites and keypads, then IsGroupAllowed clears old group memberships and adds each
 * emitter to its group. Each controller call is waited on before the next one is sent, so commands
 * go out strictly one at a time. Failures are logged and reported as a false result, not thrown.
 */
using StatusCodes = EnumCodec;
using LampKind = Oblania.Data.Entities.LampType;
using ActionDevice = InterfaceRecord;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.Controller.Response;

/// <summary>
/// Static lookups over a Location; each one considers only provisioned satellites, keypads or
/// controllers.
/// </summary>
public class LocationQueries
{
    #region Helper methods

    /// <summary>
    /// Fixtures are appended satellite by satellite in collection order, with no sorting, unlike
    /// the other two helpers.
    /// </summary>
    public static List<DmxOutFixture> GetDmxOutFixtures(Location location)
    {
        var satellites = location.Satellites.Where(satellite => satellite.IsProvisioned).ToList();

        var dmxOutFixtures = new List<DmxOutFixture>();

        foreach (var satellite in satellites)
        {
            dmxOutFixtures.AddRange(satellite.DMXOutFixtures);
        }

        return dmxOutFixtures;
    }

    /// <summary>
    /// Sorting is per satellite, not global: satellite one with outputs "B","A" followed by
    /// satellite two with output "A" yields "A","B","A".
    /// </summary>
    public static List<AnalogIoConfiguration> GetAnalogIoConfigurations(Location location)
    {
        var satellites = location.Satellites.Where(satellite => satellite.IsProvisioned).ToList();

        var outputs = new List<AnalogIoConfiguration>();

        foreach (var satellite in satellites)
        {
            // Inputs are dropped here; only configurations with IsOutput set are kept.
            outputs.AddRange(satellite.AnalogIoConfigurations.Where(output => output.IsOutput).OrderBy(output => output.Name));                
        }

        return outputs;
    }

    //get a list of all the provisioned dimmers in a location
    public static List<Dimmer> GetDimmers(Location location)
    {
        var dimmers = new List<Dimmer>();
        // Keypads are screened with a null check on Dimmer, while distributed controllers below
        // are screened by their HasDimmer flag instead.
        dimmers.AddRange(location.Keypads.Where(keypad => keypad.IsProvisioned && keypad.Dimmer != null).Select(keypad => keypad.Dimmer));
        dimmers.AddRange(location.DistributedControllers.Where(controller => controller.IsProvisioned && controller.HasDimmer).Select(controller => controller.Dimmer));

        // The sort by name spans both sources, so keypad and controller dimmers end up
        // interleaved.
        dimmers = dimmers.OrderBy(dimmer => dimmer.Name).ToList();

        return dimmers;
    }

    #endregion
}

/// <summary>
/// Applies a demo group layout to hardware, sending every command through the supplied
/// DeviceController.
/// </summary>
internal class DemoModeConfigurator : IAccessPolicy
{
    #region Demo mode methods

    /// <summary>
    /// If addressing fails, group setup is never attempted. The optional bridge is passed on as the
    /// extra device that receives an address.
    /// </summary>
    public bool IsDeviceAllowed(DeviceController controller, IEnumerable<Group> groups, IEnumerable<Satellite> demoModeSatellites, IEnumerable<Keypad> demoModeKeypads, Device bridge = null)
    {            
        if (!IsDeviceInGroups(controller, bridge, groups, demoModeSatellites, demoModeKeypads))
        {
            AppLog.Instance.WriteLine("SetupDemoMode: Failure while establishing logical addresses.");
            return false;
        }

        if (!IsGroupAllowed(controller, groups, demoModeSatellites))
        {
            AppLog.Instance.WriteLine("SetupDemoMode: Failure while establishing groups.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Works in three passes: reset lamp memberships, strip groups from every satellite, then add
    /// each emitter to its group. A failure only clears the result flag, so later passes still run.
    /// </summary>
    public bool IsGroupAllowed(DeviceController controller, IEnumerable<Group> demoModeGroups, IEnumerable<Satellite> demoModeSatellites)
    {
        bool success = true;

        //clean up all group memberships on lamps in the user's location so that the groups defined in KS can be established without conflict
        var demoModeGroupsEmitters = new List<Device>();
        // Lamps are collected from every emitter; a lamp used by several emitters or groups
        // appears many times here.
        foreach (var group in demoModeGroups)
        {
            foreach (var emitter in group.Emitters)
            {
                demoModeGroupsEmitters.Add(emitter.Lamp);
            }
        }

        // Distinct keeps each lamp from being reset more than once.
        foreach (var device in demoModeGroupsEmitters.Distinct())
        {
            GenericHandler resetGroupsForDeviceResponse;

            // Devices with the feature use the subscription reset; others use the group reset.
            // Both calls pass 0 as the second argument.
            if (device.DeviceSupportsLinearOrSatelliteFeature1_2())
            {
                resetGroupsForDeviceResponse = controller.ResetSubscriptions_S2D(device.DeviceControlTarget(), 0);
                resetGroupsForDeviceResponse.WaitForComplete();
            }
            else
            {
                resetGroupsForDeviceResponse = controller.ResetGroups(device.DeviceControlTarget(), 0);
                resetGroupsForDeviceResponse.WaitForComplete();
            }                                                              

            // A failed reset is logged and remembered, but the loop continues with the next
            // device.
            if (resetGroupsForDeviceResponse.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
            {
                AppLog.Instance.WriteLine("Error while resetting groups on device " + device.LongAddress + ".");
                success = false;
            }
        }

        //clean up all group memberships on the satellites
        foreach (var satellite in demoModeSatellites)
        {
            // Uses the same satellite-wide target form (false, 65535, 65535) as the other
            // satellite-level calls in this class.
            var resetSatelliteGroupsResponse = controller.RemoveGroup(satellite.SatelliteControlTarget(false, 65535, 65535));
            resetSatelliteGroupsResponse.WaitForComplete();

            if (resetSatelliteGroupsResponse.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
            {
                success = false;
                AppLog.Instance.WriteLine("Failed to remove all groups from satellite " + satellite.Name);
            }
        }

        //create all groups the user supplied
        foreach (var group in demoModeGroups)
        {
            AppLog.Instance.WriteLine("Setting up Group " + group.Name);

            //sort the emitters by the logical address of their device, then channel, then subchannel to guarantee ordering and consistency
            List<Emitter> emitters = group.Emitters.OrderBy(emitter => emitter.GetParentDevice().LogicalAddress).ThenBy(emitter => emitter.Lamp.Channel).ThenBy(emitter => emitter.SubChannel).ToList();
            
            foreach (var emitter in emitters)
            {
                // This handler is replaced in both handled branches; emitters whose lamp type is
                // neither tunable, dimmable nor DimTo0 are skipped, and nothing is sent or checked
                // for them.
                GenericHandler response = new GenericHandler();

                // Tunable lamps need two commands: SetEmitter on the satellite maps the Cool
                // interface for this channel and subchannel to the group, then the specific
                // channel target is subscribed or added to that group.
                if (emitter.Lamp.LampType == LampKind.Tunable)
                {
                    // Channel and subchannel are cast to ushort for the interface record and
                    // target.
                    response = controller.SetEmitter(emitter.Lamp.Satellite.SatelliteControlTarget(false, 65535, 65535), @group.LogicalAddress, new List<ActionDevice>
                        {
                            new ActionDevice(StatusCodes.InterfaceType.Cool, (ushort) emitter.Lamp.Channel, (ushort) emitter.SubChannel)
                        });
                    response.WaitForComplete();

                    if (response.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
                    {
                        AppLog.Instance.WriteLine("Error while adding emitter on device " + emitter.Lamp.Name + " to group.");
                        success = false;
                    }

                    //now, add to the correct group
                    if (emitter.Lamp.DeviceSupportsLinearOrSatelliteFeature1_2())
                    {
                        // The satellite target here is built with true and the emitter's own
                        // channel and subchannel, unlike the satellite-wide target used for
                        // SetEmitter.
                        response = controller.Subscribe_S2D(emitter.Lamp.Satellite.SatelliteControlTarget(true, (ushort) emitter.Lamp.Channel, (ushort) emitter.SubChannel), @group.LogicalAddress);
                        response.WaitForComplete();
                    }
                    else
                    {                            
                        response = controller.AddGroup(emitter.Lamp.Satellite.SatelliteControlTarget(true, (ushort)emitter.Lamp.Channel, (ushort)emitter.SubChannel), @group.LogicalAddress);
                        response.WaitForComplete();
                    }

                    // This check covers only the second command; the SetEmitter status was checked
                    // separately above.
                    if (response.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
                    {
                        AppLog.Instance.WriteLine("Error while adding emitter on device " + emitter.Lamp.Name + " to group.");
                        success = false;
                    }
                }
                else if ((emitter.Lamp.LampType == LampKind.Dimmable) || (emitter.Lamp.LampType == LampKind.DimTo0))
                {                        
                   if (emitter.Lamp.DeviceSupportsLinearOrSatelliteFeature1_2())
                     {
                         response = controller.Subscribe_S2D(emitter.Lamp.LampControlTarget(), @group.LogicalAddress);
                         response.WaitForComplete();
                     }
                     else
                     {
                         response = controller.AddGroup(emitter.Lamp.LampControlTarget(), @group.LogicalAddress);
                         response.WaitForComplete();
                     }

                    if (response.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
                    {
                        AppLog.Instance.WriteLine("Error while adding emitter on device " + emitter.Lamp.Name + " to group.");
                        success = false;
                    }
                }
            }
        }

        return success;
    }    

    /// <summary>
    /// Collects the devices involved, distributes their logical addresses, then sends the full
    /// address list to each satellite and keypad.
    /// </summary>
    public bool IsDeviceInGroups(DeviceController controller, Device demoModeSatellite,
                                 IEnumerable<Group> demoModeGroups,
                                 IEnumerable<Satellite> demoModeSatellites,
                                 IEnumerable<Keypad> demoModeKeypads)
    {
        bool success = true;

        //gather up the devices involved             
        var devices = new List<Device>();
        
        // The extra device is optional; when it is null, only group members and keypads are
        // addressed.
        if (demoModeSatellite != null)
        {
            devices.Add(demoModeSatellite);                
        }

        foreach (var group in demoModeGroups)
        {
            foreach (var emitter in group.Emitters)
            {
               // Each emitter contributes its parent device, so a device with several emitters is
               // added several times until Distinct removes the copies below.
               devices.Add(emitter.GetParentDevice());
            }
        }          

        //distribute logical addresses to the members of the uniquified devices list created above
        var macs = new List<DeviceAddress>();

        // Distribute_LA statuses are not inspected, so only StoreZbMacs results decide the return
        // value.
        foreach (var device in devices.Distinct())
        {
            macs.Add(device.ToDeviceParams());
            var distributeAddressResponse = controller.Distribute_LA(device.ToDeviceParams(), device.LogicalAddress);
            distributeAddressResponse.WaitForComplete();
        }                        

        // Keypads are appended after the devices without deduplication; the cast reaches the
        // LogicalAddress defined on Device.
        foreach (var keypad in demoModeKeypads)
        {
            macs.Add(keypad.ToDeviceParams());
            var distributeAddressResponse = controller.Distribute_LA(keypad.ToDeviceParams(), ((Device)keypad).LogicalAddress);
            distributeAddressResponse.WaitForComplete();
        }

        // Every satellite gets the same full list. Once a store fails, later satellites and all
        // keypads are skipped: with three satellites and a failure on the second, the third and
        // every keypad receive nothing.
        foreach (var satellite in demoModeSatellites)
        {
            if (success)
            {
                AppLog.Instance.WriteLine("Store ZBMacs to Satellite " + satellite.Name);
                GenericHandler storeZBMacsResult = controller.StoreZbMacs(satellite.SatelliteControlTarget(false, 65535, 65535), macs);
                storeZBMacsResult.WaitForComplete();

                if (storeZBMacsResult.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
                {
                    success = false;
                    AppLog.Instance.WriteLine("DoPublishLogicalAddresses: error while assigning logical address mappings.");
                }
            }
        }

        // Keypads get the same list through their own control target, and only while no earlier
        // store has failed.
        foreach (var keypad in demoModeKeypads)
        {
            if (success)
            {
                AppLog.Instance.WriteLine("Store ZBMacs to Keypad " + keypad.Name);
                GenericHandler storeZBMacsResult = controller.StoreZbMacs(keypad.KeypadControlTarget(), macs);
                storeZBMacsResult.WaitForComplete();

                if (storeZBMacsResult.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
                {
                    success = false;
                    AppLog.Instance.WriteLine("DoPublishLogicalAddresses: error while assigning logical address mappings.");
                }
            }


        }
        // True only if every attempted store succeeded.
        return success;
    }
    #endregion
}
