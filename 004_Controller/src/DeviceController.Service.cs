using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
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
    /// Removes every logical address from the group on the target's device.
    /// </summary>
    public SatelliteResponse SendToHostGroupClear(ChannelAddress target, ushort group)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_RemoveAllLogicalsFromGroup, new GroupWords(group, null));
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

    private T Request<T>(DeviceAddress device, Opcode opcode, IRecordSerializer record) where T : DeviceResponse, new()
    {
        T response = new T();
        ulong address = Route(device);
        CommandMessage command = new CommandMessage { Type = address == 0 ? ProtocolEnums.MessageType.Local : ProtocolEnums.MessageType.Unicast, Payload = new OpcodePacket(opcode, record).ToBytes() };
        Send(command, address, response);
        return response;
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
