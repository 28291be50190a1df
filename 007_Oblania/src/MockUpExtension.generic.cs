/*
 * Defines two detail rows for the organization view, each passing its label to the Detail base
 * constructor. The linear firmware row holds static helpers that test tree items for linear or
 * satellite type and read their lamps, devices and version strings. The channel row shows the mesh
 * channel of one selected cloud satellite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Modules.Organization;


public class LinearFirmwareDetail : Detail
{
    public LinearFirmwareDetail() : base("Linear Firmware Version:")
    {
    }

    private static bool IsLinearItem(FilterableTreeItem rv) => rv is G2LinearTreeItem;

    private static IEnumerable<Lamp> GetLinearLamps(FilterableTreeItem rw) => (rw as G2LinearTreeItem)?.Lamps;

    /// <summary>
    /// True only for a DeviceTreeItem that cannot be renamed and whose device is a Satellite; a
    /// renamable satellite item gives false.
    /// </summary>
    private static bool IsSatelliteDeviceItem(FilterableTreeItem rx) => rx is DeviceTreeItem deviceTreeItem && !deviceTreeItem.IsRenamable && deviceTreeItem.Device is Satellite;


    private static Device GetItemDevice(FilterableTreeItem ry) => (ry as DeviceTreeItem).Device;

    private static IEnumerable<Lamp> GetProvisionedLamps(Satellite rz) => rz.ProvisionedLamps;

    private static string GetEmberVersion(Oblania.Data.Entities.Device sa) => sa.EmberVersion;

    private static string SelectVersion(string sb) => sb;
}
public class NetworkChannelDetail : Detail
{
    public NetworkChannelDetail() : base("KNET Mesh Channel:")
    {
    }

    /// <summary>
    /// Returns true only when exactly one item is selected and it is a SatelliteCloudTreeItem. The
    /// channel is filled in only when both the device and its network exist; otherwise Value stays
    /// empty while the row still applies.
    /// </summary>
    public override bool IsApplicableTo(IEnumerable<FilterableTreeItem> tree)
    {
        Value = ""; // Reset to no channel.
        if (tree != null && tree.Count() == 1)
        {
            FilterableTreeItem item = tree.FirstOrDefault();
            if(item != null)
                if (item is SatelliteCloudTreeItem)
                {
                    SatelliteCloudTreeItem satelliteItem = item as SatelliteCloudTreeItem;
                    Device device = satelliteItem.Device;
                    if (device != null && device.Network != null) // Only include Cloud satellites with a channel
                    {
                        Value = device.Network.Channel;
                    }
                    return true;
                }
        }
        
        return false;
    }
}
