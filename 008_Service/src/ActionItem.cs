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
/// Where one message of a publish goes: a device and the message's index on it. A publish reports
/// its failures by these.
/// </summary>
public class DmxMsgIndex
{
    public DmxMsgIndex(DeviceAddress device, ushort index)
    {
        Device = device;
        Index = index;
    }

    public DeviceAddress Device { get; private set; }

    public ushort Index { get; private set; }

    public override bool Equals(object obj)
    {
        var other = obj as DmxMsgIndex;
        return other != null && other.Index == Index && IsFor(other.Device);
    }

    public override int GetHashCode()
    {
        return Device.LongAddress.GetHashCode() ^ Device.Channel ^ (Index << 16);
    }

    /// <summary>
    /// Devices are compared by address (long address and channel), not by reference.
    /// </summary>
    public bool IsFor(DeviceAddress device)
    {
        return device.LongAddress == Device.LongAddress && device.Channel == Device.Channel;
    }
}

/// <summary>
/// An indexed batch of a publish: the commands (Targets, at most 100 after merging) that go to
/// every message index of IndexingList.
/// </summary>
public class ActionItem
{
    public HashSet<DmxMsgIndex> IndexingList { get; set; } = new HashSet<DmxMsgIndex>();

    public List<CommandItem> Targets { get; set; } = new List<CommandItem>();

    /// <summary>
    /// The same commands for those of its indices whose device is in the set.
    /// </summary>
    public ActionItem WithSettableDevices(ISet<DeviceAddress> devices)
    {
        return new ActionItem
        {
            IndexingList = new HashSet<DmxMsgIndex>(IndexingList.Where(index => devices.Any(index.IsFor))),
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
/// A device protocol packet's length and bytes under the names the publish's byte comparison uses.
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
