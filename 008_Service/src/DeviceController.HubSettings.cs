using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The hub requests SatelliteCloudPublisher sends through a hub's controller,
/// each the 010 opcode of its job: a generic command (SetGenericDiagnosticInfo: the command and its data), the
/// network interface's addressing (SetNetworkInterfaceParameters: 010's NetworkInterfaceInfo, the address mode 0
/// static / 1 DHCP, address, mask, gateway) and the hub bound to the cloud's message broker
/// (SetMessageBrokerClientConfiguration, 010's ExtendedPayloadBlock). The hubs' data publish sends a keypad's logic
/// actions (SetLogic), a generic query and the hub's satellite channel dropped.
/// </summary>
public static class DeviceControllerHubSettings
{
    public static SatelliteResponse CreateCmdRequest(this DeviceController controller, ChannelAddress target, byte command, byte[] data)
    {
        return controller.SetGenericDiagnosticsInfo(target, command, data);
    }

    public static SatelliteResponse CreateAddressResetRequest(this DeviceController controller, ChannelAddress target,
        EnumCodec.TNetworkInterfaceType type, bool dhcp, uint address, uint mask, uint gateway)
    {
        return Request(controller, target, Opcode.kOpcodeType_SetNetworkInterfaceParameters,
            new NetworkInterfaceInfo(type, (byte)(dhcp ? 1 : 0), address, mask, gateway));
    }

    /// <summary>
    /// The broker record: the native flag (Flags), the host's bytes (Count, Data), the port (Code) and the two
    /// timeouts in milliseconds (Checksum, Timestamp).
    /// </summary>
    public static SatelliteResponse BindToPublisher(this DeviceController controller, ChannelAddress target, bool native, string host,
        ushort port, int connectTimeoutMs, int keepAliveMs)
    {
        byte[] data = new byte[ExtendedPayloadBlock.MaxDataLength];
        byte[] hostBytes = Encoding.ASCII.GetBytes(host);
        System.Array.Copy(hostBytes, data, System.Math.Min(hostBytes.Length, data.Length));
        ExtendedPayloadBlock record = new ExtendedPayloadBlock
        {
            Flags = (byte)(native ? 1 : 0),
            Count = (byte)System.Math.Min(hostBytes.Length, data.Length),
            Data = data,
            Code = port,
            Checksum = (uint)connectTimeoutMs,
            Timestamp = (uint)keepAliveMs
        };
        return Request(controller, target, Opcode.kOpcodeType_SetMessageBrokerClientConfiguration, record);
    }

    /// <summary>A keypad's logic action on the hub (SetLogic: the button, or the keypad's slot, the action and its entries).</summary>
    public static async Task<SatelliteResponse> SetLogicAsync(this DeviceController controller, ChannelAddress target, InterfaceRecord source,
        EnumCodec.TLogicAction action, List<LogicEntry> entries)
    {
        SatelliteResponse response = Request(controller, target, Opcode.kOpcodeType_SetLogic, KeypadConfigFactory.LogicRecord(source, action, entries));
        await response;
        return response;
    }

    /// <summary>Several logic actions on the hub, all sent before any reply is awaited; their replies in order.</summary>
    public static IEnumerable<SatelliteResponse> SetLogicActions(this DeviceController controller, ChannelAddress target,
        List<Tuple<InterfaceRecord, EnumCodec.TLogicAction, List<LogicEntry>>> actions)
    {
        return actions.Select(a => Request(controller, target, Opcode.kOpcodeType_SetLogic, KeypadConfigFactory.LogicRecord(a.Item1, a.Item2, a.Item3))).ToList();
    }

    /// <summary>A generic query of the hub (GetGenericDiagnosticInfo: the query and its data); its reply carries a value.</summary>
    public static DeviceOperations.CommandResponse CreateQueryCommand(this DeviceController controller, ChannelAddress target, byte query, byte[] data)
    {
        return controller.GetGenericDiagnosticsInfo(target, query, data ?? new byte[0]);
    }

    /// <summary>The hub's link to this program's satellite channel dropped (DisconnectSatelliteChannel, no record).</summary>
    public static SatelliteResponse CreateClearCommand(this DeviceController controller, ChannelAddress target)
    {
        return Request(controller, target, Opcode.kOpcodeType_DisconnectSatelliteChannel, null);
    }

    /// <summary>A request to the target's device, routed as the controller's own requests are (DeviceController.Route).</summary>
    private static SatelliteResponse Request(DeviceController controller, ChannelAddress target, Opcode opcode, IRecordSerializer record)
    {
        SatelliteResponse response = new SatelliteResponse();
        ulong address = target.Device != null && target.Device.LongAddress != 0 ? target.Device.LongAddress : controller.LongAddress;
        CommandMessage command = new CommandMessage
        {
            Type = address == 0 ? ProtocolEnums.MessageType.Local : ProtocolEnums.MessageType.Unicast,
            Payload = new OpcodePacket(opcode, record).ToBytes()
        };
        controller.Send(command, address, response);
        return response;
    }
}
