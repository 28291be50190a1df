/*
 * DeviceDiscovery2 collects the devices that answer a discovery request. Each HandleResponse
 * overload turns a reply into a DeviceAddress keyed by its EUI-64, read big-endian into an
 * integer, and StoreDeviceFromResponse keeps the first device seen per MAC. When the number of
 * distinct devices reaches the expected count, the handler marks itself successful. An optional
 * callback runs on a thread-pool task for each new device. Replies that carry a full record are
 * also kept in Entries as DeviceEntry3 pairs of record and family type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Oblania.Generated;
using Oblania.Controller.Response;

/// <summary>
/// Pairs a report with its family type; both setters are private and are only called by the
/// constructor, so the values stay as constructed.
/// </summary>
public class DeviceEntry3
{
    private DeviceReport _Response;
    private ProtocolEnums.DeviceFamilyType _Family;
    public DeviceReport Response
    {
        get {return _Response;} 
        private set {_Response = value;}
    }
    public ProtocolEnums.DeviceFamilyType Family
    {
        get {return _Family;}
        private set {_Family = value;}
    }
    public DeviceEntry3(DeviceReport record, ProtocolEnums.DeviceFamilyType dtype)
    {
        Response = record;
        Family = dtype;
    }
}
public class DeviceDiscovery2: GenericHandlerWithMultipleResponses
{
    private const int DEFAULT_NUM_SATELLITE_TO_DISCOVER = 200;
    private List<DeviceAddress> _FoundDevices;
    private Stopwatch _Timer;
    private Action<DeviceAddress> _DeviceFoundCallback;
    /// <summary>
    /// Discovery succeeds when the number of found devices equals this value; the parameterless
    /// constructor uses 200.
    /// </summary>
    private int _NumExpectedSatellites;
    public List<DeviceAddress> Devices
    {
        get {return _FoundDevices;} 
        set {_FoundDevices = value;}
    }
    public int ExpectedCount
    {
        get {return _NumExpectedSatellites;}
        private set {_NumExpectedSatellites = value;}
    }
    public Dictionary<DeviceAddress, DeviceEntry3> Entries = new Dictionary<DeviceAddress, DeviceEntry3>();
    public DeviceDiscovery2(int numSatellites, Action<DeviceAddress> deviceFoundCallback = null)
    {
        Devices = new List<DeviceAddress>();
        _Timer = new Stopwatch();
        _Timer.Reset();
        _Timer.Start();
        ExpectedCount = numSatellites;
        _DeviceFoundCallback = deviceFoundCallback;
    }
    /// <summary>
    /// This constructor leaves the found-device callback null, so no per-device notification is
    /// made.
    /// </summary>
    public DeviceDiscovery2()
    {
        Devices = new List<DeviceAddress>();
        _Timer = new Stopwatch();
        _Timer.Reset();
        _Timer.Start();
        ExpectedCount = DEFAULT_NUM_SATELLITE_TO_DISCOVER;
    }
    /// <summary>
    /// Only the first entry per key is kept; a later report for an existing key does not replace
    /// it. Plain reports carry no family information, so they are stored as Unknown.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, DeviceReport response)
    {
        DeviceAddress foundDevice = StoreDeviceFromResponse(response.MacAddress, response.ModelNumberAsDeviceType);
        if (!Entries.ContainsKey(foundDevice))
        {
            Entries.Add(foundDevice, new DeviceEntry3(response, ProtocolEnums.DeviceFamilyType.Unknown));
        }
    }
    internal override void HandleResponse(MessageHeader header, FamilyDeviceReport response)
    {
        DeviceAddress foundDevice = StoreDeviceFromResponse(response.Record.MacAddress, response.Record.ModelNumberAsDeviceType);
        if (!Entries.ContainsKey(foundDevice))
        {
            Entries.Add(foundDevice, new DeviceEntry3(response.Record, response.DeviceTypeByte));
        }
    }
    /// <summary>
    /// Status replies only add to the device list; they create no Entries.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, DeviceStatus2 response)
    {
        StoreDeviceFromResponse(response.GlobalAddress48, response.DeviceType);
    }
    /// <summary>
    /// The search for the MAC is a linear scan. For a repeated MAC, the method returns the newly
    /// built DeviceAddress, not the one already stored in the list.
    /// </summary>
    private DeviceAddress StoreDeviceFromResponse(OblaniaEUI64 macAddress, ProtocolEnums.DeviceType deviceType)
    {
        var discoveredDevice = new DeviceAddress();
        discoveredDevice.MacAddress = DeviceConverter.Eui64ToUInt64(macAddress, false);
        discoveredDevice.SetControllerType(deviceType);
        bool found = false;
        foreach (var d in _FoundDevices)
        {
            // We will assume that the MAC address is unique for all devices here
            if (d.MacAddress == discoveredDevice.MacAddress)
            {
                found = true;
                break;
            }
        }
        if (!found)
        {
            _FoundDevices.Add(discoveredDevice);

            // The stopwatch starts in either constructor, so the logged time is milliseconds since
            // this handler was created.
            string logMsg = "Found a new device (# " + _FoundDevices.Count.ToString() + ") at time " + _Timer.ElapsedMilliseconds.ToString() + " ms! MAC == " + string.Format("0x{0:X}", discoveredDevice.MacAddress);
            Diagnostics2.Logger.DebugFormat(logMsg);

            // Equality rather than >= means success is signalled once, when the Nth distinct
            // device arrives; with an expected count of zero or less it never fires here.
            if (_FoundDevices.Count == _NumExpectedSatellites)
            {
                MarkResponseReceived(SuccessStatus);
            }

            // Task.Run keeps the callback off the response-handling path, so callbacks may run
            // concurrently with later replies and with each other, in any order.
            if (_DeviceFoundCallback != null)
                Task.Run(() => _DeviceFoundCallback(discoveredDevice)); // Asynchronous callback
        }
        return discoveredDevice;
    }
}
