using System;
using Oblania.Data.Entities;
using DeviceTypes = Oblania.Controller.Controller.DeviceTypes;
using InterfaceType = ServiceInterface.OBLANIA_MESSAGE_INTERFACE;
using LampKind = Oblania.Data.Entities.LampType;

/// <summary>
/// The addresses of DeviceExtensions that the hub registry (CloudHub) uses; the rest of the class
/// is in DeviceExtensions.cs.
/// </summary>
public static partial class DeviceExtensions
{
    public static DeviceAddress ToDeviceParams(this Device device)
    {
        LampKind lampType = LampKind.NonSatelliteLamp;
        // Only bulbs have a lamp type. Every other device is addressed as a whole, with channel
        // and subchannel 0xffff.
        if (device.DeviceType == DeviceTypes.Bulb)
        {
            lampType = ((Lamp)device).LampType;
        }
        // For the devices that never change subchannel and channel
        if (lampType == LampKind.NonSatelliteLamp)
        {
            // The address always comes from ParentZigBeeDevice, so a satellite channel lamp takes
            // its satellite's long and logical address but keeps its own channel.
            return new DeviceAddress { LongAddress = device.ParentZigBeeDevice.LongAddress,
                Channel = 0xffff,
                LampType = lampType,
                LogicalAddress = device.ParentZigBeeDevice.LogicalAddress,
                DeviceType = device.DeviceType,
                SubChannel = 0xffff
            };
        }
        else
        {
            return new DeviceAddress { LongAddress = device.ParentZigBeeDevice.LongAddress,
                Channel = (ushort)((Lamp)device).Channel,
                DeviceType = device.DeviceType,
                LampType = ((Lamp)device).LampType,
                LogicalAddress = device.ParentZigBeeDevice.LogicalAddress,
                SubChannel = 0xffff
            };   
        }

    }

    public static ChannelAddress SatelliteCloudControlTarget(
        SatelliteCloud sCloud)
    {
        return new ChannelAddress(
            sCloud.ToDeviceParams(),
                0xffff, 0xffff,
                InterfaceType.D_GET_DEVICE_INFO);
    }
}
