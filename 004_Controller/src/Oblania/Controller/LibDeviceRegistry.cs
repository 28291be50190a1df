/*
 * Collects the devices that answer discovery or notification responses, keyed by their 64-bit
 * address converted from the EUI big-endian. Each HandleResponse overload routes through
 * AddDeviceViaEUI, which appends a device to Devices only when its address is new, logs it, raises
 * Success once the count reaches Capacity, and hands the device to an optional callback on a
 * worker task. The two device-response overloads also record the first response seen for that
 * device, with its family, in Entries. The stopwatch starts at construction, so logged times are
 * relative to the registry's creation.
 */
using System;
using System.Collections.Generic;
using Oblania.Generated;
using Oblania.Types;
using System.Threading.Tasks;
using System.Diagnostics;


namespace Oblania.Controller {
/// <summary>
/// Pairs a device response with its family; both are set only through the constructor.
/// </summary>
public class DeviceEntry2
{
    private DeviceResponse _shadeData;
    private ProtocolEnums.DeviceFamilyType _deviceType;
    public DeviceResponse Response
    {
        get
        {
            return _shadeData;
        }
        private set
        {
            _shadeData = value;
        }
    }
    public ProtocolEnums.DeviceFamilyType Family
    {
        get
        {
            return _deviceType;
        }
        private set
        {
            _deviceType = value;
        }
    }

    public DeviceEntry2(DeviceResponse shadeCDQA, ProtocolEnums.DeviceFamilyType deviceFamilyType)
    {
        Response = shadeCDQA;
        Family = deviceFamilyType;
    }
}
}

public class DeviceRegistry : ReadinessStatusHandler
{
    /// <summary>
    /// Used as Capacity by the parameterless constructor, which also leaves the callback unset.
    /// </summary>
    private const int DEFAULT_BROADCAST_RESPONSE_COUNT = 200; // Max number of broadcast responses to wait for
    private List<DeviceAddress2> _devices;
    private System.Diagnostics.Stopwatch _timer;
    private Action<DeviceAddress2> _broadcastCallback;
    /// <summary>
    /// Target number of distinct devices; reaching it is what reports Success.
    /// </summary>
    private int _broadcastDesiredResponseCount;
    public List<DeviceAddress2> Devices
    {
        get
        {
            return _devices;
        }
        set
        {
            _devices = value;
        }
    }
    public int Capacity
    {
        get
        {
            return _broadcastDesiredResponseCount;
        }
        private set
        {
            _broadcastDesiredResponseCount = value;
        }
    }
    /// <summary>
    /// Only the first response stored for a key is kept; later ones for the same key are ignored.
    /// </summary>
    public  Dictionary<DeviceAddress2, Oblania.Controller.DeviceEntry2> Entries = new Dictionary<DeviceAddress2, Oblania.Controller.DeviceEntry2>();

    public DeviceRegistry(int maxBroadcastResponseCount, Action<DeviceAddress2> broadcastCallback = null)
    {
        Devices = new List<DeviceAddress2>();
        _timer = new Stopwatch();
        _timer.Reset();
        _timer.Start();
        Capacity = maxBroadcastResponseCount;
        _broadcastCallback = broadcastCallback;
    }

    public DeviceRegistry()
    {
        Devices = new List<DeviceAddress2>();
        _timer = new Stopwatch();
        _timer.Reset();
        _timer.Start();
        Capacity = DEFAULT_BROADCAST_RESPONSE_COUNT;
    }
    
    internal override void HandleResponse(ResponseHeader header, DeviceResponse response)
    {
        DeviceAddress2 newDevice = AddDeviceViaEUI(response.deviceEUI, response.deviceType);

        if (!Entries.ContainsKey(newDevice))
        {
            // A plain response carries no family, so the zero value of DeviceFamilyType is stored.
            Entries.Add(newDevice, new Oblania.Controller.DeviceEntry2(response, (ProtocolEnums.DeviceFamilyType)(0)));
        }
    }

    internal override void HandleResponse(ResponseHeader header, WrappedDeviceResponse response)
    {
        DeviceAddress2 newDevice = AddDeviceViaEUI(response.deviceResponse.deviceEUI, response.deviceResponse.deviceType);

        if (!Entries.ContainsKey(newDevice))
        {
            Entries.Add(newDevice, new Oblania.Controller.DeviceEntry2(response.deviceResponse, response.deviceTypeMasked));
        }
    }
    
    internal override void HandleResponse(ResponseHeader header, NotifyResponse response)
    {
        // Notifications add the device to the list but create no Entries record.
        AddDeviceViaEUI(response.deviceEUI, response.deviceType);
    }
    
    private DeviceAddress2 AddDeviceViaEUI(OblaniaEUI64 euiObj, ProtocolEnums.DeviceType type)
    {
       DeviceAddress2 newDevice = new DeviceAddress2();
       newDevice.Address = ByteCodec.EuiToUInt64(euiObj, false);
       newDevice.SetDeviceType(type);
       
       bool found = false;
       // A linear scan by numeric address, so each new response costs time proportional to the
       // number of known devices.
       foreach (var device in _devices)
       {
            if (device.Address == newDevice.Address)
            {
                found = true;
                break;
            }
       }

       // When the address is already listed, the freshly built object is still returned but is not
       // added, logged or passed to the callback.
       if (!found)
       {
            _devices.Add(newDevice);

            Logger.Instance.LogMessage(StringTable.Resolve(356) + _devices.Count + StringTable.Resolve(333) + _timer.ElapsedMilliseconds + StringTable.Resolve(346) + String.Format(StringTable.Resolve(341), newDevice.Address), new object[0]);
            

            // An equality test, so Success is reported once, when the count first reaches
            // Capacity; a Capacity of zero or less is never reached because the count is at least
            // one here.
            if (_devices.Count == Capacity)
            {
                UpdateStatus(OblaniaStatus.Success);
            }

            if (_broadcastCallback != null)
            {
                // Task.Run puts the callback on the thread pool so response handling does not wait
                // for it.
                Task.Run(() => _broadcastCallback(newDevice));
            }
       }
       return newDevice;
    }
}
