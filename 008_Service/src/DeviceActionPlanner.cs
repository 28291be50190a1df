/*
 * Turns a set of hardware devices into batches of queued controller messages, with one public
 * builder per setting: emergency mode, startup restore, triac control and hub authentication. Each
 * public builder filters the devices and has a private helper build a one-message CommandPublisher
 * per device from that device's address and one of its settings. It then merges those into a
 * single publisher and returns it. Where lamps and satellites are both handled, lamp messages are
 * merged first. The class holds no state, so the builders can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Data;
using Oblania.Data.Entities;

static partial class DeviceActionPlanner
{
    /// <summary>
    /// Lamps are selected by their DeviceType and then cast to Lamp, so a device tagged LAMP that
    /// is not a Lamp instance throws InvalidCastException. An empty set, or one with no lamps,
    /// returns an empty publisher.
    /// </summary>
    public static CommandPublisher BuildLampActions(ISet<Device> hardwareDevices)
    {
        CommandPublisher result = new CommandPublisher();

        var lampDevices = hardwareDevices.Where(d => d.DeviceType == Oblania.Controller.Controller.DeviceTypes.LAMP);
        foreach (var baseMasterLampFixture in lampDevices.Select(lamp => BuildMasterLampFixtureForBaseLamp((Lamp)lamp)))
        {
            result.MergeFrom(baseMasterLampFixture);
        }

        return result;
    }

    public static CommandPublisher BuildRestoreActions(ISet<Device> hardwareDevices)
    {
        CommandPublisher result = new CommandPublisher();
        
        var lampDevices = hardwareDevices.Where(d => d.DeviceType == Oblania.Controller.Controller.DeviceTypes.LAMP);
        // Lamp startup messages are merged before the satellite cloud ones. Satellite clouds are
        // picked by runtime type with OfType rather than by DeviceType.
        foreach (var baseComponentFixture in lampDevices.Select(lamp => BuildComponentFixtureForBaseLamp((Lamp)lamp)))
        {
            result.MergeFrom(baseComponentFixture);
        }

        foreach (var baseSatellitesFixture in hardwareDevices.OfType<SatelliteCloud>().Select(BuildComponentFixtureForBaseSatellite))
        {
            result.MergeFrom(baseSatellitesFixture);
        }

        return result;
    }

    public static CommandPublisher BuildTriacAndSatelliteActions(ISet<Device> hardwareDevices)
    {
        CommandPublisher result = new CommandPublisher();

        var lampDevices = hardwareDevices.Where(d => d.DeviceType == Oblania.Controller.Controller.DeviceTypes.LAMP);
        foreach (var baseControlFixture in lampDevices.Select(lamp => BuildControlFixtureForBaseLamp((Lamp)lamp)))
        {
            result.MergeFrom(baseControlFixture);
        }

        // Satellites are matched by DeviceType and cast to Satellite, after all lamp triac
        // messages have been merged.
        var satelliteDevices = hardwareDevices.Where(d => d.DeviceType == Oblania.Controller.Controller.DeviceTypes.SATELLITE);
        foreach (var baseControlFixture in satelliteDevices.Select(satellite => BuildControlFixtureForBaseSatellite((Satellite)satellite)))
        {
            result.MergeFrom(baseControlFixture);
        }
        
        return result;
    }

    public static CommandPublisher BuildCloudActions(ISet<SatelliteCloud> satelliteClouds)
    {
        CommandPublisher result = new CommandPublisher();
        
        foreach (var sat in satelliteClouds)
        {
            // Clouds that fail the requirement check get no message at all, not a message with
            // authentication turned off.
            if (!DeviceRequirementExtensions.SatelliteCloudEmberAndControllerAtLeast1_14(sat))
                continue;

            var interfaceFixture = BuildInterfaceFixtureForBaseSatellite(sat);
            result.MergeFrom(interfaceFixture);
        }

        return result;
    }

    private static CommandPublisher BuildInterfaceFixtureForBaseSatellite(SatelliteCloud baseSatelliteCloud)
    {
        CommandPublisher result = new CommandPublisher();

        DeviceAddress deviceAddress = DeviceExtensions.ToDeviceParams(baseSatelliteCloud);
        // Sends the cloud's own APIAuthEnabled flag, so the message carries the stored setting
        // whether it is on or off.
        result.Queue(baseSatelliteCloud, CpuMessageBuilder.EnableHubAuthentication(deviceAddress, baseSatelliteCloud.APIAuthEnabled));

        return result;
    }

    private static CommandPublisher BuildMasterLampFixtureForBaseLamp(Lamp baseLamp)
    {
        CommandPublisher result = new CommandPublisher();

        DeviceAddress deviceAddress = DeviceExtensions.ToDeviceParams(baseLamp);
        result.Queue(baseLamp, CpuMessageBuilder.SetEmergencyMode(deviceAddress, baseLamp.EmergencyLamp));

        return result;
    }

    private static CommandPublisher BuildComponentFixtureForBaseLamp(Lamp baseLamp)
    {
        CommandPublisher result = new CommandPublisher();

        DeviceAddress deviceAddress = DeviceExtensions.ToDeviceParams(baseLamp);
        result.Queue(baseLamp, CpuMessageBuilder.ConfigStartup(deviceAddress, baseLamp.RestoreState));
        
        return result;
    }

    private static CommandPublisher BuildComponentFixtureForBaseSatellite(SatelliteCloud baseSatelliteCloud)
    {
        CommandPublisher result = new CommandPublisher();

        DeviceAddress deviceAddress = DeviceExtensions.ToDeviceParams(baseSatelliteCloud);
        // Satellite clouds always get true here, while lamps pass their own RestoreState.
        result.Queue(baseSatelliteCloud, CpuMessageBuilder.ConfigStartup(deviceAddress, true));
        
        return result;
    }

    private static CommandPublisher BuildControlFixtureForBaseLamp(Lamp baseLamp)
    {
        CommandPublisher result = new CommandPublisher();
        
        DeviceAddress deviceAddress = DeviceExtensions.ToDeviceParams(baseLamp);
        result.Queue(baseLamp, CpuMessageBuilder.SetTriacControl(deviceAddress, baseLamp.TriacSetting));
        
        return result;
    }
}
