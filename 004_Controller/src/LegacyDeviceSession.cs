/*
 * Implements IDeviceController by answering requests in-process from generated in-memory data
 * instead of driving real devices. The constructor builds a random network address and a default
 * PAN, then fills that PAN with generated lamps and controllers; discovery methods return the
 * device list of _currentPAN, which Query and SearchLegacy switch. Many command methods build a
 * response handler, mark it complete with a success status and return it at once. Others go
 * through crandomizeResponse or randomizeStatus, which report NoResponse at the rate set by
 * failPercent. Configure must be called before SourceEndpoint, SourceDevice, GetInfo or
 * GetSettings, which throw until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Oblania.Generated;
using Response = Oblania.Controller.Response;

public class LegacyDeviceSession : IDeviceController, IDisposable
{
    /// <summary>
    /// Passed as the first constructor argument of each DeviceDiscovery built with arguments here,
    /// and also written into byte 1 of the payload that Bind builds.
    /// </summary>
    private const int seqNumMod = 50;

    /// <summary>
    /// Both source fields are assigned together, and only by the Configure overloads, so they are
    /// null until one of them has run.
    /// </summary>
    private DeviceEndpoint _sourceDevice;
    private DeviceAddress _source;

    /// <summary>
    /// The probability that a request will fail, between 0 and 100. Used for testing.
    /// </summary>
    private int _failPercent;

    /// <summary>
    /// The default network is created in the constructor and holds all generated devices;
    /// SearchLegacy always switches back to it.
    /// </summary>
    private readonly NetworkParameters _defaultPAN;
    /// <summary>
    /// Discovery methods return the device list stored under this key in _panMap; it starts as the
    /// default PAN and Query can move it to another network.
    /// </summary>
    private NetworkParameters _currentPAN;
    /// <summary>
    /// This generator produces the random MAC and the random bytes in GetNetworkLegacy; the failure
    /// draw in activateConditionManually uses its own Random instead.
    /// </summary>
    private readonly Random _rnd;
    /// <summary>
    /// Eight random bytes drawn once per instance and returned as networkAddress by every
    /// GetNetworkLegacy call, so it stays constant for the session.
    /// </summary>
    private readonly OblaniaEUI64 _globalMac;
    /// <summary>
    /// Backing store for Timeout; the getter is the only reader shown.
    /// </summary>
    private int _timeout;

    /// <summary>
    /// Decides whether a simulated call fails. rnd.Next(99) yields 0 to 98, so a ranges over 1 to
    /// 99. With failPercent 0 no call fails. With 10, draws 1 to 10 fail, which is 10 of 99 values.
    /// Any value of 99 or more makes every call fail. A new Random is created on each call.
    /// </summary>
    private bool activateConditionManually()
    {
        Random rnd = new Random();
        int a = rnd.Next(99) + 1;
        return a <= _failPercent;
    }

    /// <summary>
    /// Always returns an empty name.
    /// </summary>
    public string Name
    {
        get
        {
            return "";
        }
    }

    /// <summary>
    /// Throws until Configure has set the source endpoint.
    /// </summary>
    public DeviceEndpoint SourceEndpoint
    {
        get
        {
            if (_sourceDevice == null)
            {
                throw new Exception("Source device is not set in OblaniaController - use SetSourceFromDevice()");
            }

            return _sourceDevice;
        }
    }

    /// <summary>
    /// The null check is on _sourceDevice while _source is returned; Configure sets both together,
    /// so they are either both set or both null.
    /// </summary>
    public DeviceAddress SourceDevice
    {
        get
        {
            if (_sourceDevice == null)
            {
                throw new Exception("Source device is not set in OblaniaController - use SetSourceFromDevice()");
            }

            return _source;
        }
    }

    /// <summary>
    /// No controller status object is kept, so this always returns null.
    /// </summary>
    public ControllerBase Status
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Nothing is buffered, so Flush does nothing and FlushAsync returns an already completed task.
    /// </summary>
    public void Flush()
    {
    }

    public Task FlushAsync()
    {
        return Task.FromResult(0);
    }

    /// <summary>
    /// The session holds no resources that need releasing, so Dispose is empty.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Sets the source communications interface
    /// </summary>
    /// <param name="source"></param>
    public void Configure(DeviceAddress source, ushort panId, ProtocolEnums.InterfaceType iface)
    {
        // Only the address and interface type come from the arguments; the endpoint's other
        // numeric fields are zero.
        _sourceDevice = new DeviceEndpoint(0, source.Address, iface, 0, 0);
        _source = source;
    }

    public void Configure(DeviceAddress source)
    {
        // Same as the other overload, except that the interface type is the enum's default value.
        _sourceDevice = new DeviceEndpoint(0, source.Address, default(ProtocolEnums.InterfaceType), 0, 0);
        _source = source;
    }

    /// <summary>
    /// Delegates to SourceDevice, so it throws the same exception before Configure.
    /// </summary>
    public DeviceAddress GetInfo()
    {
        return SourceDevice;
    }

    /// <summary>
    /// Delegates to SourceEndpoint, so it throws before Configure.
    /// </summary>
    public DeviceEndpoint GetSettings()
    {
        return SourceEndpoint;
    }

    /// <summary>
    /// The family type is not stored; the handler is marked as having received a success response
    /// at once.
    /// </summary>
    public DeviceFamilyHandler SetDeviceFamily(DeviceRoute route, ProtocolEnums.DeviceFamilyType familyType)
    {
        var noCMD = new DeviceFamilyHandler();
        noCMD.MarkResponseReceived(Response.GenericHandler.SuccessStatus);
        return noCMD;
    }

    /// <summary>
    /// Reports online whatever state the session is in.
    /// </summary>
    public bool IsOnline
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Reads always give 0 and writes are discarded.
    /// </summary>
    public ulong Serial
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }

    public int Timeout
    {
        get
        {
            return _timeout;
        }
        set
        {
            _timeout = value;
        }
    }

    /// <summary>
    /// Writes each byte as two lowercase hex digits. For example { 0xAB, 0x01 } becomes "ab01". The
    /// builder is sized to two characters per byte.
    /// </summary>
    private static string ByteArrayToString(byte[] ba)
    {
        StringBuilder hex = new StringBuilder(ba.Length * 2);
        foreach (byte b in ba)
            hex.AppendFormat("{0:x2}", b);
        return hex.ToString();
    }

    /// <summary>
    /// Reads the string two characters at a time as base-16 bytes; "0A1F" gives { 0x0A, 0x1F }. An
    /// odd length throws ArgumentOutOfRangeException at the last Substring, and non-hex characters
    /// make Convert.ToByte throw FormatException.
    /// </summary>
    private static byte[] StringToByteArray(string hex)
    {
        int length = hex.Length;
        byte[] bytes = new byte[length / 2];
        for (int i = 0; i < length; i += 2)
            bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
        return bytes;
    }

    public event EventHandler<ConnectionEventArgs> StateChanged;

    public event EventHandler<ConnectionEventArgs> ValueChanged;

    public event EventHandler<ConnectionEventArgs> ErrorOccurred;

    public event EventHandler<EventArgs> Disconnected;

    /// <summary>
    /// Maps each controller made by createControllerWithLamps to its own lamp list. These child
    /// lamps are not added to _panMap, so discovery does not return them; GetInterfaces reads them
    /// from here.
    /// </summary>
    private Dictionary<DeviceAddress, List<DeviceAddress>> _controllers = new Dictionary<DeviceAddress, List<DeviceAddress>>();
    private Dictionary<ushort, List<ushort>> _startAddressOfConnectedBulbs = new Dictionary<ushort, List<ushort>>();

    /// <summary>
    /// Device lists keyed by network parameters. The default PAN is added in the constructor, and
    /// Query adds new networks with empty lists.
    /// </summary>
    private readonly Dictionary<NetworkParameters, List<DeviceAddress>> _panMap = new Dictionary<NetworkParameters, List<DeviceAddress>>();

    /// <summary>
    /// Serial-number counter used by newId. Each generated device takes the next value, so serials
    /// are unique within one session instance.
    /// </summary>
    private ulong _uniqId = 1749000000000;

    /// <summary>
    /// The order matters: the default PAN must be registered in _panMap before randomizeNetwork
    /// runs, because randomizeNetwork indexes _panMap[_defaultPAN] and would throw
    /// KeyNotFoundException otherwise.
    /// </summary>
    public LegacyDeviceSession(int failPercent = 0)
    {
        _failPercent = failPercent;
        _rnd = new Random();
        byte[] macBytes = new byte[8];
        _rnd.NextBytes(macBytes);
        _globalMac = new OblaniaEUI64(macBytes);

        // The fixed hex strings decode to 8 bytes for the extended PAN ID and network address and
        // 16 bytes for the master key, through StringToByteArray.
        _defaultPAN = new NetworkParameters
        {
            securityLevel = 0x0F,
            extendedPANID = new DeviceAddress2(StringToByteArray("ABABABABABABABAB")),
            masterNetworkKey = new AddressBuilder(StringToByteArray("ABABABABABABABABABABABABABABABAB")),
            panID = 0xABAB,
            networkAddress = new OblaniaEUI64(StringToByteArray("ABABABABABABABAB")), // same as xpan id
        };

        _panMap.Add(_defaultPAN, new List<DeviceAddress>());
        _currentPAN = _defaultPAN;
        randomizeNetwork(200);
    }

    /// <summary>
    /// Always reports ready; no initialization needs to finish first.
    /// </summary>
    public bool IsReady
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// expectedResponseCount is ignored. The handler is called synchronously once for each device
    /// in the current PAN's list, in list order, before SignalComplete. On the default PAN built by
    /// the constructor that is 200 calls.
    /// </summary>
    public DeviceDiscovery GetDevices(int expectedResponseCount, Action<DeviceAddress> responsehandler = null)
    {
        var generatedResponse = new DeviceDiscovery(seqNumMod, null)
        {
            Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success },
            Devices = _panMap[_currentPAN]
        };

        if (responsehandler != null)
        {
            foreach (var controller in generatedResponse.Devices)
            {
                responsehandler(controller);
            }
        }

        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Channel, PAN and the other options are ignored; the result is the current PAN's device list
    /// from GetDevices.
    /// </summary>
    public DeviceDiscovery Discover(byte channel, ushort pan, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMs = 50, Action<DeviceAddress> responsehandler = null, int expectedResponseCount = 0)
    {
        return GetDevices(0, responsehandler);
    }

    /// <summary>
    /// Behaves exactly like Discover: it returns the current PAN's devices and runs the callback
    /// for each of them.
    /// </summary>
    public DeviceDiscovery Scan(byte channel, ushort pan, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMs = 50, Action<DeviceAddress> callbackHandler = null, int expectedResponseCount = 0)
    {
        return GetDevices(0, callbackHandler);
    }

    /// <summary>
    /// The work runs synchronously, so every callback has already run by the time the completed
    /// task is returned.
    /// </summary>
    public Task<DeviceDiscovery> ScanAndWaitAsync(byte channel, ushort pan, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMs = 50, Action<DeviceAddress> callbackHandler = null, int expectedResponseCount = 0)
    {
        return Task.FromResult(GetDevices(0, callbackHandler));
    }

    /// <summary>
    /// Always succeeds; unlike crandomizeResponse, it takes no failure draw.
    /// </summary>
    public Response.GenericHandler Ping(DeviceAddress device, ushort addr, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null)
    {
        var generatedResponse = new Response.GenericHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    public Response.GenericHandler Identify(DeviceAddress device)
    {
        var generatedResponse = new Response.GenericHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    public Response.GenericHandler SetLevel(DeviceAddress device, byte level)
    {
        var generatedResponse = new Response.GenericHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// The returned byte value is a fixed 15, whatever the device.
    /// </summary>
    public ByteValueHandler GetStatus(DeviceAddress device)
    {
        var generatedResponse = new ByteValueHandler
        {
            Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success },
            ByteValue = 15
        };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Each call draws new random values and does not touch _panMap or _currentPAN. securityLevel
    /// carries the index argument, and the 16-byte key is random.
    /// </summary>
    public ConfigurationHandler GetNetworkLegacy(byte index)
    {
        byte[] ebuffer = new byte[8];
        _rnd.NextBytes(ebuffer);
        // The PAN ID is read from bytes 6 and 7 of the same random buffer used as the extended PAN
        // ID, so the two agree; BitConverter reads them in the machine's byte order.
        ushort address = BitConverter.ToUInt16(ebuffer, 6);

        byte[] buffer = new byte[16];
        _rnd.NextBytes(buffer);
        var generatedResponse = new ConfigurationHandler
        {
            Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success },
            Configuration = new NetworkParameters
            {
                securityLevel = index,
                panID = address,
                extendedPANID = new DeviceAddress2(ebuffer),
                masterNetworkKey = new AddressBuilder(buffer),
                networkAddress = _globalMac
            }
        };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Delegates with a fixed index of 26, so securityLevel in the result is 26.
    /// </summary>
    public ConfigurationHandler GetNetwork()
    {
        return GetNetworkLegacy(26);
    }

    /// <summary>
    /// Subject to the failure draw; the device and group ID are not used.
    /// </summary>
    public Response.GenericHandler SetGroup(DeviceAddress device, ushort groupId)
    {
        return crandomizeResponse();
    }

    /// <summary>
    /// Always succeeds without a failure draw; none of the arguments are read.
    /// </summary>
    public StatusPassthroughHandler Subscribe(DeviceAddress device, NetworkParameters network, ushort propertyId, ushort txnId = 0, ushort index = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, bool factoryReset = false, bool publish = true)
    {
        var generatedResponse = new StatusPassthroughHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Networks are matched by panID only. If a registered network has the same panID, it becomes
    /// current and the passed object is not stored. Otherwise the passed network is added with an
    /// empty list and made current. The response returns the current PAN's device list.
    /// </summary>
    public DeviceDiscovery Query(NetworkParameters network, byte timeout = 12, ushort delay = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int resendCount = 50)
    {
        var added = _panMap.Keys.FirstOrDefault(x => x.panID == network.panID);
        if (added == null)
        {
            _panMap.Add(network, new List<DeviceAddress>());
            _currentPAN = network;
        }
        else
        {
            _currentPAN = added;
        }

        // The response is built after _currentPAN is updated, so it reflects the network just
        // selected.
        var generatedResponse = new DeviceDiscovery(seqNumMod, null)
        {
            Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success },
            Devices = _panMap[_currentPAN]
        };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Completes with success, but no Status object is assigned to this handler.
    /// </summary>
    public StatusPassthroughHandler SetEnabled(DeviceAddress device, bool enabled, ushort delayMs = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, bool publish = true)
    {
        var generatedResponse = new StatusPassthroughHandler();
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Resets _currentPAN to the default PAN as a side effect, so later GetDevices, Scan and
    /// ScanWithCallback calls return the generated devices again. The timing and scene parameters
    /// are ignored.
    /// </summary>
    public Task<DeviceDiscovery> SearchLegacy(byte timeout = 12, ushort delay = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int resendCount = 50, Action<DeviceAddress> responsehandler = null, int expectedResponseCount = 0, bool testMultipleSceneResponse = false)
    {
        _currentPAN = _defaultPAN;
        var generatedResponse = new DeviceDiscovery(seqNumMod, null)
        {
            Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success },
            Devices = _panMap[_defaultPAN]
        };

        // The callbacks run synchronously, in list order, before the response is marked complete.
        if (responsehandler != null)
        {
            foreach (var controller in generatedResponse.Devices)
            {
                responsehandler(controller);
            }
        }

        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return Task.FromResult(generatedResponse);
    }

    /// <summary>
    /// Returns a zeroed channel, PAN ID and node address for any device.
    /// </summary>
    public AddressInfoResponseHandler GetProfile(DeviceAddress device)
    {
        var generatedResponse = new AddressInfoResponseHandler
        {
            Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success },
            Channel = 0,
            PanId = 0,
            NodeAddress = new DeviceAddress2()
        };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Reports the current network: Channel is filled from securityLevel, PanId from panID and
    /// NodeAddress from extendedPANID. On the default PAN that gives Channel 0x0F and PanId 0xABAB;
    /// after Query it reflects the selected network.
    /// </summary>
    public AddressInfoResponseHandler GetProfiles()
    {
        if (_currentPAN == null)
        {
            return new AddressInfoResponseHandler
            {
                Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.NotConfigured }
            };
        }

        var generatedResponse = new AddressInfoResponseHandler
        {
            Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success },
            Channel = _currentPAN.securityLevel,
            PanId = _currentPAN.panID,
            NodeAddress = _currentPAN.extendedPANID
        };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Deserializes NetworkParameters from an XML file. The StreamReader is opened outside the try
    /// block, so a missing file or a bad path throws to the caller. Errors while reading or
    /// deserializing are logged and give null.
    /// </summary>
    public NetworkParameters ParseAddress(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(NetworkParameters));
        using (StreamReader reader = new StreamReader(path))
        {
            try
            {
                // DtdProcessing.Prohibit makes a document with a DOCTYPE throw an XmlException,
                // which the catch turns into a logged null. The null XmlResolver means no external
                // resources are fetched.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                {
                    return (NetworkParameters)serializer.Deserialize(xmlReader);
                }
            }
            catch (Exception ex)
            {
                Diagnostics2.Logger.Error("Failed to load ZigbeeNetworkParameters: " + ex.Message);
                return null;
            }
        }
    }

    /// <summary>
    /// Always succeeds; the address and options are ignored.
    /// </summary>
    public Response.GenericHandler Broadcast(ushort addr, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null)
    {
        var generatedResponse = new Response.GenericHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Success result used by crandomizeResponse when the failure draw does not fire.
    /// </summary>
    private Response.GenericHandler randomizeNoFail()
    {
        var generatedResponse = new Response.GenericHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Failure result: the status field says NoResponse and the completion is signalled with
    /// ErrorStatus, so callers checking either one see a failure.
    /// </summary>
    private Response.GenericHandler randomizeFail()
    {
        var generatedResponse = new Response.GenericHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.NoResponse } };
        generatedResponse.SignalComplete(Response.GenericHandler.ErrorStatus);
        return generatedResponse;
    }

    /// <summary>
    /// The StatusHandler3 results carry their status through the constructor; unlike the
    /// GenericHandler pair, SignalComplete is not called on them.
    /// </summary>
    private StatusHandler3 randomizeStatusNoFail()
    {
        return new StatusHandler3(new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success });
    }

    private StatusHandler3 randomizeStatusFail()
    {
        return new StatusHandler3(new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.NoResponse });
    }

    /// <summary>
    /// Always succeeds. It is used by the content and output methods, which take no failure draw.
    /// </summary>
    private StatusResultHandler createStatusResult()
    {
        var generatedResponse = new StatusResultHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Blocks the calling thread for 200 ms before completing with success; the route and state are
    /// ignored.
    /// </summary>
    public AckHandler2 GetLampState(DeviceRoute route, ConfigValue2 state)
    {
        var generatedResponse = new AckHandler2 { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        Thread.Sleep(200);
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Blocks for 200 ms, then returns a configuration built from default-constructed parts.
    /// </summary>
    public ConfigResponseHandler2 GetPublished(DeviceRoute route)
    {
        var generatedResponse = new ConfigResponseHandler2 { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        Thread.Sleep(200);
        generatedResponse.Config = new ConfigValue2(new ChannelLimits(), new InfoData2(), new RuleAction(), new RouteOptions());
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Delegates to GetPublished, so it also blocks for 200 ms.
    /// </summary>
    public ConfigResponseHandler2 GetPublishedState(DeviceRoute route)
    {
        return GetPublished(route);
    }

    /// <summary>
    /// The three selection methods return an empty default discovery, already completed with
    /// success.
    /// </summary>
    public DeviceDiscovery SelectDevices(DeviceSelection selection, int start, int count)
    {
        var generatedResponse = new DeviceDiscovery();
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    public DeviceDiscovery SelectAll(DeviceSelection selection)
    {
        var generatedResponse = new DeviceDiscovery();
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    public DeviceDiscovery SelectDevicesFrom(DeviceSelection selection, List<DeviceAddress> devices)
    {
        var generatedResponse = new DeviceDiscovery();
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// The handler is keyed by the device's serial number converted to EUI-64; the remaining
    /// arguments of the related signal methods are ignored.
    /// </summary>
    public SignalHandler GetSignal(DeviceAddress device)
    {
        var generatedResponse = new SignalHandler(DeviceConverter.UInt64ToEui64(device.SerialNumber));
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    public SignalHandler GetSignalAt(DeviceAddress device, byte index, ushort address)
    {
        var generatedResponse = new SignalHandler(DeviceConverter.UInt64ToEui64(device.SerialNumber));
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Subject to the failure draw.
    /// </summary>
    public Response.GenericHandler ClearLegacy()
    {
        return crandomizeResponse();
    }

    /// <summary>
    /// Subject to the failure draw; nothing is saved.
    /// </summary>
    public Response.GenericHandler Save()
    {
        return crandomizeResponse();
    }

    public SignalHandler GetSignalRange(DeviceAddress device, byte index, ushort address)
    {
        var generatedResponse = new SignalHandler(DeviceConverter.UInt64ToEui64(device.SerialNumber));
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Reports SUCCESS both through the completion signal and through Status7; the schedule values
    /// are ignored.
    /// </summary>
    public ZigbeeSendSetupHandler SetSchedule(DeviceAddress device, byte a, byte b, byte c, byte d, byte e, byte f, uint start, uint end, ushort interval)
    {
        var handler = new ZigbeeSendSetupHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        handler.Status7 = SetupStatusHandler.STATUS_CODE.SUCCESS;
        return handler;
    }

    public SetupStatusHandler GetSchedule(DeviceAddress device, byte a, byte b, ushort address, byte length)
    {
        var handler = new SetupStatusHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        handler.Status7 = SetupStatusHandler.STATUS_CODE.SUCCESS;
        return handler;
    }

    /// <summary>
    /// The data block and CRC are not checked; the handler completes with success.
    /// </summary>
    public Response.GenericHandler WriteBlock(DeviceAddress device, byte a, byte b, ushort address, byte length, uint offset, ushort size, ushort crc, byte[] data)
    {
        var handler = new Response.GenericHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// This is an iterator, so nothing runs until the result is enumerated. It yields one completed
    /// handler per record, so an empty array yields none, and a null array throws on the first
    /// MoveNext rather than at the call.
    /// </summary>
    public IEnumerable<Response.GenericHandler> WriteRecords(DeviceAddress device, byte a, byte b, DataRecord[] records)
    {
        for (int i = 0; i < records.Length; i++)
        {
            var handler = new Response.GenericHandler();
            handler.SignalComplete(Response.GenericHandler.SuccessStatus);
            yield return handler;
        }
    }

    /// <summary>
    /// Reports SUCCESS with a fixed checksum of 255 for any address.
    /// </summary>
    public ChecksumSetupHandler ReadBlock(DeviceAddress device, byte a, byte b, ushort address)
    {
        var handler = new ChecksumSetupHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        handler.Status7 = SetupStatusHandler.STATUS_CODE.SUCCESS;
        handler.Checksum2 = 255;
        return handler;
    }

    public SetupStatusHandler ReadRegister(DeviceAddress device, byte a, byte b)
    {
        var handler = new SetupStatusHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        handler.Status7 = SetupStatusHandler.STATUS_CODE.SUCCESS;
        return handler;
    }

    public Response.GenericHandler SetFlag(DeviceAddress device, byte index, bool value)
    {
        var handler = new Response.GenericHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Each of the subscription lookups returns a handler constructed with true and completed with
    /// success; the index or type is ignored.
    /// </summary>
    public SubscriptionResponseHandler GetAt(DeviceAddress device, uint index)
    {
        var handler = new SubscriptionResponseHandler(true);
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public SubscriptionResponseHandler GetByIndex(ClientDeviceWrapper device, int index)
    {
        var handler = new SubscriptionResponseHandler(true);
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public SubscriptionResponseHandler GetFirst(DeviceRoute route)
    {
        var handler = new SubscriptionResponseHandler(true);
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Additionally marks the propagator status Complete after signalling completion.
    /// </summary>
    public SubscriptionResponseHandler GetCount(ClientDeviceWrapper device)
    {
        var handler = new SubscriptionResponseHandler(true);
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        handler.Status5.PropagatorStatus = ProtocolEnums.PublishingPropagatorStatus.Complete;
        return handler;
    }

    public SubscriptionResponseHandler GetByType(ClientDeviceWrapper device, byte type)
    {
        var handler = new SubscriptionResponseHandler(true);
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Returns a fixed descriptor built from the shown numbers and the ASCII bytes of the literal;
    /// GetSensor differs only in the literal.
    /// </summary>
    public VersionInfoHandler GetSensorByPath(DeviceRoute route)
    {
        var handler = new VersionInfoHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        handler.VersionInfo.Descriptor = new ConfigData2(1, 4, 0, Encoding.ASCII.GetBytes("rc1-bb"));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public VersionInfoHandler GetSensor(DeviceAddress device)
    {
        var handler = new VersionInfoHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        handler.VersionInfo.Descriptor = new ConfigData2(1, 4, 0, Encoding.ASCII.GetBytes("rc1-dd"));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public VersionInfoHandler GetSensors()
    {
        var handler = new VersionInfoHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        // The whole-system variant uses its own version numbers and literal; no device is read.
        handler.VersionInfo.Descriptor = new ConfigData2(1, 1, 33, Encoding.ASCII.GetBytes("rc1-0d0b1a"));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Reports an update in progress for any route.
    /// </summary>
    public ReadinessResponseHandler GetZone(DeviceRoute route)
    {
        var handler = new ReadinessResponseHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        handler.ReadinessPayload.UpdateStatus = ProtocolEnums.TAuxBoardFWUpdateStatus.UPDATE_IN_PROGRESS;
        return handler;
    }

    /// <summary>
    /// Builds a reply to the REBOOT_INTO_BOOTLOADER command whatever the route and mode. The 3-byte
    /// data is zero except byte 1, which holds seqNumMod. SetResponse runs before SignalComplete,
    /// and ResponseReceived is then set explicitly.
    /// </summary>
    public OpcodeResponseHandler Bind(DeviceRoute route, LampMode mode)
    {
        var command = ProtocolEnums.TPCALCommand.REBOOT_INTO_BOOTLOADER;
        byte[] data = new byte[3];
        data[1] = seqNumMod;
        var payload = new PeripheralCommand((byte)command, data);
        var responsePayload = new PeripheralCommandPayload(command, payload);

        var response = new OpcodeResponseHandler(command);
        response.SetResponse(responsePayload);
        response.SignalComplete(Response.GenericHandler.SuccessStatus);
        response.ResponseReceived = true;
        return response;
    }

    public ValueResponseHandler3 GetPreset(DeviceAddress device)
    {
        return new ValueResponseHandler3();
    }

    /// <summary>
    /// Subject to the failure draw; the name is not stored.
    /// </summary>
    public Response.GenericHandler SetNameByPath(DeviceRoute route, string name)
    {
        return crandomizeResponse();
    }

    public AsciiTextResponseHandler GetOptionsByPath(DeviceRoute route)
    {
        var handler = new AsciiTextResponseHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Every argument is ignored; the outcome depends only on the failure draw.
    /// </summary>
    public Response.GenericHandler SetLampState(DeviceRoute route, DeviceEndpoint2 state, CommandPayload payload = null,
        ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.UseButtons | ProtocolEnums.SetLampStateOptions.UseIfttt | ProtocolEnums.SetLampStateOptions.AllowBleToOv | ProtocolEnums.SetLampStateOptions.AllowEchoActionResponse,
        uint fadeMs = 0, uint delayTimeMs = 0, ushort True_Power = 65535, DeviceEndpoint2 AltState = null, bool publish = false, ushort xyzTransitionMs = 0)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampFilter(DeviceRoute route, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampLevel(DeviceRoute route, RouteOptions routeOptions, uint fadeTime)
    {
        return crandomizeResponse();
    }

    /// <summary>
    /// One failure draw covers the whole batch, so the batch succeeds or fails as a single unit,
    /// whatever its length.
    /// </summary>
    public Response.GenericHandler SendBatch(List<LampCommandBatch.Item> cmds, int timeoutInMs)
    {
        return crandomizeResponse();
    }

    /// <summary>
    /// The lamp methods from here to GetChannelStatus share the same behaviour: their arguments are
    /// ignored and each call takes a single failure draw.
    /// </summary>
    public Response.GenericHandler ResetLamp(DeviceRoute route)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler ToggleLamp(DeviceRoute route)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampColor(DeviceRoute route, CacheType cache)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampSpeed(DeviceRoute route, RouteOptions routeOptions)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampFade(DeviceRoute route, RuleAction action)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampAll(DeviceRoute route, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null, uint fadeTime = 0u)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampDelay(DeviceRoute route, uint delayMs = 0u)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampHold(DeviceRoute route, uint holdMs = 0u)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampColorTimed(DeviceRoute route, CacheType cache, uint fadeTime = 0u)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampFadeTimed(DeviceRoute route, RuleAction action, uint fadeTime = 0u)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampSpeedTimed(DeviceRoute route, RouteOptions routeOptions, uint fadeTime = 0u)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler ClearLampState(DeviceRoute route)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler RefreshLampState(DeviceRoute route)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampData(DeviceRoute route, byte[] data)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampTimestamp(DeviceRoute route, ushort index, ulong timestamp)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetLampGroup(DeviceRoute route, ushort groupId)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler ClearLampGroup(DeviceRoute route, ushort groupId)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler GetPublishStatus(DeviceRoute route, ushort index)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler GetSubscribeStatus(DeviceRoute route, ushort index)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler GetChannelStatus(DeviceRoute route, byte channel = 0)
    {
        return crandomizeResponse();
    }

    /// <summary>
    /// Unpublish, Subscribe2 and SetChannel return StatusHandler3 results that fail with NoResponse
    /// at the configured rate.
    /// </summary>
    public StatusHandler3 Unpublish(DeviceRoute route, ushort index)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Subscribe2(DeviceRoute route, ushort index)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetChannel(DeviceRoute route, byte channel)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// The typed register handlers differ only in the reply type they are created with; they carry
    /// no register data.
    /// </summary>
    public TypedResponseHandler GetPair(DeviceRoute route, byte bus, byte register)
    {
        var handler = new TypedResponseHandler(typeof(RegisterReadReply));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public TypedResponseHandler GetTriple(DeviceRoute route, byte bus, ushort register, byte length)
    {
        var handler = new TypedResponseHandler(typeof(RegisterWordReadReply));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public TypedResponseHandler WriteChannel(DeviceRoute route, byte bus, byte register, byte[] data)
    {
        var handler = new TypedResponseHandler(typeof(RegisterWriteReply));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public TypedResponseHandler WriteChannelWide(DeviceRoute route, byte bus, ushort register, byte[] data)
    {
        var handler = new TypedResponseHandler(typeof(RegisterWordWriteReply));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Returns at once, whatever timeoutMs is; the handler's opcode is taken from command.Command.
    /// </summary>
    public OpcodeResponseHandler WaitForEvent(DeviceRoute route, TransmitPowerCommand command, int timeoutMs = 0)
    {
        var handler = new OpcodeResponseHandler(command.Command);
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Always succeeds; the state is not recorded.
    /// </summary>
    public Response.GenericHandler SetPeripheralState(DeviceAddress device, ProtocolEnums.OblaniaPeripheralState state)
    {
        var handler = new Response.GenericHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public ModeStatusHandler GetChannels(DeviceAddress device)
    {
        var handler = new ModeStatusHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public Response.GenericHandler SetPeripheralMode(DeviceRoute route, byte mode)
    {
        return new DeviceDiscovery();
    }

    public Response.GenericHandler GetPeripheralMode(DeviceRoute route, byte mode)
    {
        return crandomizeResponse();
    }

    /// <summary>
    /// Completes with success, typed for an I2C read reply; no bytes are read.
    /// </summary>
    public TypedResponseHandler ReadPeripheral(DeviceRoute route, byte bus, ushort register, ushort length)
    {
        var handler = new TypedResponseHandler(typeof(I2cReadReplyMessage));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public DeviceInfoHandler4 GetStatusByPath(DeviceRoute route)
    {
        var handler = new DeviceInfoHandler4();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public DeviceInfoHandler4 GetDetailsByPath(DeviceRoute route)
    {
        var handler = new DeviceInfoHandler4();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Built the same way as GetSignal, from the device's serial number.
    /// </summary>
    public SignalHandler GetSettingsA(DeviceAddress device)
    {
        var handler = new SignalHandler(DeviceConverter.UInt64ToEui64(device.SerialNumber));
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    public RouteListHandler GetRoutes(DeviceRoute route)
    {
        var handler = new RouteListHandler();
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Returns the current counter and then advances it, so serials run consecutively in creation
    /// order; the first call gives 1749000000000.
    /// </summary>
    private ulong newId()
    {
        return _uniqId++;
    }

    /// <summary>
    /// The controller takes its serial before its lamps do, so with count 40 one call uses 41
    /// consecutive IDs. Only the controller is returned; its lamps are stored in _controllers.
    /// </summary>
    private DeviceAddress createControllerWithLamps(int count)
    {
        var system = new DeviceAddress
        {
            Type = Oblania.Controller.Controller.DeviceTypes.Satellite,
            Mode = LampMode.Sys200_V5,
            SerialNumber = newId()
        };

        var panel = new List<DeviceAddress>();
        for (int i = 0; i < count; i++)
        {
            panel.Add(createZenVarSingle());
        }

        _controllers.Add(system, panel);
        return system;
    }

    /// <summary>
    /// Plain controllers are not added to _controllers, so GetInterfaces throws when given one.
    /// </summary>
    private DeviceAddress createController()
    {
        var panel = new DeviceAddress
        {
            Type = Oblania.Controller.Controller.DeviceTypes.Controller,
            Mode = LampMode.Sys200_V5,
            SerialNumber = newId()
        };

        return panel;
    }

    /// <summary>
    /// The lamp type used for children of controllers; createLamp makes the top-level lamps with a
    /// different mode.
    /// </summary>
    private DeviceAddress createZenVarSingle()
    {
        var l = new DeviceAddress
        {
            Type = Oblania.Controller.Controller.DeviceTypes.Lamp,
            Mode = LampMode.Lamp_CL1_Var_R,
            SerialNumber = newId()
        };
        return l;
    }

    private DeviceAddress createLamp()
    {
        var l = new DeviceAddress
        {
            Type = Oblania.Controller.Controller.DeviceTypes.Lamp,
            Mode = LampMode.Lamp_WarmClassic_Var_NR,
            SerialNumber = newId()
        };
        return l;
    }

    /// <summary>
    /// Generates a network of lamps and controllers.
    /// 50% lamps
    /// 25% controllers with lamps, plus as many plain controllers
    /// </summary>
    /// <param name="totalNumberOfLamps"></param>
    private void randomizeNetwork(int totalNumberOfLamps)
    {
        // Convert.ToInt16 rounds to the nearest value, with ties going to the even one, and throws
        // OverflowException above 32767. For 200 this gives 100 lamps and 50 controller pairs; for
        // 5 it gives 2 (2.5 rounds to 2) and 1.
        int LampController = Convert.ToInt16(totalNumberOfLamps * 0.5);
        int controllers = Convert.ToInt16(totalNumberOfLamps * 0.25);

        // The lamps are created first, so with 200 they take serials 1749000000000 through
        // 1749000000099.
        for (int count = 0; count < LampController; count++)
        {
            _panMap[_defaultPAN].Add(createLamp());
        }

        // Each pass adds two entries, so the default list holds lamps plus twice the controller
        // count: 100 + 100 = 200 entries for 200. The 50 × 40 = 2000 child lamps live only in
        // _controllers, for 2200 serials in all.
        for (int count = 0; count < controllers; count++)
        {
            _panMap[_defaultPAN].Add(createControllerWithLamps(40));
            _panMap[_defaultPAN].Add(createController());
        }
    }

    /// <summary>
    /// No connection is held, so shutting down needs no work.
    /// </summary>
    public void Shutdown()
    {
    }

    public Response.GenericHandler Enable(DeviceAddress device)
    {
        return new Response.GenericHandler();
    }

    public Response.GenericHandler Disable(DeviceAddress device)
    {
        return new Response.GenericHandler();
    }

    public Response.GenericHandler Lock(DeviceAddress device)
    {
        return new Response.GenericHandler();
    }

    public Response.GenericHandler Unlock(DeviceAddress device)
    {
        return new Response.GenericHandler();
    }

    public CalibrationHandler GetCalibration(DeviceAddress device)
    {
        return new CalibrationHandler();
    }

    public StatusHandler2 GetSchedules(DeviceAddress device)
    {
        return new StatusHandler2();
    }

    public FileBlobHandler GetRouteTable(DeviceRoute route)
    {
        return new FileBlobHandler();
    }

    public Response.GenericHandler ClearRoutes(DeviceRoute route)
    {
        return new Response.GenericHandler();
    }

    public Response.GenericHandler RebuildRoutes(DeviceRoute route)
    {
        return new Response.GenericHandler();
    }

    public Response.GenericHandler ValidateRoutes(DeviceRoute route)
    {
        return new Response.GenericHandler();
    }

    /// <summary>
    /// The handler is built from the data passed in; nothing is written.
    /// </summary>
    public ByteSequenceCheckHandler WriteRoutes(DeviceRoute route, byte[] data)
    {
        return new ByteSequenceCheckHandler(data);
    }

    public FingerprintHandler ReadRoutes(DeviceRoute route, ushort address, byte length)
    {
        return new FingerprintHandler();
    }

    public Response.GenericHandler WriteRouteData(DeviceRoute route, ushort address, byte[] data)
    {
        return new Response.GenericHandler();
    }

    /// <summary>
    /// Reads RouteSettings.Size bytes at the same address that SetRouteOptions writes to, then
    /// wraps the fingerprint. Here ReadRoutes returns an empty FingerprintHandler.
    /// </summary>
    public ReceiptView GetRouteInfo(DeviceRoute route)
    {
        FingerprintHandler fingerprint = ReadRoutes(route, 656, RouteSettings.Size);
        return new ReceiptView(fingerprint);
    }

    /// <summary>
    /// Writes the settings bytes through WriteRouteData, which returns a new plain handler.
    /// </summary>
    public Response.GenericHandler SetRouteOptions(DeviceRoute route, RouteSettings settings)
    {
        return WriteRouteData(route, 656, settings.Data);
    }

    /// <summary>
    /// The device-list methods from here to Unlink take a failure draw and otherwise ignore their
    /// arguments.
    /// </summary>
    public StatusHandler3 SetDevices(DeviceRoute route, List<DeviceAddress> devices)
    {
        return randomizeStatus();
    }

    public StatusHandler3 RemoveDevices(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 ClearDevices(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public DeviceFamilyInfoHandler GetDeviceFamily(DeviceRoute route)
    {
        var handler = new DeviceFamilyInfoHandler();
        return handler;
    }

    public StatusHandler3 AddDevices(DeviceRoute route, List<DeviceAddress> devices)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetDeviceIds(DeviceRoute route, List<ushort> ids)
    {
        return randomizeStatus();
    }

    public StatusHandler3 GetDeviceIds(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Link(DeviceRoute route, CommandHeader header, DeviceRoute target, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null)
    {
        return randomizeStatus();
    }

    public StatusHandler3 LinkWithDelay(DeviceRoute route, CommandHeader header, DeviceRoute target, uint delayMs, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null)
    {
        return randomizeStatus();
    }

    public StatusHandler3 LinkOutput(DeviceRoute route, CommandHeader header, DeviceRoute target, ushort index, ChunkLayout layout, ushort truePower, CommandPayload payload,
        ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.UseButtons | ProtocolEnums.SetLampStateOptions.UseIfttt | ProtocolEnums.SetLampStateOptions.AllowBleToOv | ProtocolEnums.SetLampStateOptions.AllowEchoActionResponse)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SendEnvelope(DeviceRoute route, CommandEnvelope envelope)
    {
        return randomizeStatus();
    }

    public StatusHandler3 UnlinkAll(DeviceRoute route, List<CommandHeader> headers)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Unlink(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 ClearInput(DeviceRoute route)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Subject to the failure draw; the state and mode are ignored.
    /// </summary>
    public Response.GenericHandler SetKeypadMode(DeviceAddress device, ushort state, byte mode)
    {
        return crandomizeResponse();
    }

    public StatusHandler3 SetInputIds(DeviceRoute route, ushort input, List<ushort> ids)
    {
        return randomizeStatus();
    }

    public StatusHandler3 AddInputIds(DeviceRoute route, ushort input, List<ushort> ids)
    {
        return randomizeStatus();
    }

    public StatusHandler3 RemoveInputId(DeviceRoute route, ushort input)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetInputLinks(DeviceRoute route, ushort input, List<CommandHeader> headers)
    {
        return randomizeStatus();
    }

    public StatusHandler3 AddInputLinks(DeviceRoute route, ushort input, List<CommandHeader> headers)
    {
        return randomizeStatus();
    }

    public StatusHandler3 RemoveInputLinks(DeviceRoute route, ushort input, List<CommandHeader> headers)
    {
        return randomizeStatus();
    }

    public StatusHandler3 ClearInputLinks(DeviceRoute route, ushort input)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Neither the fixture type nor the DMX options are checked; the result comes only from the
    /// failure draw.
    /// </summary>
    public StatusHandler3 SetDmxFixture(DeviceRoute route, Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, ushort address, DeviceRoute target, ProtocolEnums.DmxOptions options = default(ProtocolEnums.DmxOptions))
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetActive(DeviceRoute route, bool active, ushort index)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Pair(DeviceRoute route, DeviceRoute other)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Activate(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Deactivate(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Unpair(DeviceRoute route, DeviceRoute other)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetDmxFixtureType(DeviceAddress device, Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, ushort address)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Wake, Assign, SetKeys and Reassign each take one failure draw.
    /// </summary>
    public StatusHandler3 Wake(DeviceAddress device)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Assign(DeviceAddress device, DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetKeys(DeviceAddress device, List<ushort> keys, List<byte> values)
    {
        return randomizeStatus();
    }

    public StatusHandler3 Reassign(DeviceAddress device, DeviceRoute route)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Returns a successful handler with no attached devices.
    /// </summary>
    public GreenPhyDeviceListHandler GetInterface(DeviceAddress device, ProtocolEnums.InterfaceType iface)
    {
        var handler = new GreenPhyDeviceListHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Every child is reported with the Lamp device type, whatever address is passed in.
    /// </summary>
    private Device createDevice(DeviceAddress device)
    {
        var result = new Device
        {
            Type = ProtocolEnums.DeviceType.Lamp
        };
        return result;
    }

    /// <summary>
    /// Lists the lamps attached to a controller made by createControllerWithLamps.
    /// </summary>
    public GreenPhyDeviceListHandler GetInterfaces(DeviceAddress device)
    {
        var handler = new GreenPhyDeviceListHandler();
        // The controller is looked up by serial number. First throws InvalidOperationException
        // when no key matches, for example for a top-level lamp or a plain controller.
        DeviceAddress parent = _controllers.Keys.First(x => x.SerialNumber == device.SerialNumber);
        List<DeviceAddress> children;
        // For generated controllers the list holds 40 lamps, each stored at the same index in
        // AttachedDevices.
        if (_controllers.TryGetValue(parent, out children) && children != null)
        {
            for (int i = 0; i < children.Count; i++)
            {
                handler.AttachedDevices[i] = createDevice(children[i]);
            }
        }

        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Returns an AsciiTextStatusHandler through its base type, with success status.
    /// </summary>
    public AsciiTextResponseHandler GetOptions(DeviceAddress device)
    {
        AsciiTextResponseHandler handler = new AsciiTextStatusHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// The name is not stored; the result is always a successful AsciiTextResponseHandler.
    /// </summary>
    public Response.GenericHandler SetName(DeviceAddress device, string name)
    {
        Response.GenericHandler handler = new AsciiTextResponseHandler { Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success } };
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Always reports the fixed ID 123456789 with success.
    /// </summary>
    public OblaniaStatus TryGetId(out ulong id)
    {
        id = 123456789;
        return new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success };
    }

    public Response.GenericHandler SetRouteTimeout(DeviceRoute route, uint timeoutMs)
    {
        return new Response.GenericHandler();
    }

    public CounterHandler3 GetRouteStatus(DeviceRoute route)
    {
        return new CounterHandler3();
    }

    /// <summary>
    /// The value is not range-checked against min or max; the result comes only from the failure
    /// draw.
    /// </summary>
    public StatusHandler3 SetTemperature(DeviceRoute route, PayloadData payload, double value, double min = 30.25, double max = 97.75)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetRange(DeviceRoute route, RangeValue low, RangeValue high, double value)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetRangeSteps(DeviceRoute route, RangeValue low, RangeValue high, int steps, int interval)
    {
        return randomizeStatus();
    }

    public StatusHandler3 GetRange2(DeviceRoute route)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// There is no await, so the body runs synchronously and the returned task is already complete
    /// with the failure-draw result. The same holds for the two methods below.
    /// </summary>
    public async Task<StatusHandler3> SetScheduleAsync(DeviceRoute route, ushort index, RuleHeader header, DateValue start, DateValue end, DeviceRoute target, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null)
    {
        return randomizeStatus();
    }

    public async Task<StatusHandler3> SetScheduleWithDelayAsync(DeviceRoute route, ushort index, RuleHeader header, DateValue start, DateValue end, DeviceRoute target, uint delayMs, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null)
    {
        return randomizeStatus();
    }

    public async Task<StatusHandler3> SetOutputScheduleAsync(DeviceRoute route, ushort index, RuleHeader header, DateValue start, DateValue end, DeviceRoute target, ushort outputIndex, ChunkLayout layout = null, ushort truePower = 65535, CommandPayload payload = null)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// SetIndex through GetChannelLevel ignore their arguments and take one failure draw each.
    /// </summary>
    public StatusHandler3 SetIndex(DeviceRoute route, ushort index)
    {
        return randomizeStatus();
    }

    public StatusHandler3 GetIndex(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 WriteChannelData(DeviceRoute route, byte[] data, byte[] mask, CommandPayload payload)
    {
        return randomizeStatus();
    }

    public StatusHandler3 WriteChannelBytes(DeviceRoute route, byte[] data)
    {
        return randomizeStatus();
    }

    public StatusHandler3 ReadChannel(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetChannelMode(DeviceRoute route, byte channel, ChannelMode mode)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetChannelLevel(DeviceRoute route, byte level)
    {
        return randomizeStatus();
    }

    public StatusHandler3 GetChannelLevel(DeviceRoute route)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Writes into the Status and FaceplateStatus objects the new handler already holds, reporting
    /// success and a Ready faceplate; the button settings are ignored.
    /// </summary>
    public DescriptorHandler3 SetKeypadButton(DeviceAddress device, ProtocolEnums.TKeypadButtonType option, byte buttonIndex, ushort fixture, int lightLevel, List<ushort> colorFixture, List<ushort> lampGroups)
    {
        var handler = new DescriptorHandler3();
        handler.Status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success;
        handler.FaceplateStatus.State = ProtocolEnums.TFaceplateStatus.Ready;
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Same result as SetKeypadButton; the label fields are not used.
    /// </summary>
    public DescriptorHandler3 SetKeypadLabel(DeviceAddress device, string nickName, byte index, ushort number, byte nop1, byte nop2, byte nop3, byte nop4)
    {
        var handler = new DescriptorHandler3();
        handler.Status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success;
        handler.FaceplateStatus.State = ProtocolEnums.TFaceplateStatus.Ready;
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// Builds a keypad state with 12 labels: indices 0 to 3 are "Scene 1" to "Scene 4", index 4 is
    /// "Power", and 5 to 11 are empty.
    /// </summary>
    public DeviceKindHandler GetKeypadState(DeviceAddress device)
    {
        var handle = new DeviceKindHandler();
        handle.Kind = ProtocolEnums.DeviceKind.Keypad;
        handle.Payload.Labels.Count = 12;
        for (int i = 0; i < handle.Payload.Labels.Count; i++)
        {
            // Labels that no condition below fills stay empty and encode to zero bytes.
            string str = "";
            if (i < 4)
            {
                str = "Scene " + (i + 1);
            }
            if (i == 4)
            {
                str = "Power";
            }
            // The byte count depends on the platform's default encoding. Convert.ToByte would
            // throw OverflowException for an encoding longer than 255 bytes.
            byte[] encodedBytes = Encoding.Default.GetBytes(str);
            LabelText label = new LabelText(Convert.ToByte(encodedBytes.Length), encodedBytes);
            handle.Payload.Labels.Entries[i] = label;
        }

        handle.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handle;
    }

    /// <summary>
    /// The link methods from here to SetLimit take one failure draw each; their state and payload
    /// arguments are not inspected.
    /// </summary>
    public StatusHandler3 LinkLampState(DeviceRoute route, CommandHeader header, DeviceRoute target, DeviceEndpoint2 state, ProtocolEnums.SetLampStateOptions options, uint fadeMs, CommandPayload payload = null, DeviceEndpoint2 altState = null, bool publish = false, ushort truePower = 65535)
    {
        return randomizeStatus();
    }

    public StatusHandler3 LinkContent(DeviceRoute route, CommandHeader header, DeviceRoute target, CommandPayload payload, ushort index, ChunkLayout layout = null, uint fadeMs = 500u)
    {
        return randomizeStatus();
    }

    public StatusHandler3 LinkSpeed(DeviceRoute route, CommandHeader header, DeviceRoute target, RouteOptions routeOptions, uint fadeMs)
    {
        return randomizeStatus();
    }

    public StatusHandler3 LinkKeypadCommand(DeviceRoute route, CommandHeader header, DeviceRoute target, ProtocolEnums.TKeypadCommand command, int value)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetFlagValue(DeviceRoute route, FixtureState state, ushort value)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetEnabledFlag(DeviceRoute route, bool enabled)
    {
        return randomizeStatus();
    }

    public StatusHandler3 ResetLimit(DeviceRoute route)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetLimit(DeviceRoute route, ushort limit)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// The content methods always succeed through createStatusResult.
    /// </summary>
    public StatusResultHandler SetContentInfo(DeviceRoute route, ContentInfo info, ProtocolEnums.ContentType contentType, ushort index)
    {
        return createStatusResult();
    }

    public StatusResultHandler SetContentData(DeviceRoute route, ContentInfo info, ushort index, byte[] data, ProtocolEnums.ContentType contentType)
    {
        return createStatusResult();
    }

    /// <summary>
    /// Splits the state into its cache, schedule, route and action parts and passes them to
    /// SetLampStateDetailed, forwarding its content info.
    /// </summary>
    public ContentFilter SetLampStateWithOutput(DeviceRoute route, DeviceEndpoint2 state, uint fadeMs, ushort index, ProtocolEnums.SetLampStateOptions options, out ContentInfo contentInfo)
    {
        ContentInfo info;
        ContentFilter filter = SetLampStateDetailed(route, state.CacheValue, state.ScheduleValue, state.RouteValue, state.ActionValue, fadeMs, index, options, out info);
        contentInfo = info;
        return filter;
    }

    /// <summary>
    /// Builds a one-instruction content filter locally and sends nothing. The out ContentInfo pairs
    /// the index with a layout derived from the filter's serialized bytes.
    /// </summary>
    public ContentFilter SetLampStateDetailed(DeviceRoute route, CacheType cache, RuleSchedule schedule, RouteOptions routeOptions, RuleAction action, uint fadeMs, ushort index, ProtocolEnums.SetLampStateOptions options, out ContentInfo contentInfo)
    {
        // inverted collects each of the four known options that is absent from options; any other
        // bits in options have no effect. With the default set of all four, inverted is zero.
        var inverted = default(ProtocolEnums.SetLampStateOptions);
        if ((options & ProtocolEnums.SetLampStateOptions.UseButtons) == 0)
        {
            inverted |= ProtocolEnums.SetLampStateOptions.UseButtons;
        }
        if ((options & ProtocolEnums.SetLampStateOptions.AllowBleToOv) == 0)
        {
            inverted |= ProtocolEnums.SetLampStateOptions.AllowBleToOv;
        }
        if ((options & ProtocolEnums.SetLampStateOptions.UseIfttt) == 0)
        {
            inverted |= ProtocolEnums.SetLampStateOptions.UseIfttt;
        }
        if ((options & ProtocolEnums.SetLampStateOptions.AllowEchoActionResponse) == 0)
        {
            inverted |= ProtocolEnums.SetLampStateOptions.AllowEchoActionResponse;
        }

        // The cast keeps the low 8 bits. The shift moves each inverted option up one bit and bit 0
        // is then set, so all four defaults give flags 1. A bit already at position 7 is lost in
        // the shift.
        byte flags = (byte)inverted;
        flags <<= 1;
        flags |= 1;

        // The command carries the rebuilt state, 0 for the second argument, fadeMs and the
        // computed flags.
        var command = new DeviceCommandPayload(new DeviceEndpoint2(cache, routeOptions, action, schedule), 0u, fadeMs, flags);
        var instruction = new ShowInstruction(ProtocolEnums.ShowInstructionType.SetLampState, command);
        ShowInstruction[] instructions = new ShowInstruction[] { instruction };

        // The header comes from the route's network ID and address; the count 1 matches the single
        // instruction in the array.
        var filter = new ContentFilter(new ContentHeader(route.GetNetworkId(), route.GetAddress()), 1, instructions);
        // The hash is taken after the filter is fully built, so the layout covers the final
        // serialized filter; contentInfo ties the caller's index to it.
        var layout = new ChunkLayout(HashHelper.ComputeHash(filter.Serialize()));
        contentInfo = new ContentInfo(index, layout);
        return filter;
    }

    /// <summary>
    /// The output and chunk methods that follow always succeed, with no failure draw.
    /// </summary>
    public StatusResultHandler SetAnalogOutput(ClientDeviceWrapper device, ContentInfo info, ContentFilter filter)
    {
        return createStatusResult();
    }

    public StatusResultHandler SetChunkContent(DeviceRoute route, ushort index, ChunkLayout layout, ProtocolEnums.ContentType contentType, ushort size)
    {
        return createStatusResult();
    }

    public StatusResultHandler SetChunkData(DeviceRoute route, ushort index, ChunkLayout layout, byte[] data)
    {
        return createStatusResult();
    }

    public StatusResultHandler SetContent(DeviceRoute route, ushort index, ChunkLayout layout, byte[] data, ProtocolEnums.ContentType contentType)
    {
        return createStatusResult();
    }

    /// <summary>
    /// Subject to the failure draw; the layout, power and options are ignored.
    /// </summary>
    public Response.GenericHandler SetLampStateTimed(DeviceRoute route, ushort index, ChunkLayout layout = null, uint fadeMs = 0u, ushort truePower = 65535, CommandPayload payload = null,
        ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.UseButtons | ProtocolEnums.SetLampStateOptions.UseIfttt | ProtocolEnums.SetLampStateOptions.AllowBleToOv | ProtocolEnums.SetLampStateOptions.AllowEchoActionResponse)
    {
        return crandomizeResponse();
    }

    public StatusResultHandler SetOutput(ClientDeviceWrapper device, ushort index, ChunkLayout layout = null)
    {
        return createStatusResult();
    }

    public StatusResultHandler GetOutput(DeviceRoute route)
    {
        return createStatusResult();
    }

    public StatusResultHandler SetOutputTimed(DeviceRoute route, ushort index, ChunkLayout layout)
    {
        return createStatusResult();
    }

    /// <summary>
    /// Subject to the failure draw; the entries are not stored.
    /// </summary>
    public StatusHandler3 SetNodeEntries(DeviceAddress device, List<NodeRecord> entries)
    {
        return randomizeStatus();
    }

    public Response.GenericHandler SetSpeed(DeviceRoute route, ushort speed)
    {
        return crandomizeResponse();
    }

    public StatusHandler3 ClearNode(DeviceAddress device)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetAnalogChannel(DeviceAddress device, byte channel, byte mode, ProtocolEnums.TAIOChannelDirection direction, ProtocolEnums.TAIOChannelInterface channelInterface)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetAnalogProfile(DeviceRoute route, Oblania.Controller.Controller.AnalogProfile profile, int channel)
    {
        return randomizeStatus();
    }

    public StatusHandler3 SetAnalogProfileEnabled(DeviceRoute route, Oblania.Controller.Controller.AnalogProfile profile, bool enabled, int channel)
    {
        return randomizeStatus();
    }

    public StatusHandler3 GetAnalogProfile(DeviceRoute route)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Splits a value into its floor and four decimal fraction digits. 3.14159 gives Integer 3 and
    /// Fraction 1415, because the cast truncates 1415.9. Negative values use the floor, so -1.25
    /// gives Integer -2 and Fraction 7500.
    /// </summary>
    public FixedPointValue ConvertValue(double value)
    {
        var result = new FixedPointValue();
        result.Integer = (short)Math.Floor(value);
        result.Fraction = (ushort)((value - Math.Floor(value)) * 10000d);
        return result;
    }

    /// <summary>
    /// The configuration and mapping setters take one failure draw each; the getters nearby return
    /// new default handlers.
    /// </summary>
    public Response.GenericHandler SetConfig(DeviceAddress device, AttributeTable table)
    {
        return crandomizeResponse();
    }

    public FrameHandler3 GetConfig(DeviceAddress device)
    {
        return new FrameHandler3();
    }

    public Response.GenericHandler SetSetting(DeviceAddress device, DataBody body)
    {
        return crandomizeResponse();
    }

    public DataResponseHandler GetState(DeviceAddress device)
    {
        return new DataResponseHandler();
    }

    public PayloadHandler2 GetLinks(ClientDeviceWrapper device)
    {
        return new PayloadHandler2();
    }

    public Response.GenericHandler SetLink(ClientDeviceWrapper device, EndpointMode mode)
    {
        return crandomizeResponse();
    }

    public GroupInfoHandler GetGroups(ClientDeviceWrapper device)
    {
        return new GroupInfoHandler();
    }

    public ListResponseHandler GetDeviceList(DeviceAddress device)
    {
        return new ListResponseHandler();
    }

    public Response.GenericHandler SetMapping(DeviceAddress device, ushort index, AttributeValue value)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetValue(DeviceAddress device, ushort index, uint value)
    {
        return crandomizeResponse();
    }

    public StatusHandler3 LinkData(DeviceRoute route, CommandHeader header, DeviceRoute target, byte[] data, byte[] mask, CommandPayload payload)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Blocks the caller for 200 ms and always succeeds; this path takes no failure draw.
    /// </summary>
    public StatusHandler3 Publish(DeviceRoute route, ushort index, ushort interval, DeviceEndpoint2 state, ProtocolEnums.PublishOptions pubOptions, bool publish)
    {
        var handler = new StatusHandler3(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, 0));
        Thread.Sleep(200);
        handler.SignalComplete(Response.GenericHandler.SuccessStatus);
        return handler;
    }

    /// <summary>
    /// The three Respond methods ignore the handler passed in and return a new failure-draw
    /// StatusHandler3.
    /// </summary>
    public Response.GenericHandler Respond(DeviceRoute route, CommandPacket packet, Response.GenericHandler handler)
    {
        return randomizeStatus();
    }

    public Response.GenericHandler RespondWith(DeviceRoute route, PublishCommand command, Response.GenericHandler handler)
    {
        return randomizeStatus();
    }

    public Response.GenericHandler RespondWithError(DeviceRoute route, RouteAddress address, Response.GenericHandler handler)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Subject to the failure draw; the emergency state and delay are ignored.
    /// </summary>
    public StatusHandler3 LinkEmergencyState(DeviceRoute route, CommandHeader header, DeviceRoute target, ProtocolEnums.TEmergencyState state, uint delayMs = 0u)
    {
        return randomizeStatus();
    }

    public Response.GenericHandler ConfigureDmx(DeviceRoute route, Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, ChannelValues values)
    {
        return crandomizeResponse();
    }

    public Response.GenericHandler SetPriority(DeviceAddress device, ushort priority)
    {
        return crandomizeResponse();
    }

    public IdResponseHandler GetPriority(DeviceAddress device)
    {
        return new IdResponseHandler();
    }

    /// <summary>
    /// Completion is signalled with a new Success status object rather than the shared
    /// SuccessStatus value.
    /// </summary>
    public TimestampStatusHandler CreateName(ClientDeviceWrapper device, string name, string description = "")
    {
        var handler = new TimestampStatusHandler();
        handler.SignalComplete(new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success });
        return handler;
    }

    public NameHandler GetName(ClientDeviceWrapper device)
    {
        var handler = new NameHandler();
        handler.SignalComplete(new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success });
        return handler;
    }

    public Response.GenericHandler SetDelay(DeviceAddress device, uint delayMs)
    {
        return crandomizeResponse();
    }

    public VersionHandler GetDelay(DeviceAddress device)
    {
        return new VersionHandler();
    }

    public TotalHandler GetDuration(ClientDeviceWrapper device)
    {
        return new TotalHandler();
    }

    public Response.GenericHandler SetInterval(DeviceAddress device, uint interval)
    {
        return crandomizeResponse();
    }

    public RecordHandler GetInterval(DeviceAddress device)
    {
        return new RecordHandler();
    }

    /// <summary>
    /// The emergency and raw-data methods return new default handlers.
    /// </summary>
    public StatusHandler3 SetEmergencyConfig(DeviceRoute route, ProtocolEnums.TEmergencyCfg config)
    {
        return new StatusHandler3();
    }

    public StatusHandler3 SetRawData(DeviceRoute route, bool enabled, byte[] data)
    {
        return new StatusHandler3();
    }

    public DescriptorHandler2 GetRawData(DeviceRoute route)
    {
        return new DescriptorHandler2();
    }

    public StatusHandler3 SetEmergencyEnabled(DeviceRoute route, bool enabled)
    {
        return new StatusHandler3();
    }

    public CounterHandler GetCounter(ClientDeviceWrapper device)
    {
        return new CounterHandler();
    }

    public MeterHandler GetMeter(DeviceAddress device)
    {
        return new MeterHandler();
    }

    /// <summary>
    /// Every device is reported reachable.
    /// </summary>
    public bool IsReachable(DeviceAddress device)
    {
        return true;
    }

    /// <summary>
    /// Same as GetDevices: it returns the current PAN's list and runs the callback for each device
    /// before completion; the timing options are ignored.
    /// </summary>
    public DeviceDiscovery ScanWithCallback(byte timeout = 25, ushort delay = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int resendCount = 50, Action<DeviceAddress> responseHandler = null)
    {
        var generatedResponse = new DeviceDiscovery(seqNumMod, null)
        {
            Status = new OblaniaStatus { oblaniaStatus = ProtocolEnums.OblaniaStatusCode.Success },
            Devices = _panMap[_currentPAN]
        };

        if (responseHandler != null)
        {
            foreach (var controller in generatedResponse.Devices)
            {
                responseHandler(controller);
            }
        }

        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return generatedResponse;
    }

    /// <summary>
    /// Returns a completed success at once, whatever messageCount is.
    /// </summary>
    public Task<Response.GenericHandler> Wait(int messageCount)
    {
        var generatedResponse = new Response.GenericHandler();
        generatedResponse.SignalComplete(Response.GenericHandler.SuccessStatus);
        return Task.FromResult(generatedResponse);
    }

    /// <summary>
    /// Goes through Discover to GetDevices, so it returns the current PAN's devices synchronously,
    /// wrapped in a completed task; timeoutMs has no effect.
    /// </summary>
    public Task<DeviceDiscovery> ScanAsync(byte channel = 25, ushort pan = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMs = 1000, Action<DeviceAddress> callbackHandler = null, int expectedResponseCount = 0)
    {
        DeviceDiscovery generatedResponse = Discover(channel, pan, cache, routeOptions, action, schedule, timeoutMs, callbackHandler, expectedResponseCount);
        return Task.FromResult(generatedResponse);
    }

    /// <summary>
    /// Counterpart of crandomizeResponse for methods that return StatusHandler3; it uses the same
    /// failure draw and failPercent.
    /// </summary>
    private StatusHandler3 randomizeStatus()
    {
        if (activateConditionManually()) { return randomizeStatusFail(); }
        return randomizeStatusNoFail();
    }

    /// <summary>
    /// Function to simulate a failed or successful response from the system
    /// </summary>
    private Response.GenericHandler crandomizeResponse()
    {
        // Each call makes an independent draw, so consecutive calls can succeed and fail in any
        // order.
        if (activateConditionManually()) { return randomizeFail(); }
        return randomizeNoFail();
    }

    /// <summary>
    /// Subject to the failure draw; the opcode and data are ignored.
    /// </summary>
    public StatusHandler3 WriteDiagnostic(ClientDeviceWrapper device, byte opcode, byte[] data)
    {
        return randomizeStatus();
    }

    /// <summary>
    /// Uses the no-fail path directly, so this call succeeds even when failPercent makes every
    /// other call fail.
    /// </summary>
    public StatusHandler3 SetDmxTermination(DeviceAddress device, ProtocolEnums.TDMXTerminationOptions options)
    {
        return randomizeStatusNoFail();
    }
}
