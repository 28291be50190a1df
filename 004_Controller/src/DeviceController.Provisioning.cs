using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;
using Faceplates = Oblania.Data.Entities.ImxTargetedBudDataContainer;
using Opcode = EnumCodec.OpcodeType;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// The provisioning requests 008's NetworkProvisioner sends through a controller: each is the 010 opcode or
/// setup command of its job.
/// </summary>
public partial class DeviceController
{
    /// <summary>The hub whose MAC address master key requests go to (set when a hub is provisioned).</summary>
    public ulong masterKeyRequestDevice { get; set; }

    public void setDeviceLongAddress(DeviceAddress target)
    {
        SetAddress(target);
    }

    public void setDeviceLongAddress(DeviceAddress target, ushort logicalAddress, ProtocolEnums.InterfaceType networkInterface)
    {
        SetAddress(target, logicalAddress, networkInterface);
    }

    /// <summary>The controller's own address (the first of the address map StoreZBMACs sends).</summary>
    public DeviceAddress ConvertToZigbeeMac()
    {
        return GetCoordinatorAddress();
    }

    public SatelliteResponse SetLogical(DeviceAddress device, ushort logicalAddress)
    {
        return Distribute_LA(device, logicalAddress);
    }

    public SatelliteResponse setLogicalAddressAsync(DeviceAddress device, ushort logicalAddress)
    {
        return Distribute_LA(device, logicalAddress);
    }

    public SatelliteResponse StoreZigbeeMacs(ChannelAddress target, List<DeviceAddress> devices)
    {
        return StoreZbMacs(target, devices);
    }

