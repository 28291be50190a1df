using System;
using System.Collections.Generic;
using System.Linq;
using ActionDevice = InterfaceRecord;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The address tables a device's CPU keeps (LocalAddressPublisher), one 010 request each: its own
/// address (SetDeviceSelfAddress), the lamp addresses it serves (SetLampComponentAddresses), where it
/// forwards a group's requests (AddLocalAddressesToGroup: the group, then the listeners' interface
/// records, as the output membership), the devices on its network that take a group's messages
/// (AddLogicalsToGroup: the group, then 010's CountedWords, as RemoveLogicalsFromGroup), the PAN ids
/// of the other networks a secure hub reaches (SetConnectedPanIds) and its Ethernet gateway
/// announcement (PublishEthernetGatewayAddress, no body). Every 010 request is answered with its
/// status, so the tables' ack flags and the X2 flag select no field of these records.
/// </summary>
public static partial class CpuMessageBuilder
{
    public static List<ActionItem> DeviceSelfAddress(DeviceAddress device)
    {
        return DeviceAction(device, Opcode.kOpcodeType_SetDeviceSelfAddress, new DeviceSelfAddress(device.LongAddress, device.LogicalAddress).ToBytes());
    }

    /// <summary>
    /// One table a device (a lamp, or a satellite for its lamps' channels), sent to the device.
    /// </summary>
    public static List<ActionItem> LampComponentAddresses(ISet<ChannelAddress> components)
    {
        var actions = new List<ActionItem>();
        foreach (IGrouping<ulong, ChannelAddress> device in components.GroupBy(c => c.MacAddress))
        {
            OutputAddress[] entries = device.Select(c => new OutputAddress(0, c.LogicalAddress, c.Channel, c.SubChannel)).ToArray();
            for (int start = 0; start < entries.Length; start += (int)ComponentAddressTable.MaxEntries)
            {
                OutputAddress[] chunk = entries.Skip(start).Take((int)ComponentAddressTable.MaxEntries).ToArray();
                actions.AddRange(Action(new ChannelAddress(device.First().Device), Opcode.kOpcodeType_SetLampComponentAddresses,
                    new ComponentAddressTable((byte)chunk.Length, chunk).ToBytes()));
            }
        }
        return actions;
    }

    public static List<ActionItem> LocalAddressRequestTable(DeviceAddress device, ushort logicalAddress, List<ActionDevice> listeners, bool ack)
    {
        return ListenerMessages(new ChannelAddress(device), logicalAddress, listeners);
    }

    public static List<ActionItem> LocalDeviceAddressTable(ChannelAddress target, Dictionary<ushort, ISet<ushort>> logicals, Dictionary<ushort, ISet<ActionDevice>> listeners, bool isX2)
    {
        var actions = new List<ActionItem>();
        foreach (KeyValuePair<ushort, ISet<ushort>> group in logicals)
        {
            List<ushort> members = group.Value.ToList();
            for (int start = 0; start < members.Count; start += (int)CountedWords.MaxWords)
            {
                List<ushort> chunk = members.Skip(start).Take((int)CountedWords.MaxWords).ToList();
                var words = new CountedWords((byte)chunk.Count, chunk.ToArray());
                byte[] data = new byte[2 + words.serialLength()];
                BigEndianCodec.WriteUInt16(data, 0, group.Key);
                words.serialize(data, 2);
                actions.AddRange(Action(target, Opcode.kOpcodeType_AddLogicalsToGroup, data));
            }
        }
        foreach (KeyValuePair<ushort, ISet<ActionDevice>> group in listeners)
        {
            actions.AddRange(ListenerMessages(target, group.Key, group.Value.ToList()));
        }
        return actions;
    }

    /// <summary>
    /// A keypad's own endpoint for each master group it answers (its Ethernet part as 010's
    /// Ethernet interface).
    /// </summary>
    public static List<ActionItem> KeypadAddressRequestTable(DeviceAddress keypad, Dictionary<ushort, ISet<ChannelAddress>> destinations, bool ack)
    {
        return destinations.SelectMany(group => ListenerMessages(new ChannelAddress(keypad), group.Key, group.Value.Select(d => new ActionDevice(
            d.ServicePart == ServiceInterface.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_INTERFACE_ETHERNET ? EnumCodec.InterfaceType.ETHERNET : d.Interface,
            d.Channel, d.SubChannel)).ToList())).ToList();
    }

    /// <summary>
    /// The whole list, so an empty list tells the hub it reaches no other network.
    /// </summary>
    public static List<ActionItem> PublishConnectedPanIds(ChannelAddress target, List<Guid> panIds)
    {
        var actions = new List<ActionItem>();
        int start = 0;
        do
        {
            Guid[] chunk = panIds.Skip(start).Take((int)ConnectedPanIds.MaxEntries).ToArray();
            actions.AddRange(Action(target, Opcode.kOpcodeType_SetConnectedPanIds, new ConnectedPanIds((byte)chunk.Length, chunk).ToBytes()));
            start += (int)ConnectedPanIds.MaxEntries;
        }
        while (start < panIds.Count);
        return actions;
    }

    public static List<ActionItem> PublishEthernetGatewayAddress(ChannelAddress target)
    {
        return Action(target, Opcode.kOpcodeType_PublishEthernetGatewayAddress, new byte[0]);
    }

    /// <summary>
    /// The CPU's legacy (compatibility) controls on or off (EnableOrDisableLegacyControls); the 1.7E
    /// flag selects no field of the record.
    /// </summary>
    public static List<ActionItem> EnableOrDisableLegacyControls(DeviceAddress device, bool compatibility, bool atLeast1_7E)
    {
        var state = compatibility ? EnumCodec.TEnableOrDisableLegacyEnum.kEnableOrDisableLegacyEnum_Enable : EnumCodec.TEnableOrDisableLegacyEnum.kEnableOrDisableLegacyEnum_Disable;
        return DeviceAction(device, Opcode.kOpcodeType_EnableOrDisableLegacyControls, new LegacyEnableStateFirst(state).ToByteArray());
    }

    private static List<ActionItem> ListenerMessages(ChannelAddress target, ushort group, List<ActionDevice> listeners)
    {
        var actions = new List<ActionItem>();
        for (int start = 0; start < listeners.Count; start += (int)TriggerGroupSet.MaxEntries)
        {
            ActionDevice[] chunk = listeners.Skip(start).Take((int)TriggerGroupSet.MaxEntries).ToArray();
            actions.AddRange(Action(target, Opcode.kOpcodeType_AddLocalAddressesToGroup, new TriggerGroupSet(group, (byte)chunk.Length, chunk).ToBytes()));
        }
        return actions;
    }
}
