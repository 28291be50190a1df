using System.Linq;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

/// <summary>
/// The location screen's tree filters and its groups flag.
/// </summary>
public partial class LocationViewModel
{
    /// <summary>The location has groups under its root group (the tree shows more than the root).</summary>
    public bool HasGroups => location.RootGroup != null && location.RootGroup.SubGroups.Any();

    private static bool IsCopySelectedFlag(FilterableTreeItem item) => item.IsCopySelected;

    private static bool IsMoveSelectedFlag(FilterableTreeItem item) => item.IsMoveSelected;

    private static bool IsSelectableDeviceItem(FilterableTreeItem item) => item is DeviceTreeItem;

    private static DeviceTreeItem AsDeviceItem(FilterableTreeItem item) => item as DeviceTreeItem;

    private static bool HasDevice(DeviceTreeItem item) => item.Device != null;

    private static Device GetDevice(DeviceTreeItem item) => item.Device;

    /// <summary>A device that exists on the network (not a virtual one), so a publish reaches it.</summary>
    private static bool IsPhysicalNonVirtual(Device device) => !device.IsVirtual;

    private static bool IsProvisionedPhysicalKeypad(Keypad keypad) => keypad.IsProvisioned && !keypad.IsVirtual;

    private static bool IsSatelliteProvisioned(Satellite satellite) => satellite.IsProvisioned;

    private static bool IsControllerProvisioned(DistributedController controller) => controller.IsProvisioned;

    private static bool IsCloudProvisioned(SatelliteCloud cloud) => cloud.IsProvisioned;
}