    /// <summary>Erases every event rule on the target's device (EventRuleEraseAll).</summary>
    public SatelliteResponse EraseAllEventRules(ChannelAddress target)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_EventRuleEraseAll, null);
    }

    /// <summary>The lamp's triac control value (GetTriacControl: one 32-bit value).</summary>
    public TriacControlResponse GetTriacControl(ChannelAddress target)
    {
        return Request<TriacControlResponse>(target.Device, Opcode.kOpcodeType_GetTriacControl, null);
    }

    /// <summary>Sets the lamp's triac control value (SetTriacControl).</summary>
    public SatelliteResponse SetTriacControl(ChannelAddress target, uint value)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_SetTriacControl, new Uint32Value(value));
    }

    /// <summary>
    /// A lamp state (ControlSetLampState, as SetLampState sends it).
    /// </summary>
    public SatelliteResponse SendLampState(TargetAddress target, ServiceLampState state, NestedStatePayload master, EnumCodec.SetLampStateOptions options,
        uint keepAliveMs, ushort source, ushort sourceMask, object context, bool includeWhite, ushort fadeTime)
    {
        return SetLampState(target, state, master, options, keepAliveMs, source, sourceMask, context, includeWhite, fadeTime);
    }

    /// <summary>The sync timestamp the device holds (GetTimestamp: its reply's segment block).</summary>
    public StoredTimestampResponse GetStoredTimestamp(ChannelAddress target)
    {
        return Request<StoredTimestampResponse>(target.Device, Opcode.kOpcodeType_GetTimestamp, null);
    }

    /// <summary>
    /// Stores a new sync timestamp on the device (StoreTimestamp: the new value, then the one it replaces; with
    /// none to replace, a forced store).
    /// </summary>
    public StoredTimestampResponse StoreCurrentTimestamp(ChannelAddress target, string timestamp, string lastTimestamp)
    {
        var options = string.IsNullOrEmpty(lastTimestamp)
            ? EnumCodec.StoreTimestampOptions.kStoreTimestampResponse_ForceNewTimestamp
            : EnumCodec.StoreTimestampOptions.kStoreTimestampResponse_NoOptions;
        var record = new TimestampRecord { Options = options, Hash = Segment(timestamp), Seal = Segment(lastTimestamp) };
        return Request<StoredTimestampResponse>(target.Device, Opcode.kOpcodeType_StoreTimestamp, record);
    }

    private static SegmentBlock Segment(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text ?? "").Take((int)SegmentBlock.MaxSegmentLength).ToArray();
        return new SegmentBlock((byte)bytes.Length, bytes);
    }

    /// <summary>The device's GreenPHY MAC address (GetGreenPHYMAC).</summary>
    public GreenPhyResponse GetGlh(ChannelAddress target)
    {
        return Request<GreenPhyResponse>(target.Device, Opcode.kOpcodeType_GetGreenPHYMAC, null);
    }

    /// <summary>The network the device is on now (setup GetNetworkParams).</summary>
    public NetworkResult RequestProtocolConversion(DeviceAddress device)
    {
        NetworkResult response = new NetworkResult();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_GetNetworkParams), Route(device), response);
        return response;
    }

    /// <summary>
    /// The parameter call before a device's join (NetworkProvisioner awaits it and reads nothing back): the network
    /// the device reports (setup GetNetworkParams, as RequestProtocolConversion).
    /// </summary>
    public GenericHandler QueryNetworkParams(DeviceAddress device)
    {
        return RequestProtocolConversion(device);
    }

    /// <summary>The routes the network's coordinator keeps cleared (setup EraseAddressTable).</summary>
    public async Task<GenericHandler> ResetRoutes(int attempts)
    {
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_EraseAddressTable), Route(Target), response);
        await response;
        return response;
    }

    /// <summary>
    /// The devices on the network (setup GetDevicesOnCurrentNetwork). The lamp state, route and retry arguments go
    /// in no field of its 010 record, which is sent as it stands.
    /// </summary>
    public CommandResponse2 ReestablishRoutes(byte attempts, ushort secureQuiet, Coordinates chromaticity, Brightness intensity, ShortValue white,
        PowerStateRecord power, int timeoutMs, object context)
    {
        return QueryNetworkDevices();
    }

    public Task<CommandResponse2> Discover(byte retries, ushort channel, object cache, object routeOptions, object action, object schedule,
        int timeoutMs, Action<DeviceAddress> onFound, int delayMs)
    {
        return Completed(QueryNetworkDevices());
    }

    /// <summary>The devices the network lost (the same device query as Discover).</summary>
    public Task<CommandResponse2> DiscoverLostDevices(byte retries, ushort channel, object cache, object routeOptions, object action, object schedule,
        int timeoutMs, Action<DeviceAddress> onFound, int delayMs)
    {
        return Completed(QueryNetworkDevices());
    }

    private static async Task<CommandResponse2> Completed(CommandResponse2 response)
    {
        await response.Task;
        return response;
    }

    private CommandResponse2 QueryNetworkDevices()
    {
        CommandResponse2 result = new CommandResponse2();
        SetupReplyResponse reply = new SetupReplyResponse();
        Send(MessageFactory.CreateSetupRequest(SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetwork, new LampStateMessage2()), Route(Target), reply);
        Task.Run(async () =>
        {
            await reply;
            DeviceRecord2 record = reply.SetupReply != null ? reply.SetupReply.Payload as DeviceRecord2 : null;
            if (reply.WasSuccessful() && record != null)
            {
                DeviceAddress address = ToDeviceAddress(record);
                result.Devices.Add(address);
                result.DeviceInfo[address] = new CommandResponse2.DeviceEntry { Record = ToDeviceRecord(record) };
            }
            result.SignalComplete(reply.Status);
        });
        return result;
    }

    /// <summary>
    /// What the service layer reads of a device record (DeviceExtensions.CreateDevice): its serial (the 10-byte
    /// key), its stack version (Status, FirmwareVersion2's layout: major, minor, patch, build), its image's version
    /// (a bulb's chip, a keypad's or satellite's header) and a controller's flags.
    /// </summary>
    private static DeviceRecord ToDeviceRecord(DeviceRecord2 record)
    {
        HardwareInfo chip = record.BulbData != null ? record.BulbData.Address : null;
        return new DeviceRecord
        {
            Eui64 = record.Key,
            NodeVersion = ToFirmwareRecord(record.Status),
            ChipFirmware = chip != null ? new FirmwareRecord { Version = new FirmwareVersion(chip.Major, chip.Minor, chip.Build) } : null,
            KeypadImage = record.KeypadData != null ? ToFirmwareRecord(record.KeypadData.Header) : null,
            SatelliteImage = record.SatelliteData != null ? ToFirmwareRecord(record.SatelliteData.Header) : null,
            ControlInfo = record.ControllerData != null ? new DeviceRecord.ControlRecord { Flags = record.ControllerData.Ticks } : null
        };
    }

    private static FirmwareRecord ToFirmwareRecord(PacketHeader2 version)
    {
        return version != null ? new FirmwareRecord { Version = new FirmwareVersion(version.TypeCode, version.FlagBits, version.Checksum, version.Payload) } : null;
    }

    /// <summary>A device record's address and kind (010's device types as the service layer names them).</summary>
    private static DeviceAddress ToDeviceAddress(DeviceRecord2 record)
    {
        byte[] eui = record.Address != null && record.Address.Value != null ? record.Address.Value : new byte[8];
        var address = new DeviceAddress(0, AddressConverter.ToLongAddress(eui));
        address.DeviceType = ToDeviceType(record.Type);
        // A bulb record is a whole-device bulb (the PAR38 lamp the service layer builds from an address);
        // a linear is a lamp on a satellite's channel.
        if (record.Type == EnumCodec.DeviceType.kDeviceType_Linear)
            address.LampType = Oblania.Data.Entities.LampType.Satellite;
        else if (address.DeviceType == Oblania.Controller.Controller.DeviceTypes.Lamp)
            address.LampType = Oblania.Data.Entities.LampType.Par38;
        return address;
    }

    private static Oblania.Controller.Controller.DeviceTypes ToDeviceType(EnumCodec.DeviceType type)
    {
        switch (type)
        {
            case EnumCodec.DeviceType.kDeviceType_Bulb:
            case EnumCodec.DeviceType.kDeviceType_Linear:
            case EnumCodec.DeviceType.kDeviceType_ModularBulb:
                return Oblania.Controller.Controller.DeviceTypes.Lamp;
            case EnumCodec.DeviceType.kDeviceType_USBStick:
                return Oblania.Controller.Controller.DeviceTypes.UsbDevice;
            case EnumCodec.DeviceType.kDeviceType_Keypad:
                return Oblania.Controller.Controller.DeviceTypes.Keypad;
            case EnumCodec.DeviceType.kDeviceType_Satellite:
                return Oblania.Controller.Controller.DeviceTypes.Satellite;
            case EnumCodec.DeviceType.kDeviceType_N4:
            case EnumCodec.DeviceType.kDeviceType_Repeater:
                return Oblania.Controller.Controller.DeviceTypes.N4;
            case EnumCodec.DeviceType.kDeviceType_DistributedController:
                return Oblania.Controller.Controller.DeviceTypes.DistributedController;
            default:
                return Oblania.Controller.Controller.DeviceTypes.Unknown;
        }
    }

    /// <summary>
    /// Every device of the network temporarily unjoined (setup TemporaryUnjoinDeviceFromNetwork, its reserved record).
    /// </summary>
    public SatelliteResponse UnjoinAllDevices()
    {
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupRequest(SetupCommand.kSetupCommandType_TemporaryUnjoinDeviceFromNetwork, new ReservedRecord()), Route(Target), response);
        return response;
    }

    #region Joins and unjoins (setup JoinDeviceToNetwork / UnjoinDeviceFromNetwork), the keep-alive

    /// <summary>
    /// A secure join: the device joins the network with its logical address and takes the lamp state given (setup
    /// JoinDeviceToNetwork, see Join).
    /// </summary>
    public GenericHandler SecureProvision(DeviceAddress device, NetworkParameters network, ushort logicalAddress, int group, ushort mask,
        Coordinates chromaticity, Brightness intensity, ShortValue white, PowerStateRecord power, bool stage, bool verify)
    {
        return Join(device, network, logicalAddress, (ushort)group, mask, intensity, white, power);
    }

    /// <summary>An insecure installation's join: the device's logical address alone (setup JoinDeviceToNetwork, no network).</summary>
    public GenericHandler ProvisionDevice(DeviceAddress device, ushort logicalAddress)
    {
        return Join(device, null, logicalAddress, 0, 0, null, null, null);
    }

    /// <summary>A hub's join to the network (setup JoinDeviceToNetwork with the network's parameters).</summary>
    public Task<GenericHandler> JoinNetwork(DeviceAddress device, NetworkParameters network, ushort logicalAddress, ushort group, ushort mask,
        object level, object fade, object attenuation, object color, bool force, bool verify)
    {
        return Completed(Join(device, network, logicalAddress, group, mask, null, null, null));
    }

    /// <summary>An insecure network's start on its controller (setup JoinDeviceToNetwork, no network).</summary>
    public GenericHandler Start(DeviceAddress device, bool stage, ushort group, object level, object fade, object attenuation, object color, bool verify)
    {
        return Join(device, null, 0, group, 0, null, null, null);
    }

    private static async Task<GenericHandler> Completed(GenericHandler response)
    {
        await response.Task;
        return response;
    }

    /// <summary>
    /// The join (setup JoinDeviceToNetwork, 010's LampStateRecord3), sent to the device: its header is the
    /// network's parameters (Record3: pan id, extended pan id, network key, trust centre and channel, in
    /// NetworkParameters' order; zero with none), its three words the caller's in order, its block the lamp state the
    /// device takes (the lamp request's block: no chromaticity, the brightness, white level and power) with the
    /// options of the parts given. The trailing flags name no field: the mode byte stays 0.
    /// </summary>
    private SatelliteResponse Join(DeviceAddress device, NetworkParameters network, ushort first, ushort second, ushort third,
        Brightness intensity, ShortValue white, PowerStateRecord power)
    {
        var record = new LampStateRecord3 { FirstValue = first, SecondValue = second, ThirdValue = third };
        if (network != null)
            record.Header = new Record3(network.PanId, new FixedBlock8(network.ExtendedPanId.Bytes), new FixedBlock16(network.NetworkKey.Bytes),
                network.TrustCenterEui64, network.Channel);
        var state = new ServiceLampState(null, intensity, white, power);
        record.Position = state.ToCodecBlock();
        record.Options = PartsOf(state, false);
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupRequest(SetupCommand.kSetupCommandType_JoinDeviceToNetwork, record), Route(device), response);
        return response;
    }

    /// <summary>The network's keep-alive: its controller's device answers a NoOp (Heartbeat).</summary>
    public GenericHandler Ping()
    {
        return Heartbeat(Target);
    }

    /// <summary>
    /// The provisioning unjoin sent to the device (setup UnjoinDeviceFromNetwork, see Unjoin); a join without
    /// one (setup JoinDeviceToNetwork, no network, as Start).
    /// </summary>
    public Task<GenericHandler> SendDeviceCommand(DeviceAddress device, bool unjoin, ushort group, object level, object fade, object attenuation, object color, bool verify)
    {
        return Completed(unjoin ? Unjoin(Route(device)) : Join(device, null, 0, group, 0, null, null, null));
    }

    /// <summary>The controller's device unjoined from its network (setup UnjoinDeviceFromNetwork).</summary>
    public GenericHandler UnprovisionDeviceFromNetwork()
    {
        return Unjoin(Route(Target));
    }

    /// <summary>
    /// The unjoin (setup UnjoinDeviceFromNetwork, 010's LampStateEntry2), sent to the device: the record's channel,
    /// level, lamp state and intensity take none of the callers' arguments (a group of 0 and no state from each), so
    /// it goes as it stands.
    /// </summary>
    private SatelliteResponse Unjoin(ulong route)
    {
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupRequest(SetupCommand.kSetupCommandType_UnjoinDeviceFromNetwork, new LampStateEntry2()), route, response);
        return response;
    }

    #endregion
}

