/*
 * A detail row labelled "Radio Firmware Version:" that keeps the base IsApplicableTo, so it is
 * listed for every selection.
 */
using Oblania.Data.Entities;
using System;

using Oblania.Types;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

public class RadioFirmwareDetail : Detail
{

    public RadioFirmwareDetail() : base("Radio Firmware Version:")
    {
    }

    /// <summary>
    /// Same test as in CpuFirmwareDetail, but a virtual device is also excluded.
    /// </summary>
    private static bool IsReportedDevice(FilterableTreeItem item)
    {
        return item is DeviceTreeItem &&
            !(item is G2LinearTreeItem) &&
            (item as DeviceTreeItem).Device != null &&
            !(item as DeviceTreeItem).Device.IsVirtual &&
            !(item as DeviceTreeItem).IsRenamable;
    }

    private static Device ToDevice(FilterableTreeItem item)
    {
        return (item as DeviceTreeItem).Device;
    }

    private static string ToEmberVersion(Device device)
    {
        return device.EmberVersion;
    }

    private static string ToVersion(string version)
    {
        return version;
    }
}
