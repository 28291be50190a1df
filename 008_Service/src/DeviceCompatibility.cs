/*
 * Rates how well a device fits the controller network of its location and returns the rating as a
 * Phase value, with Phase.Starting being the value that IsCompatible accepts. GetCompatibility
 * dispatches on DeviceType to one method per device class. Each method returns Idle when there is
 * no location and Starting when the location's compatibility type is Ignored. Under Strict, lamps,
 * satellites and satellite clouds go through ordered checks: network family first, then firmware
 * against VERSION_IN_USE, then (lamps and satellites only) lamp connector hardware. Keypads and
 * distributed controllers only get the network-family check.
 */
using LampKind = Oblania.Data.Entities.LampType;
using StatusCodes = EnumCodec;
using System;

#pragma warning disable 1591
public static class DeviceCompatibility
{
    #region Static Variables

    /// <summary>
    /// Minimum version (1.16.0) shared by the firmware checks for lamps, satellites and satellite
    /// clouds.
    /// </summary>
    private static System.Version VERSION_IN_USE = new System.Version(1, 16, 0);

    #endregion

    #region Public Extension Methods
    public static bool IsCompatible(this Oblania.Data.Entities.Device device, Oblania.Data.Entities.Location location)
    {
        // The result comes from the device's own Location through GetCompatibility.
        return (device.GetCompatibility() == Phase.Starting);
    }

    /// <summary>
    /// Gets the compatibility of a device with the location it belongs to.
    /// </summary>
    /// <param name="device"></param>
    public static Phase GetCompatibility(this Oblania.Data.Entities.Device device)
    {
        Oblania.Data.Entities.Location loc = device.Location;
        if (loc == null)
        {
            return Phase.Idle;
        }
        // An Ignored location returns Starting here, before dispatch, so the per-type checks never
        // run for it when reached through this method.
        if (loc.CompatibilityType == Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Ignored)
        {
            return Phase.Starting;
        }
        // DeviceType must match the runtime class, because the as cast would otherwise pass null
        // to the per-type method. Any unlisted device type ends at Idle.
        switch (device.DeviceType)
        {
            case Oblania.Controller.Controller.DeviceTypes.Lamp:
                return (device as Oblania.Data.Entities.Lamp).GetLampCompatibility();

            case Oblania.Controller.Controller.DeviceTypes.Satellite:
                return (device as Oblania.Data.Entities.Satellite).GetSatelliteCompatibility();

            case Oblania.Controller.Controller.DeviceTypes.Keypad:
                return (device as Oblania.Data.Entities.Keypad).GetKeypadCompatibility();

            case Oblania.Controller.Controller.DeviceTypes.SatelliteCloud:
                return (device as Oblania.Data.Entities.SatelliteCloud).GetSatelliteCloudCompatibility();

            case Oblania.Controller.Controller.DeviceTypes.DistributedController:
                return (device as Oblania.Data.Entities.DistributedController).GetDistributedControllerCompatibility();
        }

        return Phase.Idle;
    }

    public static Phase GetLampCompatibility(this Oblania.Data.Entities.Lamp lamp)
    {
        Oblania.Data.Entities.Location loc = lamp.Location;
        if (loc == null)
        {
            return Phase.Idle;
        }
        // Only Ignored and Strict are handled, so a lamp in a FutureStrict location gets Idle.
        switch (loc.CompatibilityType)
        {
            case Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Ignored:
                return Phase.Starting;

            // The checks run in order and the first one that fails decides the result: network
            // family gives Running, firmware gives Stopped and connector gives Stopping.
            case Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Strict:
                if (!DeviceIsCompatibleWithControllerNetwork(lamp, loc))
                {
                    return Phase.Running;
                }

                if (!RequiresVersionCheck(lamp))
                {
                    return Phase.Stopped;
                }


                if (!HasLampTypeConnectorVersion(lamp))
                {
                    return Phase.Stopping;
                }

                return Phase.Starting;
        }

        return Phase.Idle;
    }

    public static Phase GetSatelliteCloudCompatibility(this Oblania.Data.Entities.SatelliteCloud satCloud)
    {
        Oblania.Data.Entities.Location loc = satCloud.Location;
        if (loc == null)
        {
            return Phase.Idle;
        }
        switch (loc.CompatibilityType)
        {
            case Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Ignored:
                return Phase.Starting;

            // A cloud has no connector step, so passing the network and firmware checks is enough
            // for Starting.
            case Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Strict:
                if (!DeviceIsCompatibleWithControllerNetwork(satCloud, loc))
                {
                    return Phase.Running;
                }

                if (!CloudHasMinimumFirmware(satCloud))
                {
                    return Phase.Stopped;
                }

                return Phase.Starting;
        }

        return Phase.Idle;
    }

