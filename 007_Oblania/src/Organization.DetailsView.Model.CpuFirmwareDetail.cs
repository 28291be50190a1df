/*
 * A detail row labelled "CPU Firmware Version:" that keeps the base IsApplicableTo, so it is
 * listed for every selection.
 */
using System;

using Oblania.Data.Entities;
using Oblania.Types;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;

public class CpuFirmwareDetail : Detail
{
    public CpuFirmwareDetail() : base("CPU Firmware Version:")
    {
    }

    /// <summary>
    /// Matches a device tree item that is not a G2LinearTreeItem, has a device and is not
    /// renamable.
    /// </summary>
    private static bool IsReportedDevice(FilterableTreeItem item)
    {
        return item is DeviceTreeItem &&
            !(item is G2LinearTreeItem) &&
            (item as DeviceTreeItem).Device != null &&
            !(item as DeviceTreeItem).IsRenamable;
    }

    private static Device ToDevice(FilterableTreeItem item)
    {
        return (item as DeviceTreeItem).Device;
    }

    private static bool HasCpu(Device device)
    {
        return device.HasCPU;
    }

    private static string ToVersion(string version)
    {
        return version;
    }
}
