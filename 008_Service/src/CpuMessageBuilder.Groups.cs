using System.Collections.Generic;
using System.Linq;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The group membership a device's CPU keeps for its local outputs (LocalAddressPublisher): each
/// group's listeners as 010's TriggerGroupSet (the group in its leading 16-bit field, then the count
/// and the listeners' interface records, at most TriggerGroupSet.MaxEntries a message), the form
/// DeviceController's SendToHostAddEndpointsToGroup sends. Joining outputs are added
/// (AddLocalAddressesToGroup); leaving ones are removed (RemoveLocalAddressesFromGroup, whose record
/// 010 carries as plain bytes: the same layout), and so are the logical addresses of the devices
/// given (RemoveLogicalsFromGroup: the group, then 010's CountedWords).
/// </summary>
public static partial class CpuMessageBuilder
{
    public static List<ActionItem> OutputGroupMembershipChanged(DeviceAddress device, Dictionary<ushort, ISet<ChannelAddress>> groupMemberships)
    {
        return GroupMessages(device, Opcode.kOpcodeType_AddLocalAddressesToGroup, groupMemberships);
    }

    /// <summary>
    /// The 1.6B flag (every device of the location at that level) selects no field of these records.
    /// </summary>
    public static List<ActionItem> GroupMembershipChanged(DeviceAddress device, Dictionary<ushort, ISet<ChannelAddress>> groupMemberships,
        ISet<DeviceAddress> devices, bool allDevicesAtLeast1_6B)
    {
        List<ActionItem> actions = GroupMessages(device, Opcode.kOpcodeType_RemoveLocalAddressesFromGroup, groupMemberships);
        List<ushort> logicals = devices.Select(d => d.LogicalAddress).Distinct().ToList();
        foreach (ushort group in groupMemberships.Keys)
        {
            for (int start = 0; start < logicals.Count; start += (int)CountedWords.MaxWords)
            {
                List<ushort> chunk = logicals.Skip(start).Take((int)CountedWords.MaxWords).ToList();
                var words = new CountedWords((byte)chunk.Count, chunk.ToArray());
                byte[] data = new byte[2 + words.serialLength()];
                BigEndianCodec.WriteUInt16(data, 0, group);
                words.serialize(data, 2);
                actions.AddRange(Action(new ChannelAddress(device, 0xffff, 0xffff), Opcode.kOpcodeType_RemoveLogicalsFromGroup, data));
            }
        }
        return actions;
    }

    private static List<ActionItem> GroupMessages(DeviceAddress device, Opcode opcode, Dictionary<ushort, ISet<ChannelAddress>> groupMemberships)
    {
        var actions = new List<ActionItem>();
        foreach (KeyValuePair<ushort, ISet<ChannelAddress>> membership in groupMemberships)
        {
            List<InterfaceRecord> listeners = membership.Value.Select(l => new InterfaceRecord(l.Interface, l.Channel, l.SubChannel)).ToList();
            for (int start = 0; start < listeners.Count; start += (int)TriggerGroupSet.MaxEntries)
            {
                InterfaceRecord[] chunk = listeners.Skip(start).Take((int)TriggerGroupSet.MaxEntries).ToArray();
                actions.AddRange(Action(new ChannelAddress(device, 0xffff, 0xffff), opcode,
                    new TriggerGroupSet(membership.Key, (byte)chunk.Length, chunk).ToBytes()));
            }
        }
        return actions;
    }
}