    public static Phase GetSatelliteCompatibility(this Oblania.Data.Entities.Satellite satellite)
    {
        Oblania.Data.Entities.Location loc = satellite.Location;
        if (loc == null)
        {
            return Phase.Idle;
        }
        switch (loc.CompatibilityType)
        {
            case Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Ignored:
                return Phase.Starting;

            // Same order as for lamps, but the firmware and connector checks also cover every
            // provisioned lamp of the satellite.
            case Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Strict:
                if (!DeviceIsCompatibleWithControllerNetwork(satellite, loc))
                {
                    return Phase.Running;
                }

                if (!RequiresVersionCheck(satellite))
                {
                    return Phase.Stopped;
                }

                if (!HasLampTypeConnectorVersion(satellite))
                {
                    return Phase.Stopping;
                }

                return Phase.Starting;
        }

        return Phase.Idle;
    }

    public static Phase GetKeypadCompatibility(this Oblania.Data.Entities.Keypad keypad)
    {
        Oblania.Data.Entities.Location loc = keypad.Location;
        if (loc == null)
        {
            return Phase.Idle;
        }
        // A keypad passes the network check only in an Ignored location. Called directly in a
        // Strict location, it therefore returns Running.
        if (DeviceIsCompatibleWithControllerNetwork(keypad, loc))
        {
            return Phase.Starting;
        }

        return Phase.Running;
    }

    public static Phase GetDistributedControllerCompatibility(this Oblania.Data.Entities.DistributedController dc)
    {
        Oblania.Data.Entities.Location loc = dc.Location;
        if (loc == null)
        {
            return Phase.Idle;
        }
        // Unlike lamps, a distributed controller in a FutureStrict location can still reach
        // Starting, unless its family is Professional or Unknown.
        if (DeviceIsCompatibleWithControllerNetwork(dc, loc))
        {
            return Phase.Starting;
        }

        return Phase.Running;
    }
    #endregion

    #region Private Extension Methods

    private static bool RequiresVersionCheck(this Oblania.Data.Entities.Lamp lamp)
    {
        return DeviceRequirementExtensions.LampEmberAtLeast(lamp, VERSION_IN_USE);
    }

    /// <summary>
    /// The satellite cloud and its controller are both checked against VERSION_IN_USE by the shared
    /// requirement helper.
    /// </summary>
    public static bool CloudHasMinimumFirmware(this Oblania.Data.Entities.SatelliteCloud satCloud)
    {
        return DeviceRequirementExtensions.SatelliteCloudEmberAndControllerAtLeast(satCloud, VERSION_IN_USE);
    }

    private static bool RequiresVersionCheck(this Oblania.Data.Entities.Satellite satellite)
    {
        // Starts true, so a satellite with no provisioned lamps is decided by its own version
        // check alone. The && stops checking lamps after the first one fails.
        bool hasProLamp = true;
        {
            foreach (Oblania.Data.Entities.Lamp lamp in satellite.ProvisionedLamps)
            {
                hasProLamp = (hasProLamp && lamp.RequiresVersionCheck());
            }
        }

        if (DeviceRequirementExtensions.SatelliteEmberAndControllerAtLeast(satellite, VERSION_IN_USE))
        {
            return hasProLamp;
        }

        return false;
    }

    private static bool HasLampTypeConnectorVersion(this Oblania.Data.Entities.Lamp lamp)
    {
        // A CB lamp passes unless ComHwVersion is exactly "0", so a null value also passes. DL
        // lamps always fail, and every other lamp type passes.
        if (lamp.LampType == LampKind.CB)
        {
            return (lamp.ComHwVersion != "0");
        }
        if (lamp.LampType == LampKind.DL)
        {
            return false;
        }

        return true;
    }

    private static bool HasLampTypeConnectorVersion(this Oblania.Data.Entities.Satellite satellite)
    {
        // Every provisioned lamp must pass, and an empty lamp list gives true.
        bool hasLampConnectorVersion = true;
        {
            foreach (Oblania.Data.Entities.Lamp lamp in satellite.ProvisionedLamps)
            {
                hasLampConnectorVersion = (hasLampConnectorVersion && lamp.HasLampTypeConnectorVersion());
            }
        }

        {
            return hasLampConnectorVersion;
        }


    }

    private static bool DeviceIsCompatibleWithControllerNetwork(Oblania.Data.Entities.Device d, Oblania.Data.Entities.Location location)
    {
        // An Unknown family fails under every compatibility type, including Ignored.
        if (d.DeviceFamilyType == StatusCodes.DeviceFamilyType.Unknown)
        {
            return false;
        }
        // Each rule pairs a location type with the family it rejects. For example, a Consumer
        // device in a Strict location fails, while the same device in a FutureStrict location
        // passes.
        if ((location.CompatibilityType == Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Strict) && (d.DeviceFamilyType == StatusCodes.DeviceFamilyType.Consumer))
        {
            return false;
        }
        if ((location.CompatibilityType == Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.FutureStrict) && (d.DeviceFamilyType == StatusCodes.DeviceFamilyType.Professional))
        {
            return false;
        }
        // A keypad fails whenever the location is not Ignored, even if its family passed the rules
        // above.
        if ((d is Oblania.Data.Entities.Keypad) && (location.CompatibilityType != Oblania.Data.Entities.LocationMetaData.CompatibilityTypes.Ignored))
        {
            return false;
        }

        return true;
    }

    #endregion
}
