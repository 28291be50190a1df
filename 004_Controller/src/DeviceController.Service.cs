using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The group requests the service layer (008's DeviceGroupManager) sends through a controller: the
/// device protocol's group opcodes (010), sent to the target's device. A target's endpoints are
/// local addresses (interface, channel, sub-channel: 010's InterfaceRecord).
/// </summary>
public partial class DeviceController
{
    /// <summary>
    /// Adds the target itself to the group (AddToGroupMulti with the one group).
    /// </summary>
    public SatelliteResponse AddEndpointToGroup(ChannelAddress target, ushort group)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_AddToGroupMulti, new CountedWords(1, new[] { group }));
    }

    /// <summary>
    /// Has the target's device (the host of its channel) add the channel to the group.
    /// </summary>
    public SatelliteResponse SendToHostAddEndpointToGroup(ChannelAddress target, ushort group)
    {
        return SendToHostAddEndpointsToGroup(target, group, new List<InterfaceRecord> { new InterfaceRecord(target.Interface, target.Channel, target.SubChannel) });
    }

    /// <summary>
    /// Has the target's device add its local addresses to the group (AddLocalAddressesToGroup:
    /// 010's TriggerGroupSet, the group in its leading 16-bit field, then the count and the entries).
    /// </summary>
    public SatelliteResponse SendToHostAddEndpointsToGroup(ChannelAddress target, ushort group, List<InterfaceRecord> endpoints)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_AddLocalAddressesToGroup, new TriggerGroupSet(group, (byte)endpoints.Count, endpoints.ToArray()));
    }

    /// <summary>
    /// Removes every logical address from the group on the target's device (RemoveAllLogicalsFromGroup: 010's
    /// OffsetRecord, the group in its leading word).
    /// </summary>
    public SatelliteResponse SendToHostGroupClear(ChannelAddress target, ushort group)
    {
        var record = new OffsetRecord();
        record.Offset.Sites[0].Levels[0] = (short)group;
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_RemoveAllLogicalsFromGroup, record);
    }

    /// <summary>
    /// Adds the logical addresses to the group on the target's device.
    /// </summary>
    public async Task<SatelliteResponse> AddEndpointsToGroupAsync(ChannelAddress target, ushort group, List<ushort> logicalAddresses)
    {
        SatelliteResponse response = Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_AddLogicalsToGroup, new GroupWords(group, logicalAddresses));
        await response;
        return response;
    }

    /// <summary>
    /// The logical addresses the device holds in the group (GetLogicalsFromGroup).
    /// </summary>
    public GroupLogicalsResponse SendToHostGetLogicalAddressesFromGroup(DeviceAddress device, ushort group)
    {
        return Request<GroupLogicalsResponse>(device, Opcode.kOpcodeType_GetLogicalsFromGroup, new GroupWords(group, null));
    }

    /// <summary>
    /// Clears every group the target's device belongs to (ResetGroups; the byte is the record's).
    /// </summary>
    public SatelliteResponse ResetGroups(ChannelAddress target, byte value)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_ResetGroups, new ByteValue2(value));
    }

    /// <summary>
    /// Clears the group subscriptions of a device with the 1.2 group feature (ResetAllGroupCommissioningData,
    /// the byte as ResetGroups carries it).
    /// </summary>
    public SatelliteResponse ResetSubscriptions_S2D(ChannelAddress target, byte value)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_ResetAllGroupCommissioningData, new ByteValue2(value));
    }

    /// <summary>
    /// Removes every group from the target's device (a satellite's local addresses and logicals: ResetAllGroupCommissioningData).
    /// </summary>
    public SatelliteResponse RemoveGroup(ChannelAddress target)
    {
        return ResetSubscriptions_S2D(target, 0);
    }

    /// <summary>
    /// Subscribes the target to the group (a device with the 1.2 group feature: AddToGroupMulti).
    /// </summary>
    public SatelliteResponse Subscribe_S2D(ChannelAddress target, ushort group)
    {
        return AddEndpointToGroup(target, group);
    }

    /// <summary>
    /// Adds the target to the group (AddToGroup, the group as a 16-bit word).
    /// </summary>
    public SatelliteResponse AddGroup(ChannelAddress target, ushort group)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_AddToGroup, new GroupWords(group, null));
    }

    /// <summary>
    /// Has the target's device add its emitters (local addresses) to the group.
    /// </summary>
    public SatelliteResponse SetEmitter(ChannelAddress target, ushort group, List<InterfaceRecord> emitters)
    {
        return SendToHostAddEndpointsToGroup(target, group, emitters);
    }

    /// <summary>
    /// Gives the device its logical address (setup SetLogical).
    /// </summary>
    public SatelliteResponse Distribute_LA(DeviceAddress device, ushort logicalAddress)
    {
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupRequest(EnumCodec.SetupCommand.kSetupCommandType_SetLogical, new ShortValue(logicalAddress)), Route(device), response);
        return response;
    }

    /// <summary>
    /// Stores the devices' logical-to-long address map on the target's device (StoreZBMACs, at most
    /// five devices a record). Each record is awaited in turn, off the caller's thread (which may be the
    /// link's own, where the replies arrive); the answer is the first that failed, else the last.
    /// </summary>
    public SatelliteResponse StoreZbMacs(ChannelAddress target, List<DeviceAddress> devices)
    {
        SatelliteResponse result = new SatelliteResponse();
        Task.Run(async () =>
        {
            SatelliteResponse response = new SatelliteResponse(GenericHandler.SuccessStatus);
            for (int start = 0; start < devices.Count; start += (int)ShortArrayBlock.ItemCapacity)
            {
                List<DeviceAddress> batch = devices.Skip(start).Take((int)ShortArrayBlock.ItemCapacity).ToList();
                var record = new ShortArrayBlock((byte)batch.Count, batch.Select(d => d.LogicalAddress).ToArray(),
                    batch.Select(d => new EuiAddress(new OblaniaEUI64(Enumerable.Range(0, 8).Select(i => (byte)(d.LongAddress >> (56 - 8 * i))).ToArray()))).ToArray());
                response = Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_StoreZBMACs, record);
                await response;
                if (!response.WasSuccessful())
                    break;
            }
            result.Complete2(response.Status);
        });
        return result;
    }

    /// <summary>
    /// Sets the lamp state of a channel target (ControlSetLampState with 010's LampStateRequest: the
    /// state's parts as its state block; the options are the caller's flags with the parts the state
    /// carries, white too with includeWhite), after the master action, if one is given
    /// (ControlSetMasterBrightness). The keep-alive, source, context and fade arguments go in no field of
    /// that record. A group or every device is reached through the link's group and broadcast destinations.
    /// </summary>
    public SatelliteResponse SetLampState(TargetAddress target, ServiceLampState state, NestedStatePayload master, EnumCodec.SetLampStateOptions options,
        uint keepAliveMs, ushort source, ushort sourceMask, object context, bool includeWhite, ushort fadeTime)
    {
        var request = new LampStateRequest(state.ToCodecBlock(), options | PartsOf(state, includeWhite));
        if (master == null)
            return Request<SatelliteResponse>(target, Opcode.kOpcodeType_ControlSetLampState, request);
        SatelliteResponse result = new SatelliteResponse();
        SendInTurn(result, Request<SatelliteResponse>(target, Opcode.kOpcodeType_ControlSetMasterBrightness, master),
            () => Request<SatelliteResponse>(target, Opcode.kOpcodeType_ControlSetLampState, request));
        return result;
    }

    /// <summary>
    /// Shows the device is there: it is set to the given colour, intensity, white level and power
    /// (ControlSetLampState of every part), tried up to attempts times until it answers.
    /// </summary>
    public SatelliteResponse PingDevice(DeviceAddress device, ushort attempts, Coordinates chromaticity, Brightness intensity, ShortValue whiteSpectrum, PowerStateRecord power)
    {
        var request = new LampStateRequest(new ServiceLampState(chromaticity, intensity, whiteSpectrum, power).ToCodecBlock(), EnumCodec.SetLampStateOptions.All);
        SatelliteResponse result = new SatelliteResponse();
        Task.Run(async () =>
        {
            SatelliteResponse reply = null;
            for (int attempt = 0; attempt < System.Math.Max(1, (int)attempts); attempt++)
            {
                reply = Request<SatelliteResponse>(device, Opcode.kOpcodeType_ControlSetLampState, request);
                await reply;
                if (reply.WasSuccessful())
                    break;
            }
            result.Complete2(reply.Status);
        });
        return result;
    }

    /// <summary>
    /// Has the device show itself (setup Identify).
    /// </summary>
    public SatelliteResponse NotifyDevice(DeviceAddress device)
    {
        SatelliteResponse response = new SatelliteResponse();
        Send(MessageFactory.CreateSetupRequest(EnumCodec.SetupCommand.kSetupCommandType_Identify, new LampTarget()), Route(device), response);
        return response;
    }

    /// <summary>
    /// Reads one kind of the target's generic diagnostics (GetGenericDiagnosticInfo with 010's
    /// GenericDiagnosticPayload: the kind, e.g. 1 = fault-monitor data, 0 = line-sense data, then the data).
    /// </summary>
    public DeviceOperations.CommandResponse GetGenericDiagnosticsInfo(ChannelAddress target, byte diagnostic, byte[] data)
    {
        return Request<DeviceOperations.CommandResponse>(target.Device, Opcode.kOpcodeType_GetGenericDiagnosticInfo, Diagnostic(diagnostic, data));
    }

    /// <summary>
    /// Writes one kind of the target's generic diagnostics (SetGenericDiagnosticInfo; empty data clears it).
    /// </summary>
    public SatelliteResponse SetGenericDiagnosticsInfo(ChannelAddress target, byte diagnostic, byte[] data)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_SetGenericDiagnosticInfo, Diagnostic(diagnostic, data));
    }

    /// <summary>
    /// The satellite's supply reading (GetSatelliteACMagnitude, no payload).
    /// </summary>
    public DeviceOperations.AcMagnitudeResponse GetSatelliteACMagnitude(ChannelAddress target)
    {
        return Request<DeviceOperations.AcMagnitudeResponse>(target.Device, Opcode.kOpcodeType_GetSatelliteACMagnitude, null);
    }

    /// <summary>
    /// Reads length bytes of the device's memory at the address (ReadWriteMemory with 010's
    /// RamBlockRecord; a read's data bytes are the caller's, padded with zeros to the length).
    /// </summary>
    public RamWriteResponse ReadRam(ChannelAddress target, uint address, ushort length, byte[] data, EnumCodec.ERamAction action)
    {
        byte[] block = new byte[System.Math.Min((int)length, (int)RamBlockRecord.MaxDataLength)];
        System.Array.Copy(data ?? new byte[0], block, System.Math.Min(block.Length, data == null ? 0 : data.Length));
        return Request<RamWriteResponse>(target.Device, Opcode.kOpcodeType_ReadWriteMemory, new RamBlockRecord(address, length, block, action));
    }

    /// <summary>
    /// The lamp's emergency state (GetEmergencyMode, no payload).
    /// </summary>
    public EmergencyStatusResponse GetEmergencyStatus(ChannelAddress target)
    {
        return Request<EmergencyStatusResponse>(target.Device, Opcode.kOpcodeType_GetEmergencyMode, null);
    }

    /// <summary>
    /// The emitters' forward-voltage check (setup GetVfCheckStatus).
    /// </summary>
    public VfStatusResponse GetVfCheck(DeviceAddress device)
    {
        VfStatusResponse response = new VfStatusResponse();
        Send(MessageFactory.CreateSetupQuery(EnumCodec.SetupCommand.kSetupCommandType_GetVfCheckStatus), Route(device), response);
        return response;
    }

    /// <summary>
    /// Has the target's device send to the group and report who acknowledged (BroadcastAckTest, the
    /// group as 010's UShortValueMessage).
    /// </summary>
    public BroadcastResponse SetTestBroadcastAck(ChannelAddress target, ushort group)
    {
        return Request<BroadcastResponse>(target.Device, Opcode.kOpcodeType_BroadcastAckTest, new UShortValueMessage(group));
    }

    /// <summary>
    /// The logical-to-long address map the target's device holds (GetZBMACs; its request carries no
    /// record, so the devices argument selects nothing).
    /// </summary>
    public SatelliteResponse GetZbMacs(ChannelAddress target, List<DeviceAddress> devices)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_GetZBMACs, null);
    }

    /// <summary>
    /// Gives the device its logical address (setup SetLogical, as Distribute_LA).
    /// </summary>
    public SatelliteResponse SetLogicalAddress(DeviceAddress device, ushort logicalAddress)
    {
        return Distribute_LA(device, logicalAddress);
    }

    /// <summary>
    /// A lamp's triac modes, count of them from the register on (GetTriacMode: register and count as
    /// 010's BytePairMessage3; the reply a counted mode list).
    /// </summary>
    public TriacModeResponse GetTriacMode(ChannelAddress target, int register, int count)
    {
        return Request<TriacModeResponse>(target.Device, Opcode.kOpcodeType_GetTriacMode, new BytePairMessage3((byte)register, (byte)count));
    }

    /// <summary>
    /// A device's CPU status (DeviceOperations.ResetDeviceState: GetCpuStatus, no record; its caller reads the
    /// answer's status alone).
    /// </summary>
    public SatelliteResponse GetCpuStatus(ChannelAddress target)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_GetCpuStatus, null);
    }

    public SatelliteResponse GetCpuStatus(DeviceAddress device)
    {
        return GetCpuStatus(new ChannelAddress(device));
    }

    private static GenericDiagnosticPayload Diagnostic(byte diagnostic, byte[] data)
    {
        data = data ?? new byte[0];
        return new GenericDiagnosticPayload((EnumCodec.TGenericDiagnosticOpcode)diagnostic, (byte)data.Length, data);
    }

    private static EnumCodec.SetLampStateOptions PartsOf(ServiceLampState state, bool includeWhite)
    {
        EnumCodec.SetLampStateOptions parts = 0;
        if (state.stateChromaticity != null)
            parts |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetChromaticity;
        if (state.stateIntensity != null)
            parts |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetBrightness;
        if (state.stateWhiteSpectrum != null || includeWhite)
            parts |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetWhiteLevel;
        if (state.statePowerState != null)
            parts |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetOnOff;
        return parts;
    }

    /// <summary>
    /// Completes result with the first request's status if it failed, else sends the next and
    /// completes with its status.
    /// </summary>
    private static void SendInTurn(SatelliteResponse result, SatelliteResponse first, System.Func<SatelliteResponse> next)
    {
        Task.Run(async () =>
        {
            await first;
            if (!first.WasSuccessful())
            {
                result.Complete2(first.Status);
                return;
            }
            SatelliteResponse second = next();
            await second;
            result.Complete2(second.Status);
        });
    }

    private T Request<T>(DeviceAddress device, Opcode opcode, IRecordSerializer record) where T : DeviceResponse, new()
    {
        T response = new T();
        ulong address = Route(device);
        CommandMessage command = new CommandMessage { Type = address == 0 ? ProtocolEnums.MessageType.Local : ProtocolEnums.MessageType.Unicast, Payload = new OpcodePacket(opcode, record).ToBytes() };
        Send(command, address, response);
        return response;
    }

    /// <summary>
    /// A request to a service-layer target: a channel address goes to its device, a group to the
    /// group's devices and a broadcast address to every device.
    /// </summary>
    private T Request<T>(TargetAddress target, Opcode opcode, IRecordSerializer record) where T : DeviceResponse, new()
    {
        ChannelAddress channel = target as ChannelAddress;
        if (channel != null)
            return Request<T>(channel.Device, opcode, record);
        T response = new T();
        CommandMessage command = new CommandMessage { Payload = new OpcodePacket(opcode, record).ToBytes() };
        if (target.AddressType == ServiceInterface.AddressMode.Group)
            SendGroup(command, target.LogicalAddress, response);
        else
            SendBroadcast(command, response);
        return response;
    }

    /// <summary>
    /// A record of another codec family (010's SerializableBase) as a command's bytes.
    /// </summary>
    private sealed class RecordBytes : OpaquePayload
    {
        public RecordBytes(byte[] data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// A group request whose record 010 carries as plain bytes: the group (16-bit big-endian), then
    /// the logical addresses, if any, as 010's CountedWords (a count, then 16-bit words).
    /// </summary>
    private sealed class GroupWords : OpaquePayload
    {
        public GroupWords(ushort group, List<ushort> addresses)
        {
            CountedWords words = addresses == null ? null : new CountedWords((byte)addresses.Count, addresses.ToArray());
            byte[] data = new byte[2 + (words == null ? 0 : words.serialLength())];
            BigEndianCodec.WriteUInt16(data, 0, group);
            if (words != null)
                words.serialize(data, 2);
            Data = data;
        }
    }
}

/// <summary>
/// A device's answer to a request of the service layer: its status.
/// </summary>
public class SatelliteResponse : DeviceResponse
{
    public SatelliteResponse()
    {
    }

    public SatelliteResponse(OblaniaStatus status) : base(status)
    {
    }
}

/// <summary>
/// The logical addresses of a group, as the reply carries them (a count, then 16-bit words: 010's
/// CountedWords).
/// </summary>
public class GroupLogicals
{
    public uint addressesCount;
    public ushort[] addresses;
}

public class GroupLogicalsResponse : DeviceResponse
{
    public IEnumerable<GroupLogicals> Responses
    {
        get
        {
            OpaquePayload reply = ReplyPacket != null ? ReplyPacket.Payload as OpaquePayload : null;
            if (reply == null || reply.Data.Length == 0)
                return Enumerable.Empty<GroupLogicals>();
            CountedWords words = CountedWords.FromBytes(reply.Data);
            return new[] { new GroupLogicals { addressesCount = words.Count, addresses = words.Words } };
        }
    }
}

/// <summary>
/// The memory a ReadWriteMemory read returned (010's CountedBytesRecord: a count, then the bytes).
/// </summary>
public class RamWriteResponse : DeviceResponse
{
    public RamReadBuffer readBuffer
    {
        get
        {
            CountedBytesRecord record = ReplyPacket != null ? ReplyPacket.Payload as CountedBytesRecord : null;
            return record != null ? new RamReadBuffer { buffer = record.Data.Take(record.Count).ToArray() } : null;
        }
    }
}

public class RamReadBuffer
{
    public byte[] buffer;
}

/// <summary>
/// The devices that acknowledged a broadcast test (010's OblaniaDataMessage: the count, then each
/// device's network id as a word and its acknowledgement as a byte).
/// </summary>
public class BroadcastResponse : DeviceResponse
{
    public BroadcastAckResult responseData
    {
        get
        {
            OblaniaDataMessage record = ReplyPacket != null ? ReplyPacket.Payload as OblaniaDataMessage : null;
            return record != null ? new BroadcastAckResult { numDevices = record.Length, NetworkIds = record.Words, AcknowledgeRssi = record.Bytes } : null;
        }
    }
}

public class BroadcastAckResult
{
    public int numDevices;
    public ushort[] NetworkIds;
    public byte[] AcknowledgeRssi;
}

/// <summary>
/// A lamp's emergency state (010's EmergencyStatusRecord: its state flags, kEmergencyState_active = 2).
/// </summary>
public class EmergencyStatusResponse : DeviceResponse
{
    public EmergencyStatus emergencyStatus
    {
        get
        {
            EmergencyStatusRecord record = ReplyPacket != null ? ReplyPacket.Payload as EmergencyStatusRecord : null;
            return record != null ? new EmergencyStatus { statusFlags = record.State } : null;
        }
    }
}

public class EmergencyStatus
{
    public EnumCodec.EEmergencyState statusFlags;
}

/// <summary>
/// The emitters' forward-voltage error flags (setup GetVfCheckStatusResponse: 010's UIntMeasure).
/// </summary>
public class VfStatusResponse : SetupReplyResponse
{
    public uint vfErrorStatus
    {
        get { return SetupReply != null && SetupReply.AsVfCheckStatus != null ? SetupReply.AsVfCheckStatus.Measure : 0u; }
    }
}

/// <summary>
/// A lamp's triac modes as DeviceOperations.IsLampOn reads them (GetTriacModeResponse: 010's
/// ByteCountedBlock, its items the modes from the register asked on).
/// </summary>
public class TriacModeResponse : DeviceResponse
{
    public TriacModeData responseData
    {
        get
        {
            ByteCountedBlock record = ReplyPacket != null ? ReplyPacket.Payload as ByteCountedBlock : null;
            return new TriacModeData { mode = (record ?? new ByteCountedBlock()).Items };
        }
    }
}

public class TriacModeData
{
    public byte[] mode;
}