public class TriacControlResponse : DeviceResponse
{
    public uint Value
    {
        get
        {
            Uint32Value record = ReplyPacket != null ? ReplyPacket.Payload as Uint32Value : null;
            return record != null ? record.Value : 0u;
        }
    }
}

/// <summary>
/// A timestamp request's reply: the stored timestamp (GetStoredTimestampResponse's segment block), or the store's
/// status (StoreStoredTimestampResponse; a device answering with its status alone stored it).
/// </summary>
public class StoredTimestampResponse : DeviceResponse
{
    public string StoredTimestamp
    {
        get
        {
            NestedStatusMessage record = ReplyPacket != null ? ReplyPacket.Payload as NestedStatusMessage : null;
            if (record == null || record.Payload == null)
                return null;
            return Encoding.UTF8.GetString(record.Payload.Segments, 0, Math.Min(record.Payload.Count, record.Payload.Segments.Length));
        }
    }

    public EnumCodec.StoreTimestampResponseStatus status
    {
        get
        {
            TimestampStatusMessage record = ReplyPacket != null ? ReplyPacket.Payload as TimestampStatusMessage : null;
            return record != null ? record.Status : EnumCodec.StoreTimestampResponseStatus.Success;
        }
    }
}

public class GreenPhyResponse : DeviceResponse
{
    public string MacAddr
    {
        get
        {
            WrappedStatusMessage record = ReplyPacket != null ? ReplyPacket.Payload as WrappedStatusMessage : null;
            return record != null && record.Nested != null ? string.Join(":", record.Nested.Address.Select(b => b.ToString("X2"))) : null;
        }
    }
}

