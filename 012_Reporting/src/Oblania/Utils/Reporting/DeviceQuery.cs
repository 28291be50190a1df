/*
 * Reads plug-and-play devices from local WMI and turns the recognised ones into DeviceInfo
 * records: a fixed USB device ID, or a caption naming a COM port. GetDevices runs one query over
 * root\CIMV2 and parses each result, and GetComPorts and GetUsbDevices filter that list. The Watch
 * methods start event watchers for device creation, deletion and modification and hand them back
 * as plain objects, which the caller keeps and later passes to StopWatcher. GetDeviceName and
 * ParseDeviceFromEvent read the device inside such events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Management.Instrumentation;

namespace Oblania.Utils.Reporting;

public static class DeviceQuery
{
    private static ConnectionOptions GetOptions()
    {
        ConnectionOptions options = new ConnectionOptions();

        options.Impersonation = ImpersonationLevel.Impersonate;
        options.Authentication = AuthenticationLevel.Default;
        options.EnablePrivileges = true;

        return options;
    }

    private static ManagementScope GetScope(string computerName, ConnectionOptions options, string @namespace)
    {
        ManagementScope scope = new ManagementScope();

        // The namespace must begin with a backslash: "PC1" and "\root\CIMV2" give
        // \\PC1\root\CIMV2. Connect runs here, so a failed connection throws from GetScope.
        scope.Path = new ManagementPath(@"\\" + computerName + @namespace);
        scope.Options = options;
        scope.Connect();

        return scope;
    }

    public static IEnumerable<DeviceInfo> GetDevices()
    {
        List<DeviceInfo> queryResults = new List<DeviceInfo>();

        ConnectionOptions options = GetOptions();
        ManagementScope scope = GetScope(Environment.MachineName, options, @"\root\CIMV2");

        // ConfigManagerErrorCode 0 means the device reports no problem, so failed or disabled
        // devices are not listed.
        ObjectQuery oq = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");

        using (ManagementObjectSearcher mos = new ManagementObjectSearcher(scope, oq))
        {
            // Select is lazy, so AddRange enumerates inside the using block, before the searcher
            // is disposed; null results from ParseDevice are dropped.
            IEnumerable<DeviceInfo> results = mos.Get().Cast<ManagementObject>().Select(ParseDevice);
            queryResults.AddRange(results.Where(r => r != null));
        }

        return queryResults;
    }

    public static IEnumerable<DeviceInfo> GetComPorts()
    {
        IEnumerable<DeviceInfo> results = GetDevices();
        // A COM port needs a non-empty PortName, which only the caption branch of ParseDevice
        // sets.
        return results.Where(r => r != null && r.PortName != null && r.PortName != "" && !r.IsUsb);
    }

    public static IEnumerable<DeviceInfo> GetUsbDevices()
    {
        IEnumerable<DeviceInfo> results = GetDevices();
        return results.Where(r => r.IsUsb);
    }

    public static string GetDeviceName(EventArrivedEventArgs e)
    {
        // TargetInstance holds the Win32_PnPEntity that the event is about; its Name can be null.
        ManagementBaseObject targetInstance = (ManagementBaseObject)e.NewEvent.Properties["TargetInstance"].Value;

        PropertyData desc = targetInstance.Properties["Name"];
        
        return (string)desc.Value;
    }

    /// <summary>
    /// The USB ID test runs first, so a matching device is reported as USB even if its caption
    /// names a COM port. Anything else without "(COM" in its caption, including a null object,
    /// gives null.
    /// </summary>
    private static DeviceInfo ParseDevice(ManagementBaseObject o)
    {
        DeviceInfo res;

        if (o != null)
        {
            object pnp = o["PNPDeviceID"];

            if (pnp != null)
            {
                string pnpid = pnp.ToString();

                if (pnpid.Contains(@"USB\VID_10C4&PID_8A31"))
                {
                    res = new DeviceInfo();
                    res.DeviceId = pnpid;
                    res.IsUsb = true;
                    return res;
                }
            }

            object caption = o["Caption"];

            if (caption != null)
            {
                string descriptor = caption.ToString();

                if (descriptor.Contains("(COM"))
                {
                    // Takes the text from the last "(COM" and strips the parentheses: "USB Serial
                    // (COM3)" gives "COM3", and "A (COM1) (COM12)" gives "COM12".
                    string com = descriptor.Substring(descriptor.LastIndexOf("(COM")).Replace("(", string.Empty).Replace(")", string.Empty);
                    res = new DeviceInfo() { DeviceId = com, PortName = com, Caption = descriptor };

                    return res;
                }
                else
                {
                    return null;
                }
            }

            else
            {
                return null;
            }
            
        }
        else
        {
            return null;
        }
    }

    public static DeviceInfo ParseDeviceFromEvent(EventArrivedEventArgs e)
    {
        ManagementBaseObject targetInstance = (ManagementBaseObject)e.NewEvent.Properties["TargetInstance"].Value;

        return ParseDevice(targetInstance);
    }


    public static void SubscribePowerModeChanged(Microsoft.Win32.PowerModeChangedEventHandler function)
    {
        Microsoft.Win32.SystemEvents.PowerModeChanged += function;
    }

    public static void WatchArrivals(out object watcher, System.Management.EventArrivedEventHandler function)
    {
        // WITHIN 1 has WMI poll for new instances every second. If Start throws, the error is
        // ignored and the watcher is still returned, but no events arrive.
        WqlEventQuery wql = new WqlEventQuery("SELECT * FROM __InstanceCreationEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_PnPEntity'");
        ManagementEventWatcher w = new ManagementEventWatcher(wql);
        w.EventArrived += function;
        try
        {
            w.Start();
        }
        catch
        {
        }

        watcher = w;
    }

    public static void WatchRemovals(out object watcher, System.Management.EventArrivedEventHandler function)
    {
        WqlEventQuery wql = new WqlEventQuery("SELECT * FROM __InstanceDeletionEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_PnPEntity'");
        ManagementEventWatcher w = new ManagementEventWatcher(wql);
        w.EventArrived += function;
        try
        {
            w.Start();
        }
        catch
        {
        }

        watcher = w;
    }

    public static void WatchChanges(out object watcher, System.Management.EventArrivedEventHandler function)
    {
        WqlEventQuery wql = new WqlEventQuery("SELECT * FROM __InstanceModificationEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_PnPEntity'");
        ManagementEventWatcher w = new ManagementEventWatcher(wql);
        w.EventArrived += function;
        try
        {
            w.Start();
        }
        catch
        {
        }

        watcher = w;
    }

    /// <summary>
    /// Anything that is not a watcher is ignored, as are errors from Stop. The caller's reference
    /// is always set to null, so a second call does nothing.
    /// </summary>
    public static void StopWatcher(ref object watcher)
    {
        ManagementEventWatcher w = watcher as ManagementEventWatcher;

        if (w != null)
        {
            try
            {
                w.Stop();
            }
            catch
            {
                
            }
            
        }

        watcher = null;
    }

}

public class DeviceInfo
{
    public string DeviceId { get; set; }
    public string PortName { get; set; }
    public string SecondaryId { get; set; }
    public string[] Aliases { get; set; }
    public string HardwareId { get; set; }
    public string ServiceName { get; set; }
    public string Caption { get; set; }
    public string Status { get; set; }

    public bool IsUsb { get; set; }
}
