/*
 * Watches for serial devices whose name contains one of a fixed list of product strings. The
 * constructor starts arrival and removal watchers and subscribes to power mode changes, and Stop
 * ends both watchers. Matching arrivals and removals are forwarded with the device name, and a
 * resume from sleep raises Resumed. FindDevice looks for a match among the current COM ports.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Management.Instrumentation;

namespace Oblania.Utils.Reporting;

public sealed class SerialDeviceMonitor
{
    private object inserted;
    private object removed;

    public event Action<string> DeviceArrived, DeviceRemoved;

    public event Action Resumed;

    public DeviceInfo FoundDevice { get; private set; }

    /// <summary>
    /// Matching is a substring test, so "Oblania ZigBee USB Stick" also matches the shorter
    /// "ZigBee USB Stick".
    /// </summary>
    private readonly string[] types = {
        "USB to UART Bridge",
        "ZigBee USB Stick",
        "Oblania ZigBee USB Stick",
        "Oblania Key",
        "Oblania ZigBee Magic Wireless Device"
    };

    public SerialDeviceMonitor()
    {
        DeviceQuery.WatchArrivals(out inserted, OnInsert);
        DeviceQuery.WatchRemovals(out removed, OnRemoval);

        DeviceQuery.SubscribePowerModeChanged(OnPowerChange);
    }

    public void Stop()
    {
        DeviceQuery.StopWatcher(ref inserted);
        DeviceQuery.StopWatcher(ref removed);
    }

    /// <summary>
    /// Returns false if ID is null, which can happen when a device has no name.
    /// </summary>
    private bool CheckPort(string ID)
    {
        // Contains is case-sensitive, so "USB to UART Bridge (COM4)" matches but a lower-case name
        // would not. A null from FirstOrDefault means no entry matched.
        return ID != null && null != types.FirstOrDefault(ID.Contains);
    }

    public bool FindDevice()
    {
        // Cleared first so that a failed search leaves null, not an earlier port.
        FoundDevice = null;

        IEnumerable<DeviceInfo> devices = DeviceQuery.GetComPorts();

        foreach (DeviceInfo p in devices)
        {
            // Only the first matching caption in WMI order is kept.
            if (p != null && CheckPort(p.Caption))
            {
                FoundDevice = p;
            
                return true;
            }
        }
        return false;
    }

    private void OnPowerChange(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
    {
        if(Resumed != null && e.Mode == Microsoft.Win32.PowerModes.Resume)
        {
            Resumed();
        }
    }

    void OnInsert(object sender, EventArrivedEventArgs e)
    {
        string targetInstance = DeviceQuery.GetDeviceName(e);

        // Non-matching and nameless devices are dropped here, before any subscriber sees them.
        if (!CheckPort(targetInstance))
        {
            return;
        }

        if(DeviceArrived != null)
        {
            DeviceArrived(targetInstance);
        }
    }

    void OnRemoval(object sender, EventArrivedEventArgs e)
    {
        string targetInstance = DeviceQuery.GetDeviceName(e);

        if (!CheckPort(targetInstance))
        {
            return;
        }

        if(DeviceRemoved != null)
        {
            DeviceRemoved(targetInstance);
        }
    }
}