/// <summary>
/// The network a device reports (GetNetworkParamsResponse: 010's TaggedRecord3, the channel, the pan and the
/// extended pan id).
/// </summary>
public class NetworkResult : SetupReplyResponse
{
    public NetworkParameters Network
    {
        get
        {
            TaggedRecord3 record = SetupReply != null ? SetupReply.Payload as TaggedRecord3 : null;
            if (record == null)
                return null;
            var key = new Key8();
            key.Bytes = record.Detail.Bytes;
            return new NetworkParameters(record.Value, key, new Key16(), new OblaniaEUI64(), record.Kind);
        }
    }
}

public class AddressReply
{
    public AddressRequestPayload Payload;
}

public class AddressRequestPayload
{
    public uint ShortAddress;
}

/// <summary>
/// The network a device falls back to (GetDefaultNetworkResponse, laid out as GetNetworkParamsResponse).
/// </summary>
public class DefaultNetworkResponse : NetworkResult
{
    public NetworkParameters DefaultNetwork
    {
        get { return Network; }
    }
}

public class AttachLinearResponse : SetupReplyResponse
{
}

public partial class ControlDeviceInfo
{
    public ulong tvtiittqqf;
}

/// <summary>
/// The linears on a satellite's powerline ports (setup GetAttachedDevicesResponse: 010's InterfaceBlock), each
/// port's linear named by the address its endpoint carries.
/// </summary>
public class ChipInfo : SetupReplyResponse
{
    public IEnumerable<GroupItem> Ports
    {
        get { return AttachedPorts.Read(SetupReply); }
    }
}

