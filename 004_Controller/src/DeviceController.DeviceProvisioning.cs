using System;
using System.Collections.Generic;
using Oblania.Controller.Response;
using Oblania.Generated;
using Opcode = EnumCodec.OpcodeType;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// The requests 008's NetworkProvisioner sends through a controller when it assigns a lamp, a keypad or a satellite
/// to its groups: each the 010 opcode or setup command of its job.
/// </summary>
public partial class DeviceController
{
    /// <summary>The control device: the controller's own address (its coordinator's).</summary>
    public ControlDeviceInfo GetControlDevice()
    {
        return new ControlDeviceInfo { tvtiittqqf = GetCoordinatorAddress().LongAddress };
    }

    /// <summary>
    /// The address map stored on the target (StoreZBMACs); with no device list, the control device's own address
    /// (a device then knows the controller it reports to).
    /// </summary>
    public SatelliteResponse StoreAddressMap(ChannelAddress target, List<DeviceAddress> devices)
    {
        return StoreZbMacs(target, devices ?? new List<DeviceAddress> { GetCoordinatorAddress() });
    }

    /// <summary>
    /// A lamp's state set again (ControlSetLampState, as SetLampState sends it), kept as its last state when store
    /// is given. The fade, delay and group go in no field of that record.
    /// </summary>
    public SatelliteResponse ResendLampState(ChannelAddress target, ushort fadeTime, ushort delay, ServiceLampState state, ushort group, bool store)
    {
        var options = store ? EnumCodec.SetLampStateOptions.MasterState : EnumCodec.SetLampStateOptions.None;
        return SetLampState(target, state, null, options, 0, group, 0xffff, null, false, fadeTime);
    }

    /// <summary>A satellite's linears discovered again on its powerline (RunLinearDiscovery).</summary>
    public GenericHandler RunLinearDiscovery(ChannelAddress satellite)
    {
        return Request<SatelliteResponse>(satellite.Device, Opcode.kOpcodeType_RunLinearDiscovery, null);
    }

    /// <summary>The linears attached to a satellite's powerline ports (setup GetAttachedDevices of its GreenPHY interface).</summary>
    public ChipInfo GetAttachedChips(DeviceAddress satellite)
    {
        return AttachedDevices<ChipInfo>(satellite);
    }

    public AttachedLinearsResponse GetAttachedLinears(DeviceAddress satellite)
    {
        return AttachedDevices<AttachedLinearsResponse>(satellite);
    }

    private T AttachedDevices<T>(DeviceAddress satellite) where T : SetupReplyResponse, new()
    {
        T response = new T();
        var request = new InterfaceTypeValue(EnumCodec.InterfaceType.kInterfaceType_Gphy);
        Send(MessageFactory.CreateSetupRequest(SetupCommand.kSetupCommandType_GetAttachedDevices, request), Route(satellite), response);
        return response;
    }

    /// <summary>A lamp's chip identity and firmware, or a linear's on its satellite's channel (GetChipInfo).</summary>
    public ChipInfoResponse GetChipInfo(ChannelAddress target, Oblania.Data.Entities.LampType lampType)
    {
        return Request<ChipInfoResponse>(target.Device, Opcode.kOpcodeType_GetChipInfo, new PortNumber(target.Channel));
    }

    /// <summary>The EUI-64s of a satellite's linears, by channel (GetProviderLongAddresses).</summary>
    public LongAddressesResponse GetProviderLongAddresses(DeviceAddress satellite)
    {
        return Request<LongAddressesResponse>(satellite, Opcode.kOpcodeType_GetProviderLongAddresses, null);
    }

    /// <summary>A linear's provisioned token set or cleared (SetLinearProvisionedToken).</summary>
    public SatelliteResponse SetProvisionedToken(ChannelAddress target, bool provisioned)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_SetLinearProvisionedToken, new SingleByteValue((byte)(provisioned ? 1 : 0)));
    }

    /// <summary>A device's CPU (its application processor) answers with its version (GetVersion).</summary>
    public GenericHandler GetImxInfo(DeviceAddress device, ushort logicalAddress)
    {
        return Request<SatelliteResponse>(device, Opcode.kOpcodeType_GetVersion, null);
    }

    /// <summary>An X1 keypad's faceplate factory settings (GetFaceplateFactorySettings: its FaceplateEntry).</summary>
    public FaceplateResponse GetFaceplateFactorySettings(DeviceAddress keypad)
    {
        return Request<FaceplateResponse>(keypad, Opcode.kOpcodeType_GetFaceplateFactorySettings, null);
    }

    /// <summary>A keypad's hardware interface configuration (GetHardwareInterfaceConfiguration).</summary>
    public HardwareInterfaceResponse GetHardwareInterfaceConfiguration(ChannelAddress keypad)
    {
        return Request<HardwareInterfaceResponse>(keypad.Device, Opcode.kOpcodeType_GetHardwareInterfaceConfiguration, null);
    }

    /// <summary>One chunk of an X2 keypad's faceplate factory settings (GetX2FaceplateFactorySettings: an ObjectChunk).</summary>
    public X2FactoryResponse GetX2FaceplateFactorySettings(DeviceAddress keypad, EnumCodec.TFaceplateStorageHeaderChunk chunk)
    {
        return Request<X2FactoryResponse>(keypad, Opcode.kOpcodeType_GetX2FaceplateFactorySettings, new FaceplateHeader(chunk));
    }

    /// <summary>
    /// An X2 keypad's faceplate status: the button configuration its faceplate runs (its X2 factory chunk,
    /// GetX2FaceplateFactorySettings).
    /// </summary>
    public KeypadStatusResult GetFaceplateStatus(DeviceAddress keypad)
    {
        var chunk = new FaceplateHeader(EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2Factory);
        return Request<KeypadStatusResult>(keypad, Opcode.kOpcodeType_GetX2FaceplateFactorySettings, chunk);
    }
}
