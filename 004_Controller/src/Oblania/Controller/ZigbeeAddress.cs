using Oblania.Types;
using Oblania.Utils;
using System;
using System.Collections.Generic;

namespace Oblania.Controller;

/// <summary>
/// Zigbee-specific Oblania address
/// </summary>
public class ZigbeeAddress : AddressBase, IAddressable, IEquatable<AddressBase>
{
    private ulong macAddress;
    private ushort panId;
    private ushort shortAddress;
    private ushort channel;
    private ushort subchannel;

    public CommandFactory.AddressMode AddressModeValue { get { return CommandFactory.AddressMode.Standard; } }
    public CommandFactory.FrameOption FrameOptionValue { get { return CommandFactory.FrameOption.Default2; } }
    public CommandFactory.OBLANIA_MESSAGE_INTERFACE Interface { get { return CommandFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE; } }
    /// <summary>
    /// The setter discards its value, so BroadcastPanId always reads 0xFFFF.
    /// </summary>
    public ushort BroadcastPanId { get { return 0xFFFF; } set { } }
    public ulong MacAddress { get { return macAddress; } set { macAddress = value; } }
    public ushort PanId { get { return panId; } set { panId = value; } }
    public ushort ShortAddress { get { return shortAddress; } set { shortAddress = value; } }
    public ushort Channel { get { return channel; } set { channel = value; } }
    public ushort Subchannel { get { return subchannel; } set { subchannel = value; } }

    public ZigbeeAddress(NetworkEndpoint endpoint)
    {
        // MacAddress, Channel and Subchannel keep their default of zero here, as they do in the
        // other constructor.
        this.shortAddress = endpoint.ShortAddress;
        this.panId = endpoint.PanId;
    }
    public ZigbeeAddress(ushort shortAddress)
    {
        // PanId is left at zero.
        ShortAddress = shortAddress;
        Channel = 0;
        Subchannel = 0;
        MacAddress = 0;
    }

    /// <summary>
    /// For Zigbee, this translation is a little lossy since Oblania has a
    /// 64-bit MAC and packs the subchannel and channel values that Zigbee
    /// transmits separately into a single byte of the MAC, hence the
    /// added members uint subchannel and uint channel.
    /// </summary>
    public DeviceRecord ToEndpoint()
    {
        return new NetworkEndpoint(this.PanId, this.ShortAddress);
    }

    public ProtocolEnums.MessageType GetMessageKind()
    {
        return ProtocolEnums.MessageType.GET_ALL_LIGHTS;
    }

    public ISet<DeviceAddress> ApplyFilters(ISet<DeviceAddress> filters)
    {
        return filters;
    }

    public string Describe()
    {
         return ("\nChannel:     " +  Channel +
                "\nMAC:         " +  MacAddress +
                "\nPan ID:      " +  PanId +
                "\nSubchannel:  " +  Subchannel +
                "\nInterface:   " + Interface);
    }

    /// <summary>
    /// Return the binary representation of this object.
    /// </summary>
    public byte[] Serialize()
    {
        // Builds the endpoint twice, once for the length and once to write; the bytes therefore
        // carry only PanId and ShortAddress.
        byte[] buffer = new byte[this.ToEndpoint().GetLength()];
        this.ToEndpoint().WriteTo(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="obj">An object to compare with this object.</param>
    public bool Equals(AddressBase obj)
    {
        // The exact type check means a subclass of ZigbeeAddress never compares equal, even with
        // matching PanId and ShortAddress.
        if (obj != null && obj.GetType() == typeof (ZigbeeAddress))
        {
            ZigbeeAddress zbMsg = obj as ZigbeeAddress;
            // Only PanId and ShortAddress decide equality; MAC, channel and subchannel are
            // ignored.
            return (this.PanId == zbMsg.PanId && this.ShortAddress == zbMsg.ShortAddress);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="obj">An object to compare with this object.</param>
    public override bool Equals(object obj)
    {
        // A null or non-AddressBase argument becomes null and so compares unequal.
        return this.Equals(obj as AddressBase);
    }

    public override int GetHashCode()
    {
        // Packs PanId into the high 16 bits and ShortAddress into the low 16, so equal addresses
        // by Equals always hash equal. Example: PanId 0x1234, ShortAddress 0x0056 gives
        // 0x12340056.
        return ((int)this.PanId << 16) | (int)this.ShortAddress;
    }
}