/// <summary>
/// The attached linears of a satellite (GetAttachedDevicesResponse). The interface block lists the linears
/// alone: it carries no provisioning summary, so the reply is never a summary.
/// </summary>
public class AttachedLinearsResponse : SetupReplyResponse
{
    public List<GroupItem> Linears
    {
        get { return AttachedPorts.Read(SetupReply); }
    }

    public bool IsSummary
    {
        get { return false; }
    }

    public uint NumDetected;
    public uint NumProvisioningRuns;
    public uint LastDiscovered;
    public bool GphyError;
}

internal static class AttachedPorts
{
    /// <summary>Each endpoint of the block's count, as the port whose linear its ZigBee long address names.</summary>
    public static List<GroupItem> Read(SetupMessage reply)
    {
        InterfaceBlock block = reply != null ? reply.AsAttachedDevicesResponse : null;
        if (block == null)
            return new List<GroupItem>();
        return block.Endpoints.Take(Math.Min((int)block.EndpointCount, block.Endpoints.Length)).Select(endpoint => new GroupItem
        {
            Envelope = new GroupItem.Packet { Header = new GroupItem.PacketHeader { SourceAddress = endpoint.Address.ZigBeePayload.NetworkLong.Eui64 } }
        }).ToList();
    }
}

/// <summary>An X1 keypad's faceplate factory settings (GetFaceplateFactorySettingsResponse: 010's FaceplateEntry).</summary>
public class FaceplateResponse : DeviceResponse
{
    private DeviceProfile Profile
    {
        get
        {
            FaceplateEntry entry = ReplyPacket != null ? ReplyPacket.Payload as FaceplateEntry : null;
            return entry != null ? entry.Profile : new DeviceProfile();
        }
    }

    /// <summary>The faceplate's button configuration (the profile's identifier).</summary>
    public Faceplates.TX1FaceplateButtonConfiguration ButtonConfiguration
    {
        get { return (Faceplates.TX1FaceplateButtonConfiguration)Profile.Identifier; }
    }

