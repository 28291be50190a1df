/*
 * Decides which firmware parts of a device need an update by comparing its reported versions
 * against candidate entries from a FirmwareCatalog. The Ember, CPU and satellite-lamp checks are
 * all computed first, then added to an ordered list of hardware types. HasAnyHardware only asks
 * whether that list is non-empty. A separate helper groups a satellite's lamp channels by reported
 * version.
 */
using StatusCodes = EnumCodec;
using LampKind = Oblania.Data.Entities.LampType;
using System.Collections.Generic;
using Oblania.Data;
using Oblania.Data.Entities;
using System;

public static class DeviceHardwareHelper
{
    /// <summary>
    /// Returns true when at least one update is needed. With failsafe set, any exception from the
    /// check yields false; otherwise the exception is thrown again.
    /// </summary>
    public static bool HasAnyHardware(Device device, FirmwareCatalog xml, bool failsafe, bool bAllowInvalidVersionString)
    {   
        try {
            // A fresh DeviceAddress supplies g. Only the count is used here, so the CPU and Ember
            // order chosen inside does not matter.
            return (GetHardwareTypes(device, xml, new DeviceAddress(), bAllowInvalidVersionString).Count == 0) ? false : true;    
        } catch (Exception ex) {
            if (failsafe)   // Should never get here, implies development error.
                return false;
            throw ex;
        }
    }

    public static List<StatusCodes.HardwareType> GetHardwareTypes(Device device, FirmwareCatalog xml, DeviceAddress g, bool bAllowInvalidVersionString)
    {
        if (device is Lamp && (device as Lamp).LampType == LampKind.Linear)
            throw new Exception("Don't pass linears into this fn! Pass in the parent satellite instead.");

        bool bEmberUpdateNeeded = EmberUpdateNeeded(device, xml, bAllowInvalidVersionString);
        bool bCPUUpdateNeeded = CPUUpdateNeeded(device, xml, bAllowInvalidVersionString);
        bool bLinearUpdateNeeded = LinearUpdateNeeded(device, xml, bAllowInvalidVersionString);

        List<StatusCodes.HardwareType> results = new List<StatusCodes.HardwareType>();

        // add in an order such that the experience is properly calibrated.
        if (device.LogicalAddress == g.nCoreVoltageShort)
        {
            // When the logical address matches g.nCoreVoltageShort, CPU goes before Ember;
            // otherwise Ember goes first.
            if (bCPUUpdateNeeded)
                results.Add(StatusCodes.HardwareType.CPU);
            if (bEmberUpdateNeeded)
                results.Add(StatusCodes.HardwareType.Ember);
        }
        else
        {
            if (bEmberUpdateNeeded)
                results.Add(StatusCodes.HardwareType.Ember);
            if (bCPUUpdateNeeded)
                results.Add(StatusCodes.HardwareType.CPU);
        }

        // add last so that linear firmware updates can be properly handled
        if (bLinearUpdateNeeded)
            results.Add(StatusCodes.HardwareType.Lamp);

        // An empty list means nothing needs updating. The list holds each type at most once, so it
        // has at most three entries.
        return results;
    }

    /// <summary>
    /// The Ember version is parsed with ParseSafe and checked against the catalog candidate for
    /// this device. No candidate means no update.
    /// </summary>
    private static bool EmberUpdateNeeded(Device device, FirmwareCatalog xml, bool bAllowInvalidVersionString)
    {
        FirmwareVersion dongle = VersionComparer.ParseSafe(device.EmberVersion);
        FirmwareEntry xmlItem = xml.FindCandidate(StatusCodes.HardwareType.Ember, device);

        return xmlItem != null && xmlItem.IsUpdateNeeded(dongle, bAllowInvalidVersionString);
    }

    private static bool CPUUpdateNeeded(Device device, FirmwareCatalog xml, bool bAllowInvalidVersionString)
    {
        // Only devices with HasCPU reach the cast to IImxDevice below.
        if (!device.HasCPU)
            return false;

        FirmwareVersion cpu = VersionComparer.ParseSafe((device as IImxDevice).ImxVersion);
        FirmwareEntry xmlItem = xml.FindCandidate(StatusCodes.HardwareType.CPU, device);

        return xmlItem != null && xmlItem.IsUpdateNeeded(cpu, bAllowInvalidVersionString);
    }

    private static bool LinearUpdateNeeded(Device device, FirmwareCatalog xml, bool bAllowInvalidVersionString)
    {
        // Only satellites are checked. The loop returns true at the first provisioned lamp whose
        // catalog entry asks for an update, so later lamps are not examined.
        if (device is Satellite)
        {
            Satellite sat = device as Satellite;
            foreach (Lamp lamp in sat.ProvisionedLamps)
            {
                FirmwareVersion lin = VersionComparer.ParseSafe(lamp.EmberVersion);
                FirmwareEntry xmlItem = xml.FindCandidate(StatusCodes.HardwareType.Lamp, lamp);
                if (xmlItem != null && xmlItem.IsUpdateNeeded(lin, bAllowInvalidVersionString))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Maps each EmberVersion string among the provisioned lamps to the channels reporting it, in
    /// lamp order. For example, channels 1, 2 and 3 with versions A, B and A give A mapped to 1 and
    /// 3, and B mapped to 2. With no lamps the result is empty.
    /// </summary>
    public static Dictionary<string, List<int>> GroupLampChannelsByVersion(Satellite sat)
    {
        Dictionary<string, List<int>> result = new Dictionary<string, List<int>>();
        foreach (Lamp lamp in sat.ProvisionedLamps)
        {
            if (!result.ContainsKey(lamp.EmberVersion))
                result.Add(lamp.EmberVersion, new List<int>());
            result[lamp.EmberVersion].Add(lamp.Channel);
        }
        return result;
    }
}
