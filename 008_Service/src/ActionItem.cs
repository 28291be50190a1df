using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One encoded item of a publish: a device command as the link sends it (its message type and
/// bytes).
/// </summary>
public class CommandItem
{
    public CommandItem(CommandMessage message)
    {
        Message = message;
    }

    public CommandMessage Message { get; private set; }

    public int LengthInBytes()
    {
        return Message.Payload.Length;
    }

    public void CopyTo(byte[] destination, int offset)
    {
        Array.Copy(Message.Payload, 0, destination, offset, Message.Payload.Length);
    }
}

/// <summary>
/// Where one message of a publish goes: a device and the message's index on it, or a target
/// address of a builder's batch (a channel of a device: its channel; a group: its address). A
/// publish reports its failures by these.
/// </summary>
public class DmxMsgIndex
{
    public DmxMsgIndex(DeviceAddress device, ushort index)
    {
        Device = device;
        Index = index;
    }

    /// <summary>
    /// A group or broadcast target names no device: it goes to the device its batch is queued at.
    /// </summary>
    public DmxMsgIndex(TargetAddress target)
        : this(target is ChannelAddress ? ((ChannelAddress)target).Device : null,
               target.AddressType == ServiceInterface.AddressMode.Group ? target.LogicalAddress : target.Channel)
    {
        Target = target;
    }

    public DeviceAddress Device { get; private set; }

    public ushort Index { get; private set; }

    public TargetAddress Target { get; private set; }

    private ServiceInterface.AddressMode Mode { get { return Target == null ? ServiceInterface.AddressMode.Unicast : Target.AddressType; } }

    public override bool Equals(object obj)
    {
        var other = obj as DmxMsgIndex;
        return other != null && other.Index == Index && other.Mode == Mode
            && (Device == null ? other.Device == null : other.Device != null && IsFor(other.Device));
    }

    public override int GetHashCode()
    {
        return (Device == null ? 0 : Device.LongAddress.GetHashCode() ^ Device.Channel) ^ (Index << 16) ^ ((int)Mode << 8);
    }

    /// <summary>
    /// Devices are compared by address (long address and channel), not by reference.
    /// </summary>
    public bool IsFor(DeviceAddress device)
    {
        return Device == null || device.LongAddress == Device.LongAddress && device.Channel == Device.Channel;
    }

    /// <summary>
    /// A device as a whole (channel 0xffff) takes the indices of its outputs' channels too (a switch
    /// dimmer's port, a DMX output fixture's channel, whose addresses carry the channel).
    /// </summary>
    public bool IsOn(DeviceAddress device)
    {
        return Device != null && device.Channel == 0xffff && device.LongAddress == Device.LongAddress;
    }
}

/// <summary>
/// An action's commands (CommandPublisher's Targets). The publish builders assign their targets
/// (a set of addresses) here instead: those become the action's message indices.
/// </summary>
public class ActionCommands : IEnumerable<CommandItem>
{
    public ActionCommands(List<CommandItem> items)
    {
        Items = items;
    }

    public List<CommandItem> Items { get; private set; }

    public IEnumerable<TargetAddress> Addresses { get; private set; }

    public int Count { get { return Items.Count; } }

    public CommandItem this[int index] { get { return Items[index]; } }

    public void AddRange(IEnumerable<CommandItem> items)
    {
        Items.AddRange(items);
    }

    public List<CommandItem> GetRange(int index, int count)
    {
        return Items.GetRange(index, count);
    }

    public IEnumerator<CommandItem> GetEnumerator()
    {
        return Items.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public static implicit operator ActionCommands(List<CommandItem> items)
    {
        return new ActionCommands(items);
    }

    public static implicit operator ActionCommands(HashSet<TargetAddress> targets)
    {
        return new ActionCommands(new List<CommandItem>()) { Addresses = targets };
    }
}

/// <summary>
/// An indexed batch of a publish: the commands (Targets, at most 100 after merging) that go to
/// every message index of IndexingList. Setting Targets to addresses sets the indices from them;
/// Commands are the commands.
/// </summary>
public class ActionItem
{
    private List<CommandItem> commands = new List<CommandItem>();

    public HashSet<DmxMsgIndex> IndexingList { get; set; } = new HashSet<DmxMsgIndex>();

    public ActionCommands Targets
    {
        get { return new ActionCommands(commands); }
        set
        {
            if (value.Addresses != null)
                IndexingList = new HashSet<DmxMsgIndex>(value.Addresses.Select(target => new DmxMsgIndex(target)));
            else
                commands = value.Items;
        }
    }

    public List<CommandItem> Commands
    {
        get { return commands; }
        set { commands = value; }
    }

    /// <summary>
    /// The same commands for those of its indices whose device is in the set.
    /// </summary>
    public ActionItem WithSettableDevices(ISet<DeviceAddress> devices)
    {
        return new ActionItem
        {
            IndexingList = new HashSet<DmxMsgIndex>(IndexingList.Where(index => devices.Any(device => index.IsFor(device) || index.IsOn(device)))),
            Targets = Targets
        };
    }
}

/// <summary>
/// One device's commands during a publish and the window of them being sent: ArrayIndex is the
/// first command of the packet, Count its length; MergedSinceLastWait is set once the packet's
/// start was recorded.
/// </summary>
public class DeviceCommandGroup
{
    public DeviceCommandGroup(List<ActionItem> commands)
    {
        DmxCmds = commands;
    }

    public List<ActionItem> DmxCmds { get; private set; }

    public int ArrayIndex { get; set; }

    public int Count { get; set; }

    public bool MergedSinceLastWait { get; set; }
}

/// <summary>
/// A device protocol packet's length and its bytes copied into a buffer (the publish's byte comparison).
/// </summary>
public static class CommandPacketExtensions
{
    public static int LengthInBytes(this CommandPacket packet)
    {
        return packet.serialLength();
    }

    public static void CopyTo(this CommandPacket packet, byte[] destination, int offset)
    {
        packet.serialize(destination, offset);
    }
}