    /// <summary>The button names (the profile's slots, each its counted bytes).</summary>
    public FaceplateNames ButtonNames
    {
        get
        {
            DeviceProfile profile = Profile;
            return new FaceplateNames
            {
                NameList = new FaceplateNameList
                {
                    Count = Math.Min((int)profile.SlotCount, profile.Slots.Length),
                    Names = profile.Slots.Select(slot => new FaceplateName { Bytes = slot.Data.Take(Math.Min((int)slot.Count, slot.Data.Length)).ToArray() }).ToArray()
                }
            };
        }
    }
}

public class FaceplateNames
{
    public FaceplateNameList NameList;
}

public class FaceplateNameList
{
    public int Count;
    public FaceplateName[] Names;
}

public class FaceplateName
{
    public byte[] Bytes;
}

/// <summary>A keypad's hardware interface configuration (GetHardwareInterfaceConfigurationResponse).</summary>
public class HardwareInterfaceResponse : DeviceResponse
{
    private HardwareInterfaceConfiguration Configuration
    {
        get
        {
            HardwareInterfaceConfiguration record = ReplyPacket != null ? ReplyPacket.Payload as HardwareInterfaceConfiguration : null;
            return record ?? new HardwareInterfaceConfiguration();
        }
    }

    public HardwareInterfaceOptions Options
    {
        get { return new HardwareInterfaceOptions { Flags = Configuration.Options }; }
    }

    public HardwareInterfaceHeader Header
    {
        get { return new HardwareInterfaceHeader { X10forCh1 = Configuration.ChannelCode }; }
    }
}

public class HardwareInterfaceOptions
{
    public uint Flags;
}

public class HardwareInterfaceHeader
{
    public uint X10forCh1;
}

/// <summary>
/// One chunk of an X2 keypad's faceplate factory settings (GetX2FaceplateFactorySettingsResponse: 010's
/// ObjectChunk): the X2 factory chunk (button configuration, colour, buttons and their masks) or the button names.
/// </summary>
public class X2FactoryResponse : DeviceResponse
{
    public X2FactoryStorage Storage
    {
        get
        {
            ObjectChunk record = ReplyPacket != null ? ReplyPacket.Payload as ObjectChunk : null;
            StorageChunk chunk = record != null ? record.Payload : new StorageChunk();
            return new X2FactoryStorage { Chunks = new X2FactoryChunks { Factory = X2Factory.From(chunk.AsX2Factory), ButtonNames = X2ButtonNames.From(chunk.AsX2FactoryButtonNames) } };
        }
    }
}

public class X2FactoryStorage
{
    public X2FactoryChunks Chunks;
}

public class X2FactoryChunks
{
    public X2Factory Factory;
    public X2ButtonNames ButtonNames;
}

public class X2Factory
{
    public Faceplates.TX2FaceplateButtonConfiguration ButtonConfiguration;
    public ushort Color;
    public ushort ButtonCount;
    public X2Button[] Buttons;

    /// <summary>The configuration, the colour (the setting flags), the button count and each button's masks.</summary>
    public static X2Factory From(ButtonBlock block)
    {
        if (block == null)
            return null;
        return new X2Factory
        {
            ButtonConfiguration = (Faceplates.TX2FaceplateButtonConfiguration)block.Configuration,
            Color = block.SettingFlags,
            ButtonCount = (ushort)Math.Min((int)block.ButtonCount, block.Buttons.Length),
            Buttons = block.Buttons.Select(button => new X2Button { ButtonMask = button.Start, LedMask = button.End }).ToArray()
        };
    }
}

public class X2Button
{
    public uint ButtonMask;
    public uint LedMask;
}

public class X2ButtonNames
{
    public ushort Count;
    public X2ButtonName[] Names;

    public static X2ButtonNames From(LabelGroup group)
    {
        if (group == null)
            return null;
        return new X2ButtonNames
        {
            Count = (ushort)Math.Min((int)group.EntryCount, group.Entries.Length),
            Names = group.Entries.Select(entry => new X2ButtonName { Bytes = entry.Data, Length = Math.Min((int)entry.DataLength, entry.Data.Length) }).ToArray()
        };
    }
}

public class X2ButtonName
{
    public byte[] Bytes;
    public int Length;
}
