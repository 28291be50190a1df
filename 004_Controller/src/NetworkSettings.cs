/*
 * Describes a radio network endpoint by PAN ID, channel, subchannel and MAC address, and fixes its
 * addressing mode, frame option and interface. Serialization and equality depend only on PanId: it
 * goes out through a DefaultDeviceRecord, and two NetworkSettings objects are equal when their PAN
 * IDs match.
 */
using System;
using System.Collections.Generic;

using Oblania.Controller.Response;
using Oblania.JSONSchema;
using Oblania.Types.Common;
using Oblania.Utils.Types;
using Oblania.Radio;
using Oblania.Utils;

public class NetworkSettings : AbstractRFDevice, IAddressable, IEquatable<AbstractRFDevice>
{
    private ushort _shortAddress;
    private ulong _macAddress;
    private ushort _panId;
    private ushort _channel;
    private ushort _subchannel;

    public CommandFactory.AddressMode Kind { get { return CommandFactory.AddressMode.Network; } }

    public CommandFactory.FrameOption Category { get { return CommandFactory.FrameOption.Default2; } }

    public CommandFactory.OBLANIA_MESSAGE_INTERFACE Interface { get { return CommandFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE; } }

    public ushort ShortAddress { get { return _shortAddress; } set { _shortAddress = value; } }

    /// <summary>
    /// Broadcast values are fixed at 0xFFFF; the setters ignore what they are given.
    /// </summary>
    public ushort BroadcastShortAddress { get { return 0xFFFF; } set { } }

    public ulong MacAddress { get { return _macAddress; } set { _macAddress = value; } }

    public ushort PanId { get { return _panId; } set { _panId = value; } }

    public ushort BroadcastPanId { get { return 0xFFFF; } set { } }

    public ushort Channel { get { return _channel; } set { _channel = value; } }

    public ushort Subchannel { get { return _subchannel; } set { _subchannel = value; } }

    /// <summary>
    /// Copies only the PAN ID from the record; the other fields keep their zero defaults.
    /// </summary>
    public NetworkSettings(DefaultDeviceRecord record)
    {
        _panId = record.panId;
    }

    public NetworkSettings()
    {
        Channel = 0;
        Subchannel = 0;
        // The parameterless form marks the MAC address as unset with all bits on.
        MacAddress = ulong.MaxValue;
    }

    public DeviceRecord CreateRequest() { return new DefaultDeviceRecord(PanId); }

    public ProtocolEnums.MessageType GetMessageType() { return ProtocolEnums.MessageType.IPV6; }

    /// <summary>
    /// Returns the same set unchanged.
    /// </summary>
    public ISet<DeviceAddress> Normalize(ISet<DeviceAddress> devs) { return devs; }

    public string Describe()
    {
        return "\nChannel:     " + Channel
            + "\nMAC:         " + MacAddress
            + "\nPan ID:      " + PanId
            + "\nSubchannel:  " + Subchannel
            + "\nInterface:   " + Interface;
    }

    /// <summary>
    /// Builds one record to get the size and a second one to write, so both record the PanId
    /// current at each call.
    /// </summary>
    public byte[] Serialize()
    {
        byte[] b = new byte[CreateRequest().ByteSize()];
        CreateRequest().Write(b, 0);
        return b;
    }

    public bool Equals(AbstractRFDevice obj)
    {
        // Needs the exact type NetworkSettings, so subclasses never compare equal, even when their
        // PanId matches.
        if (obj != null && obj.GetType() == typeof(NetworkSettings))
        {
            NetworkSettings b = (obj as NetworkSettings);
            return PanId == b.PanId;
        }

        return false;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as AbstractRFDevice);
    }

    public override int GetHashCode()
    {
        // Matches Equals, which compares only PanId.
        return PanId;
    }
} // End Class definition
